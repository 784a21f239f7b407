/*
 * Scans plug-in folders into header records and turns them into round buttons, either one per
 * visible module or one per folder of modules. It also toggles button visibility from data
 * compatibility and on-screen position, fills special string-list parameters with module names,
 * and keeps a step history of result files in the Temp folder. It loads help steps from a HELP.xml
 * file and looks up each step's name and description among modules, parameters and GUI items.
 * InitHeaderModules must fill the header list before the button and help helpers read it; the
 * visibility helpers read class statics such as TypeData1, HPB and TRGUIHEAMODisVisible. The rest
 * are the entry point and pointer helpers that index native buffers through a base address held in
 * the first 8 bytes of each block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

internal partial class Module1
{
	/// <summary>
	/// Each subfolder of fndir is one module source: a file containing INI.xml with a matching .exe
	/// beside it yields one HEADERMODULEOBJ. It returns false only when fndir is missing, and true
	/// otherwise, even if no module is found.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitHeaderModules(string fndir, ref List<HEADERMODULEOBJ> tab)
	{
		if (!Directory.Exists(fndir))
		{
			return false;
		}
		// The list is cleared only after fndir is confirmed, so a missing folder leaves the
		// previous list untouched.
		tab.Clear();
		int k;
		int i;
		XmlNodeList tag;
		HEADERMODULEOBJ item;
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, XmlDocument does not fetch external DTDs or entities while loading.
		xmlDocument.XmlResolver = null;
		string[] entries = Directory.GetFileSystemEntries(fndir);
		// Folders are visited in sorted order, and tab is built in that order; entries within a
		// folder keep the order GetFileSystemEntries returns.
		Array.Sort(entries);
		i = 0;
		while (i < entries.Length)
		{
			// Plain files directly inside fndir are ignored; only folders are searched, one level
			// deep.
			if (Directory.Exists(entries[i]))
			{
				string[] folderEntries = Directory.GetFileSystemEntries(entries[i]);
				int j = 0;
				while (j < folderEntries.Length)
				{
					string fileName = Path.GetFileName(folderEntries[j]);
					// The 7 characters cut off match the length of "INI.xml", e.g. "BlurINI.xml"
					// gives Id "Blur" and the expected exe "<folder>\Blur.exe"; names shorter than
					// 7 give an empty Id.
					int idLength = fileName.Length - 7;
					if (idLength < 0)
					{
						idLength = 0;
					}
					fileName = fileName.Substring(0, idLength);
					string exe = entries[i] + "\\" + fileName + ".exe";
					if (Path.GetFileName(folderEntries[j]).Contains("INI.xml") && File.Exists(exe))
					{
						// Any failure while reading this file, such as malformed XML, drops only
						// this module; the scan goes on with the next entry.
						try
						{
							item = new HEADERMODULEOBJ();
							item.Id = fileName;
							item.Exe = exe;
							item.INI = folderEntries[j];
							item.PAR = entries[i] + "\\" + fileName + "PAR.xml";
							item.Path = entries[i] + "\\";
							// A HIDE.txt anywhere in the folder marks every module found in it as
							// hidden.
							if (File.Exists(entries[i] + "\\HIDE.txt"))
							{
								item.Hide = true;
							}
							// One XmlDocument is reused for all files; Load replaces its previous
							// content.
							xmlDocument.Load(folderEntries[j]);
							tag = GetTag(xmlDocument, "Fonction");
							k = 0;
							// When several tags of a kind exist, each overwrites the fields, so
							// the last tag wins; the same holds for IN, OUT, OUTPREV and the tags
							// below.
							while (k < tag.Count)
							{
								item.Name = GetAttribute(tag[k], "Name");
								item.Desc = GetAttribute(tag[k], "Desc");
								item.Author = GetAttribute(tag[k], "Author");
								item.colR = GetIntFromStr(GetAttribute(tag[k], "colR"));
								item.colG = GetIntFromStr(GetAttribute(tag[k], "colG"));
								item.colB = GetIntFromStr(GetAttribute(tag[k], "colB"));
								k++;
							}
							tag = GetTag(xmlDocument, "IN");
							for (k = 0; k < tag.Count; k++)
							{
								item.TypeIN = GetAttribute(tag[k], "Type");
							}
							tag = GetTag(xmlDocument, "OUT");
							for (k = 0; k < tag.Count; k++)
							{
								item.TypeOUT = GetAttribute(tag[k], "Type");
							}
							tag = GetTag(xmlDocument, "OUTPREV");
							for (k = 0; k < tag.Count; k++)
							{
								item.TypePREV = GetAttribute(tag[k], "Type");
							}
							tag = GetTag(xmlDocument, "SpecialAction");
							for (k = 0; k < tag.Count; k++)
							{
								// Each flag changes only on its exact string; any other or missing
								// value leaves the field as the new object holds it.
								if (GetAttribute(tag[k], "CreateNoWindow") == "false")
								{
									item.CreateNoWindow = false;
								}
								if (GetAttribute(tag[k], "SplitModeGraphicAsImage") == "true")
								{
									item.Graphicmodeshow45likeimage = true;
								}
								if (GetAttribute(tag[k], "Update3Dchange") == "true")
								{
									item.Update3Dchange = true;
								}
								if (GetAttribute(tag[k], "UpdateLUTchange") == "true")
								{
									item.UpdateLUTchange = true;
								}
								if (GetAttribute(tag[k], "RestartIfUpdate") == "false")
								{
									item.RestartIfUpdate = false;
								}
								if (GetAttribute(tag[k], "RestartIfExecute") == "true")
								{
									item.RestartIfExecute = true;
								}
								if (GetAttribute(tag[k], "RestartIfPreview") == "true")
								{
									item.RestartIfPreview = true;
								}
								if (GetAttribute(tag[k], "UpdateScalechange") == "true")
								{
									item.UpdateScalechange = true;
								}
								if (GetAttribute(tag[k], "UpdateOffsetchange") == "true")
								{
									item.UpdateOffsetchange = true;
								}
								if (GetAttribute(tag[k], "StopMouseScale") == "true")
								{
									item.StopMouseScale = true;
								}
								if (GetAttribute(tag[k], "StopMouseMove") == "true")
								{
									item.StopMouseMove = true;
								}
								if (GetAttribute(tag[k], "AutoLaunchPreview") == "true")
								{
									// AutoLaunchPreview is the only flag that can be set either
									// way from the XML.
									item.AutoLaunchPreview = true;
								}
								if (GetAttribute(tag[k], "AutoLaunchPreview") == "false")
								{
									item.AutoLaunchPreview = false;
								}
								if (GetAttribute(tag[k], "ExitIfExecute") == "false")
								{
									item.ExitIfExecute = false;
								}
								if (GetAttribute(tag[k], "HideShowMode") == "true")
								{
									item.HideShowMode = true;
								}
								if (GetAttribute(tag[k], "HidePreview") == "true")
								{
									item.HidePreview = true;
								}
								if (GetAttribute(tag[k], "FitonPreview") == "true")
								{
									item.FitonPreview = true;
								}
								if (GetAttribute(tag[k], "OneonPreview") == "true")
								{
									item.OneonPreview = true;
								}
								if (GetAttribute(tag[k], "FitonBack") == "true")
								{
									item.FitonBack = true;
								}
								if (GetAttribute(tag[k], "OneonBack") == "true")
								{
									item.OneonBack = true;
								}
								if (GetAttribute(tag[k], "AlwaysFitonPreview") == "true")
								{
									item.AlwaysFitonPreview = true;
								}
								if (GetAttribute(tag[k], "AlwaysOneonPreview") == "true")
								{
									item.AlwaysOneonPreview = true;
								}
								if (GetAttribute(tag[k], "AlwaysDefaultParamOnStart") == "true")
								{
									item.AlwaysDefaultParamOnStart = true;
								}
								if (GetAttribute(tag[k], "ForceDecimalDotPAR") == "true")
								{
									item.ForceDecimalDotPAR = true;
								}
								if (GetAttribute(tag[k], "ForceDecimalDotCUR") == "true")
								{
									item.ForceDecimalDotCUR = true;
								}
								if (GetAttribute(tag[k], "FinalResultIsPreview") == "true")
								{
									item.FinalResultIsPreview = true;
								}
								// Enabling CheckClipboardImage also forces RestartIfPreview on,
								// whatever the RestartIfPreview attribute said.
								if (GetAttribute(tag[k], "CheckClipboardImage") == "true")
								{
									item.CheckClipboardImage = true;
									item.RestartIfPreview = true;
								}
							}
							tag = GetTag(xmlDocument, "ModeShow");
							for (k = 0; k < tag.Count; k++)
							{
								item.ModeShow = GetIntFromStr(GetAttribute(tag[k], "Value"));
							}
							tag = GetTag(xmlDocument, "LUT");
							for (k = 0; k < tag.Count; k++)
							{
								item.LUT = GetIntFromStr(GetAttribute(tag[k], "Value"));
							}
							tag = GetTag(xmlDocument, "Export");
							for (k = 0; k < tag.Count; k++)
							{
								// The export value is appended directly to GetTempDir() with no
								// separator added.
								item.FileExport = GetTempDir() + GetAttribute(tag[k], "Value");
							}
							tag = GetTag(xmlDocument, "Folder");
							for (k = 0; k < tag.Count; k++)
							{
								item.Folder = GetAttribute(tag[k], "Name");
							}
							tab.Add(item);
						}
						catch (Exception ex)
						{
						}
					}
					j++;
				}
			}
			i++;
		}
		return true;
	}

	/// <summary>
	/// Builds the top-level button list: one button per visible module without a folder, calling
	/// Action1, and one grey button per folder, calling Action2. tgui is cleared first, and the
	/// order follows tabH.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitButtonModules(List<HEADERMODULEOBJ> tabH, ref List<TRGUI> tgui, ActionRoundButtonClick Action1, ActionRoundButtonClick Action2)
	{
		tgui.Clear();
		for (int i = 0; i < tabH.Count; i++)
		{
			if (tabH[i].Hide)
			{
				continue;
			}
			TRGUIRoundButtonFonction button = new TRGUIRoundButtonFonction();
			if (tabH[i].Folder == "")
			{
				// Alpha is fixed at 150 and the RGB comes from the module's colR, colG and colB.
				Color color = Color.FromArgb(150, tabH[i].colR, tabH[i].colG, tabH[i].colB);
				button.Init(tabH[i].Name, tabH[i].Author, tabH[i].Desc, color);
				button.SetId(tabH[i].Id);
				// Every button starts at X -200, Y 300.
				button.SetX(-200);
				button.SetY(300);
				button.SetVisible(true);
				button.SetACTIONROUNDBUTTONCLICK(Action1);
				tgui.Add(button);
				continue;
			}
			// A folder button is added only at the first visible module of that folder:
			// firstVisibleOfFolder stays true while every earlier module sharing the folder is
			// hidden, so the folder appears once even with hidden members ahead of it.
			bool firstVisibleOfFolder = true;
			for (int j = 0; j < i; j++)
			{
				if (tabH[j].Folder == tabH[i].Folder)
				{
					firstVisibleOfFolder = firstVisibleOfFolder && tabH[j].Hide;
				}
			}
			if (firstVisibleOfFolder)
			{
				Color grey = Color.FromArgb(150, 150, 150, 150);
				button.Init(tabH[i].Folder, "Folder", "Plug-ins folder", grey);
				// A folder button carries the Id of the module it was made for, so Id-based
				// visibility updates treat it like that module.
				button.SetId(tabH[i].Id);
				button.SetX(-200);
				button.SetY(300);
				button.SetVisible(true);
				button.SetACTIONROUNDBUTTONCLICK(Action2);
				tgui.Add(button);
			}
		}
		return true;
	}

	/// <summary>
	/// Builds the buttons for one folder: every visible module whose Folder equals FolderName, in
	/// tabH order, each calling Action1. Action2 is not used here, and an empty FolderName matches
	/// the modules that have no folder.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitButtonModulesFolder(List<HEADERMODULEOBJ> tabH, ref List<TRGUI> tgui, string FolderName, ActionRoundButtonClick Action1, ActionRoundButtonClick Action2)
	{
		tgui.Clear();
		for (int i = 0; i < tabH.Count; i++)
		{
			TRGUIRoundButtonFonction button = new TRGUIRoundButtonFonction();
			if (tabH[i].Folder == FolderName && !tabH[i].Hide)
			{
				Color color = Color.FromArgb(150, tabH[i].colR, tabH[i].colG, tabH[i].colB);
				button.Init(tabH[i].Name, tabH[i].Author, tabH[i].Desc, color);
				button.SetId(tabH[i].Id);
				button.SetX(-200);
				button.SetY(300);
				button.SetVisible(true);
				button.SetACTIONROUNDBUTTONCLICK(Action1);
				tgui.Add(button);
			}
		}
		return true;
	}

	/// <summary>
	/// For each button, every header with the same Id sets its visibility from Data0Compatible of
	/// that module's TypeIN, so a later duplicate Id overrides an earlier one; buttons with no
	/// matching Id are left as they are.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool UpdateVisibleHeaderModulesTRGUI(List<TRGUI> tabgui, List<HEADERMODULEOBJ> tabPOBJ)
	{
		int i;
		int j;
		for (i = 0; i < tabgui.Count; i++)
		{
			j = 0;
			while (j < tabPOBJ.Count)
			{
				if (tabgui[i].GetId() == tabPOBJ[j].Id)
				{
					tabgui[i].SetVisible(Data0Compatible(tabPOBJ[j].TypeIN));
				}
				j++;
			}
		}
		return true;
	}

	/// <summary>
	/// True as soon as any module has an empty TypeIN; an empty list gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NoNeedDataLoadHeaderModules(List<HEADERMODULEOBJ> tabPOBJ)
	{
		for (int i = 0; i < tabPOBJ.Count; i++)
		{
			if (tabPOBJ[i].TypeIN == "")
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hides buttons outside the vertical band from GUIHeaderModulesLimitY0 to HPB minus
	/// GUIHeaderModulesLimitY1, and hides all matched buttons when TRGUIHEAMODisVisible is false.
	/// It never makes a button visible, and buttons whose Id matches no header are skipped.
	/// </summary>
	internal static int UpdateVisiblePosHeaderModulesTRGUI(List<TRGUI> tabgui, List<HEADERMODULEOBJ> tabPOBJ)
	{
		bool above = false;
		int k = 0;
		bool below = false;
		for (k = 0; k < tabgui.Count; k++)
		{
			for (int i = 0; i < tabPOBJ.Count; i++)
			{
				if (tabgui[k].GetId() != tabPOBJ[i].Id)
				{
					continue;
				}
				// If HPB minus GUIHeaderModulesLimitY1 were 750, a button at Y 760 would be hidden
				// and set below; Y exactly at either limit stays inside.
				if (tabgui[k].Y < GUIHeaderModulesLimitY0 || tabgui[k].Y > HPB - GUIHeaderModulesLimitY1)
				{
					tabgui[k].SetVisible(false);
					if (tabgui[k].Y < GUIHeaderModulesLimitY0)
					{
						above = true;
					}
					if (tabgui[k].Y > HPB - GUIHeaderModulesLimitY1)
					{
						below = true;
					}
				}
				if (!TRGUIHEAMODisVisible)
				{
					tabgui[k].SetVisible(false);
				}
			}
		}
		// Result codes: 0 means none are cut off, 1 means some are above only, 2 means some are
		// below only, and 3 means both.
		if (above)
		{
			if (!below)
			{
				return 1;
			}
			return 3;
		}
		if (below)
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// Rewrites every LStr parameter whose list is one of the three SPECIAL markers with the
	/// "|"-joined names of all modules, skipping the batch, serial and configuration modules. With
	/// modules A, Batch Processing and B, the list becomes "A|B".
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool UpdateParamSpecial(List<HEADERMODULEOBJ> tabH, ref List<PARAMMODULEOBJ> tabP)
	{
		bool result = false;
		for (int i = 0; i < tabP.Count; i++)
		{
			if (!(tabP[i].Type == "LStr"))
			{
				continue;
			}
			if (tabP[i].MSTRliste == "SPECIALBATCH" || tabP[i].MSTRliste == "SPECIALCONFIGURATION" || tabP[i].MSTRliste == "SPECIALPLUGINLIST")
			{
				string names = "";
				for (int j = 0; j < tabH.Count; j++)
				{
					if (tabH[j].Name != "Batch Processing" && tabH[j].Name != "Serial Processing" && tabH[j].Name != "Configuration")
					{
						if (names != "")
						{
							names += "|";
						}
						names += tabH[j].Name;
					}
				}
				// Each matching parameter overwrites result, so the method returns true only when
				// the last matching parameter is SPECIALBATCH.
				result = true;
				if (tabP[i].MSTRliste != "SPECIALBATCH")
				{
					result = false;
				}
				// The same joined string is passed as both arguments of InitTypeMStr.
				tabP[i].InitTypeMStr(names, names, false);
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the mode selector unless TypeData1 is -1; it always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShowModeShowSelection(ref TRGUIMultiStr MSTR)
	{
		bool visible = true;
		if (TypeData1 == -1)
		{
			visible = false;
		}
		MSTR.SetVisible(visible);
		return true;
	}

	/// <summary>
	/// Stores a result file as the history step after posHistorique in the Temp folder and records it;
	/// posHistorique is the index of the step being shown.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CreateNewItemHistorique(ref List<string> tab, ref List<string> tabdesc, int posHistorique, HEADERMODULEOBJ head, string fn)
	{
		if (!File.Exists(fn))
		{
			return false;
		}
		string stored;
		string extension;
		int count;
		int step;
		int toDrop;
		extension = Path.GetExtension(fn);
		count = tab.Count;
		// The name is the index the entry gets once the steps after posHistorique are dropped,
		// e.g. with 3 entries and the last one shown a ".png" result becomes "F3.png"; a dropped
		// step's file is reused, and a kept step's file never is.
		stored = GetDir() + "\\Temp\\" + "F" + Math.Min(count, posHistorique + 1).ToString() + extension;
		try
		{
			// An existing file of that name is deleted only if it can be opened; a move that then
			// fails adds no entry and returns false.
			if (File.Exists(stored) && FileIsAccessible(stored))
			{
				File.Delete(stored);
			}
			// The result file is moved, not copied, so fn no longer exists after success.
			File.Move(fn, stored);
		}
		catch (Exception ex)
		{
			return false;
		}
		// Steps after the shown one are discarded before the new one is appended. For example,
		// with 5 entries and posHistorique 1, toDrop is 3, leaving 2; the new entry becomes index
		// 2, matching the name "F2". If posHistorique is at or past the end, nothing is removed.
		if (count != posHistorique + 1)
		{
			int firstDropped = posHistorique + 1;
			if (firstDropped < count)
			{
				toDrop = count - firstDropped;
				do
				{
					tab.RemoveAt(tab.Count - 1);
					tabdesc.RemoveAt(tabdesc.Count - 1);
					toDrop--;
				}
				while (toDrop > 0);
			}
		}
		// tab and tabdesc are removed from and added to in lockstep, so they must stay the same
		// length.
		tab.Add(stored);
		step = posHistorique + 1;
		// For a module named Blur at posHistorique 2 this reads "Return after Blur (step 3).".
		tabdesc.Add("Return after " + head.Name + " (step " + step.ToString() + ").");
		return true;
	}

	/// <summary>
	/// Concatenates the minute, second and millisecond of the file's last write time without
	/// separators, e.g. 5 min 7 s 30 ms gives "5730"; it returns "" if reading fails.
	/// </summary>
	internal static string FileGetLastWriteStamp(string fn)
	{
		int millisecond;
		int second;
		int minute;
		string result;
		string empty;
		// Only reading the time is inside the try; the FileInfo constructor is not.
		FileInfo fileInfo = new FileInfo(fn);
		empty = "";
		try
		{
			DateTime lastWriteTime = fileInfo.LastWriteTime;
			millisecond = lastWriteTime.Millisecond;
			second = lastWriteTime.Second;
			minute = lastWriteTime.Minute;
			// The parts are not padded, so different times can give the same string, e.g. 57 min 3
			// s 0 ms also gives "5730".
			result = minute.ToString() + second + millisecond;
			return result;
		}
		catch (Exception ex)
		{
		}
		return empty;
	}

	/// <summary>
	/// Fills tabHobj with one HELPOBJ per Step tag, in file order. It returns false without
	/// touching the list when the file is missing or its name does not contain HELP.xml.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitHelp(string fn, List<HELPOBJ> tabHobj)
	{
		if (!File.Exists(fn))
		{
			return false;
		}
		if (!Path.GetFileName(fn).Contains("HELP.xml"))
		{
			return false;
		}
		tabHobj.Clear();
		int i;
		XmlNodeList tag;
		HELPOBJ item;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		// Load is not wrapped, so malformed XML throws to the caller after the list has already
		// been cleared.
		xmlDocument.Load(fn);
		string title = null;
		tag = GetTag(xmlDocument, "Title");
		// Title and LoadDefault come from the last matching tag and are copied into every step;
		// both stay null when absent.
		for (i = 0; i < tag.Count; i++)
		{
			title = GetAttribute(tag[i], "Value");
		}
		string loadDefault = null;
		tag = GetTag(xmlDocument, "LoadDefault");
		for (i = 0; i < tag.Count; i++)
		{
			loadDefault = GetAttribute(tag[i], "Value");
		}
		tag = GetTag(xmlDocument, "Step");
		for (i = 0; i < tag.Count; i++)
		{
			string id = GetAttribute(tag[i], "Id");
			string goNextIfClick = GetAttribute(tag[i], "GoNextIfClick");
			string flashGUI = GetAttribute(tag[i], "FlashGUI");
			string image = GetAttribute(tag[i], "Image");
			item = new HELPOBJ();
			item.Title = title;
			item.LoadDefault = loadDefault;
			item.GUIId = id;
			item.Image = image;
			// GoNextIfClick is on only for exactly "true", while FlashGUIId is on unless the
			// attribute is exactly "false".
			if (goNextIfClick == "true")
			{
				item.GoNextIfClick = true;
			}
			else
			{
				item.GoNextIfClick = false;
			}
			if (flashGUI == "false")
			{
				item.FlashGUIId = false;
			}
			else
			{
				item.FlashGUIId = true;
			}
			item.Line1 = GetAttribute(tag[i], "Line1");
			item.Line2 = GetAttribute(tag[i], "Line2");
			item.Line3 = GetAttribute(tag[i], "Line3");
			item.Line4 = GetAttribute(tag[i], "Line4");
			item.Line5 = GetAttribute(tag[i], "Line5");
			tabHobj.Add(item);
		}
		return true;
	}

	/// <summary>
	/// Looks up the step's GUIId among modules first, then parameters, then GUI items, and copies
	/// the name and description from the first match. It returns false and leaves both fields
	/// unchanged when nothing matches.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitHelpGuiDesc(HELPOBJ Hobj, List<PARAMMODULEOBJ> tabParam, List<HEADERMODULEOBJ> tabHead, List<TRGUI> tabGUIINE)
	{
		string guiId = Hobj.GUIId;
		for (int i = 0; i < tabHead.Count; i++)
		{
			if (guiId == tabHead[i].Id)
			{
				Hobj.GUIDesc = tabHead[i].Desc;
				Hobj.GUIName = tabHead[i].Name;
				return true;
			}
		}
		for (int j = 0; j < tabParam.Count; j++)
		{
			if (guiId == tabParam[j].Id)
			{
				Hobj.GUIDesc = tabParam[j].Desc;
				Hobj.GUIName = tabParam[j].Name;
				return true;
			}
		}
		for (int k = 0; k < tabGUIINE.Count; k++)
		{
			if (guiId == tabGUIINE[k].GetId())
			{
				Hobj.GUIDesc = tabGUIINE[k].GetDesc();
				Hobj.GUIName = tabGUIINE[k].GetName();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Calls the single-step lookup for each step and ignores the results, so it always returns
	/// true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitHelpGuiDesc(List<HELPOBJ> tabHobj, List<PARAMMODULEOBJ> tabParam, List<HEADERMODULEOBJ> tabHead, List<TRGUI> tabGUIINE)
	{
		for (int i = 0; i < tabHobj.Count; i++)
		{
			InitHelpGuiDesc(tabHobj[i], tabParam, tabHead, tabGUIINE);
		}
		return true;
	}

	/// <summary>
	/// Loads the help file and then resolves each step's name and description.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitHelp(string fn, List<HELPOBJ> tabHobj, List<PARAMMODULEOBJ> tabParam, List<HEADERMODULEOBJ> tabHead, List<TRGUI> tabGUIINE)
	{
		if (!File.Exists(fn))
		{
			return false;
		}
		// The inner result is not checked: when the name lacks HELP.xml, tabHobj keeps its earlier
		// entries, and those are looked up again.
		InitHelp(fn, tabHobj);
		for (int i = 0; i < tabHobj.Count; i++)
		{
			InitHelpGuiDesc(tabHobj[i], tabParam, tabHead, tabGUIINE);
		}
		return true;
	}

	/// <summary>
	/// STAThread gives the UI thread the single-threaded apartment that Windows Forms expects.
	/// </summary>
	[STAThread]
	internal static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(defaultValue: false);
		INE.Form1 form1 = new INE.Form1();
		if (args.Length > 0)
		{
			// Only the first argument is passed on; any others are ignored.
			form1.StartWithArg(args[0]);
		}
		Application.Run(form1);
		return 0;
	}

	/// <summary>
	/// Reinterprets the handle as an EgItem pointer and passes it to eht.
	/// </summary>
	internal unsafe static void DisposeEbHandle(std.EbHandle* handle)
	{
		eht((std.EgItem*)handle);
	}

	/// <summary>
	/// The address is the base stored in the first 8 bytes of the block plus index times 16, e.g.
	/// index 3 gives base plus 48. Nothing checks index against a length, so the caller must keep
	/// it in range.
	/// </summary>
	internal unsafe static CompX* GetCompXItemAt(CompXBlock* _This, long index)
	{
		return (CompX*)(index * 16L + *(long*)_This);
	}

	/// <summary>
	/// The buffer is passed to delete only when the stored base address is nonzero; the same
	/// pattern follows for the double, float, int and byte blocks, with sizes 8, 4, 4 and 1.
	/// </summary>
	internal unsafe static void FreeCompXBlock(CompXBlock* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			delete((void*)data, 16uL);
		}
	}

	/// <summary>
	/// Same scheme with an 8-byte stride; the float and int getters below use 4, and the byte
	/// getter adds index unscaled.
	/// </summary>
	internal unsafe static double* GetDoubleAt(DoubleBlock* _This, long index)
	{
		return (double*)(index * 8L + *(long*)_This);
	}

	internal unsafe static void FreeDoubleBlock(DoubleBlock* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			delete((void*)data, 8uL);
		}
	}

	internal unsafe static float* GetFloatAt(FloatBlock* _This, long index)
	{
		return (float*)(index * 4L + *(long*)_This);
	}

	internal unsafe static void FreeFloatBlock(FloatBlock* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			delete((void*)data, 4uL);
		}
	}

	internal unsafe static int* GetIntAt(IntBlock* _This, long index)
	{
		return (int*)(index * 4L + *(long*)_This);
	}

	internal unsafe static void FreeIntBlock(IntBlock* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			delete((void*)data, 4uL);
		}
	}

	internal unsafe static byte* GetByteAt(ByteBlock* _This, long index)
	{
		return (byte*)(*(long*)_This + index);
	}

	internal unsafe static void FreeByteBlock(ByteBlock* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			delete((void*)data, 1uL);
		}
	}

	/// <summary>
	/// The Handle variants take an int index; the stride is 16 here, and 8, 4, 4 and 1 in the
	/// getters that follow.
	/// </summary>
	internal unsafe static CompX* GetCompXItemByIndex(CompXHandle* _This, int index)
	{
		return (CompX*)(index * 16L + *(long*)_This);
	}

	/// <summary>
	/// Nonzero buffers of the Handle and Span types go to fqu instead of delete.
	/// </summary>
	internal unsafe static void FreeCompXHandle(CompXHandle* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	internal unsafe static double* GetDoubleByIndex(DoubleHandle* _This, int index)
	{
		return (double*)(index * 8L + *(long*)_This);
	}

	internal unsafe static void FreeDoubleHandle(DoubleHandle* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	internal unsafe static float* GetFloatByIndex(FloatHandle* _This, int index)
	{
		return (float*)(index * 4L + *(long*)_This);
	}

	internal unsafe static void FreeFloatHandle(FloatHandle* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	internal unsafe static int* GetIntByIndex(IntHandle* _This, int index)
	{
		return (int*)(index * 4L + *(long*)_This);
	}

	internal unsafe static void FreeIntHandle(IntHandle* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	internal unsafe static byte* GetByteByIndex(ByteHandle* _This, int index)
	{
		return (byte*)(index + *(long*)_This);
	}

	internal unsafe static void FreeByteHandle(ByteHandle* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	/// <summary>
	/// Same base-plus-offset scheme, with stride 8 for doubles and 1 for bytes in GetByteAtOffset.
	/// </summary>
	internal unsafe static double* GetDoubleAtOffset(DoubleSpan* _This, int index)
	{
		return (double*)(index * 8L + *(long*)_This);
	}

	internal unsafe static void FreeDoubleSpan(DoubleSpan* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	internal unsafe static byte* GetByteAtOffset(ByteSpan* _This, int index)
	{
		return (byte*)(index + *(long*)_This);
	}

	internal unsafe static void FreeByteSpan(ByteSpan* _This)
	{
		ulong data = (ulong)(*(long*)_This);
		if (data != 0)
		{
			fqu((void*)data);
		}
	}

	/// <summary>
	/// The element address is the base plus _Pos times 8.
	/// </summary>
	internal unsafe static sbyte** GetSbytePtrAt(std.SbytePtrVector* _This, ulong _Pos)
	{
		return (sbyte**)((long)(_Pos * 8) + *(long*)_This);
	}

	/// <summary>
	/// Copies the stored base address into result, so the iterator starts at element 0.
	/// </summary>
	internal unsafe static std.SbytePtrIterator* CopySbytePtrIterator(std.SbytePtrVector* _This, std.SbytePtrIterator* result)
	{
		*(long*)result = *(long*)_This;
		return result;
	}

	internal unsafe static void SetSbytePtrValue(std.SbytePtrVector* _This, sbyte** _Val)
	{
		dpi(_This, _Val);
	}

	internal unsafe static void ClearSbytePtrVector(std.SbytePtrVector* _This)
	{
		dvv(_This);
	}

	/// <summary>
	/// Items in DbVector, CvVector, CzVector, CwVector, DaVector, CtVector, CuItem, CsItem and
	/// CqVector are addressed with a 24-byte stride, e.g. _Pos 2 gives base plus 48.
	/// </summary>
	internal unsafe static std.CqVector* GetDbItemAt(std.DbVector* _This, ulong _Pos)
	{
		return (std.CqVector*)((long)(_Pos * 24) + *(long*)_This);
	}

	/// <summary>
	/// Unlike the Copy helpers, the Init helpers store the address of the container itself, not the
	/// base address it holds.
	/// </summary>
	internal unsafe static std.Buffers.Buffer* InitAwIterator(std.Buffers.Buffer* result, std.DbVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearDbVector(std.DbVector* _This)
	{
		dws(_This);
	}

	internal unsafe static std.CtVector* GetCvItemAt(std.CvVector* _This, ulong _Pos)
	{
		return (std.CtVector*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Queues.Queue* InitAyIterator(std.Queues.Queue* result, std.CvVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void SetCvItemValue(std.CvVector* _This, std.CtVector* _Val)
	{
		dpz(_This, _Val);
	}

	internal unsafe static void ClearCvVector(std.CvVector* _This)
	{
		dww(_This);
	}

	internal unsafe static std.CuItem* GetCzItemAt(std.CzVector* _This, ulong _Pos)
	{
		return (std.CuItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Values.Payload* InitAzIterator(std.Values.Payload* result, std.CzVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearCzVector(std.CzVector* _This)
	{
		dxa(_This);
	}

	internal unsafe static std.CsItem* GetCwItemAt(std.CwVector* _This, ulong _Pos)
	{
		return (std.CsItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Regions.Region* InitBaIterator(std.Regions.Region* result, std.CwVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearCwVector(std.CwVector* _This)
	{
		dxd(_This);
	}

	internal unsafe static std.CrItem* GetDaItemAt(std.DaVector* _This, ulong _Pos)
	{
		return (std.CrItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Anchors.Anchor* InitBbIterator(std.Anchors.Anchor* result, std.DaVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearDaVector(std.DaVector* _This)
	{
		dxg(_This);
	}

	internal unsafe static std.CpItem* GetCtItemAt(std.CtVector* _This, ulong _Pos)
	{
		return (std.CpItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Locks.Lock* InitBcIterator(std.Locks.Lock* result, std.CtVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearCtVector(std.CtVector* _This)
	{
		dyk(_This);
	}

	internal unsafe static std.EgItem* GetCuItemAt(std.CuItem* _This, ulong _Pos)
	{
		return (std.EgItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Nodes.Node* InitBdIterator(std.Nodes.Node* result, std.CuItem* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearCuVector(std.CuItem* _This)
	{
		dyn(_This);
	}

	/// <summary>
	/// EgItem and CoItem elements use a 4-byte stride; CpItem bytes use the position unscaled.
	/// </summary>
	internal unsafe static uint* GetEgUintAt(std.EgItem* _This, ulong _Pos)
	{
		return (uint*)((long)(_Pos * 4) + *(long*)_This);
	}

	internal unsafe static std.Indices.Index* InitBeIterator(std.Indices.Index* result, std.EgItem* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static std.CoItem* GetCoItemAt(std.CsItem* _This, ulong _Pos)
	{
		return (std.CoItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.EfIterator* CopyCsIterator(std.CsItem* _This, std.EfIterator* result)
	{
		*(long*)result = *(long*)_This;
		return result;
	}

	internal unsafe static std.Markers.Marker* InitBfIterator(std.Markers.Marker* result, std.CsItem* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void SetCsItemValue(std.CsItem* _This, std.CoItem* _Val)
	{
		dsb(_This, _Val);
	}

	internal unsafe static void ClearCsVector(std.CsItem* _This)
	{
		dyt(_This);
	}

	internal unsafe static std.CmItem* GetCqItemAt(std.CqVector* _This, ulong _Pos)
	{
		return (std.CmItem*)((long)(_Pos * 24) + *(long*)_This);
	}

	internal unsafe static std.Cursors.Cursor* InitBgIterator(std.Cursors.Cursor* result, std.CqVector* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void ClearCqVector(std.CqVector* _This)
	{
		dyy(_This);
	}

	internal unsafe static byte* GetCpByteAt(std.CpItem* _This, ulong _Pos)
	{
		return (byte*)(*(long*)_This + (long)_Pos);
	}

	internal unsafe static std.Iterators.BhIterator* InitBhIterator(std.Iterators.BhIterator* result, std.CpItem* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}

	internal unsafe static void SetCpByteValue(std.CpItem* _This, byte* _Val)
	{
		dsu(_This, _Val);
	}

	internal unsafe static void ClearCpVector(std.CpItem* _This)
	{
		eae(_This);
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static std.EiIterator* GetEiSelf(std.EiIterator* result)
	{
		return result;
	}

	internal unsafe static int* GetCoIntAt(std.CoItem* _This, ulong _Pos)
	{
		return (int*)((long)(_Pos * 4) + *(long*)_This);
	}

	internal unsafe static std.EhIterator* CopyCoIterator(std.CoItem* _This, std.EhIterator* result)
	{
		*(long*)result = *(long*)_This;
		return result;
	}

	internal unsafe static std.Handles.Handle* InitBiIterator(std.Handles.Handle* result, std.CoItem* _This)
	{
		*(long*)result = (long)_This;
		return result;
	}
}
