/*
 * Drives the module catalogue on a real window. Catalogue builds a temporary tree of module
 * folders that InitCatalogue reads. Click paints the view once and then replays a move, a press
 * and a release at one point. The tests check which modules get buttons and when those buttons
 * show for the loaded data type, how folder buttons and Back switch the list, and how a module's
 * panel is filled from its INI and PAR files. They also check how RunModule writes the PAR file
 * and takes back the result, and how the history list is stepped and cut. Several tests set static
 * Module1 fields and put them back at the end, because that state is shared by every test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The module catalogue, the parameter panel, running a module and the history, through
// the window's own handlers, and the rules they rest on.
public class ModuleRunTests
{
    /// <summary>
    /// Creates root/folder holding id + "INI.xml", an empty id.exe unless exe is false, and an
    /// empty HIDE.txt when hide is true. It returns the folder so a caller can add a PAR file
    /// beside them.
    /// </summary>
    static string WriteModule(string root, string folder, string id, string ini, bool exe = true, bool hide = false)
    {
        string dir = Path.Combine(root, folder);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, id + "INI.xml"), ini);
        if (exe) File.WriteAllText(Path.Combine(dir, id + ".exe"), "");
        if (hide) File.WriteAllText(Path.Combine(dir, "HIDE.txt"), "");
        return dir;
    }

    /// <summary>
    /// The IN Type lists the data types the module accepts: empty for modules that need no data,
    /// '|'-separated for several. extra is inserted just before the closing Root tag; callers use
    /// it for SpecialAction, ModeShow and Folder tags.
    /// </summary>
    static string Ini(string name, string inType, string extra = "")
    {
        return "<Root><Fonction Name='" + name + "' Desc='d' Author='a'/><IN Type='" + inType + "'/><OUTPREV Type='210'/>" + extra + "</Root>";
    }

    static string Catalogue()
    {
        // A Guid in "N" form makes each call build a fresh tree, so no earlier run's folders are
        // read.
        string root = Path.Combine(Path.GetTempPath(), "ineModules" + System.Guid.NewGuid().ToString("N"));
        // Alpha's SpecialAction and ModeShow values are read back one by one in
        // HeaderReadsFlagsAndSkipsFoldersWithoutAModule.
        WriteModule(root, "A", "Alpha", Ini("Alpha", "", "<SpecialAction CreateNoWindow='false' FitonPreview='true' CheckClipboardImage='true' AutoLaunchPreview='false'/><ModeShow Value='4'/>"));
        WriteModule(root, "B", "Beta", Ini("Beta", ""), hide: true);
        WriteModule(root, "C", "Gamma", Ini("Gamma", "210", "<Folder Name='Tools'/>"));
        WriteModule(root, "D", "Delta", Ini("Delta", "200|210", "<Folder Name='Tools'/>"));
        // E has no exe and F has no INI, and the header list ends up with four entries, so neither
        // folder yields a module.
        WriteModule(root, "E", "Eps", Ini("Eps", ""), exe: false);
        Directory.CreateDirectory(Path.Combine(root, "F"));
        File.WriteAllText(Path.Combine(root, "F", "readme.txt"), "");
        return root;
    }

    /// <summary>
    /// Paints once, with a null sender, into a scratch bitmap the size of the view (WPB by HPB). It
    /// then sends a move, a left press and a left release at the same point, which together act as
    /// one click.
    /// </summary>
    static void Click(INE.Form1 f, int x, int y)
    {
        Bitmap screen = new Bitmap(Module1.WPB, Module1.HPB);
        using (Graphics g = Graphics.FromImage(screen))
            f.PB_Paint(null, new PaintEventArgs(g, new Rectangle(0, 0, Module1.WPB, Module1.HPB)));
        f.PB_MouseMove(null, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        f.PB_MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        f.PB_MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    [Fact]
    public void CatalogueListsModulesFoldersAndFollowsTheData()
    {
        // With TypeData0 at -1 no data is loaded, so only modules whose IN type is empty can show.
        // Hidden Beta gets no button. The Tools folder button carries Gamma's id and stays
        // invisible.
        INE.Form1 f = ViewTests.WindowWithData();
        Module1.TypeData0 = -1;
        f.InitCatalogue(Catalogue());
        Assert.Equal(new[] { "Alpha", "Beta", "Gamma", "Delta" }, f.tabHeaderModules.ConvertAll(h => h.Id));
        Assert.Equal(new[] { "Alpha", "Gamma" }, f.tabTRGUIHeaderModules.ConvertAll(b => b.GetId()));
        Assert.Equal(new[] { true, false }, f.tabTRGUIHeaderModules.ConvertAll(b => b.visible));

        // Once data of type 210 is present, relayout makes the folder button visible as well,
        // because its modules accept 210.
        Module1.TypeData0 = 210;
        f.LayoutHeaderModules();
        Assert.Equal(new[] { true, true }, f.tabTRGUIHeaderModules.ConvertAll(b => b.visible));
        Assert.Equal(165, f.tabTRGUIHeaderModules[1].Y);

        // The folder button (second row) lists its modules; Back returns.
        Click(f, 1000 - 300 + 25, 165 + 25);
        // The click lands 25 pixels inside the second button, whose Y was just checked as 165.
        Assert.Equal(new[] { "Gamma", "Delta" }, f.tabTRGUIHeaderModules.ConvertAll(b => b.GetId()));
        Assert.True(f.GUIRbtBack.GetVisible());
        // A folder's module, once closed, gives back the folder's list with its Back.
        Click(f, 1000 - 300 + 25, 100 + 25);
        // The first row of the folder list opens Gamma, and Back is hidden while a module is open.
        Assert.Equal("Gamma", f.CurrentModule.Id);
        Assert.False(f.GUIRbtBack.GetVisible());
        f.CloseModule();
        // Closing a module opened from a folder brings back that folder's list, so Back shows
        // again.
        Assert.True(f.GUIRbtBack.GetVisible());
        // The click at Y 40 lands on Back, which restores the top-level list with the folder
        // button.
        Click(f, 1000 - 300 + 25, 20 + 20);
        Assert.Equal(new[] { "Alpha", "Gamma" }, f.tabTRGUIHeaderModules.ConvertAll(b => b.GetId()));

        // A vertical drag in the panel scrolls it, and a module button opens its panel.
        f.PB_MouseMove(null, new MouseEventArgs(MouseButtons.None, 0, 900, 400, 0));
        f.PB_MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, 900, 400, 0));
        f.PB_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, 900, 430, 0));
        f.PB_MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, 900, 430, 0));
        // A 30-pixel downward drag moves the first button from its start at Y 100 to 130.
        Assert.Equal(130, f.tabTRGUIHeaderModules[0].Y);
        Click(f, 1000 - 300 + 25, 130 + 25);
        Assert.Equal("Alpha", f.CurrentModule.Id);
        // Opening a module hides the catalogue buttons.
        Assert.False(f.tabTRGUIHeaderModules[0].GetVisible());
        // The scroll offset is reset before closing, so the relayout done on close and later tests
        // start again from 100.
        Module1.GUIHeaderModulesPosY = 100;
        f.CloseModule();
        Module1.TypeData0 = -1;
    }

    [Fact]
    public void HeaderReadsFlagsAndSkipsFoldersWithoutAModule()
    {
        List<HEADERMODULEOBJ> tab = new List<HEADERMODULEOBJ>();
        string root = Catalogue();
        Assert.True(Module1.InitHeaderModules(root, ref tab));
        HEADERMODULEOBJ a = tab[0];
        Assert.Equal("Alpha", a.Name);
        Assert.False(a.CreateNoWindow);
        // RestartIfPreview is not set in Alpha's SpecialAction, yet it reads true.
        Assert.True(a.FitonPreview && a.CheckClipboardImage && a.RestartIfPreview);
        Assert.False(a.AutoLaunchPreview);
        Assert.Equal(4, a.ModeShow);
        Assert.EndsWith("Alpha.exe", a.Exe);
        // The PAR path is built from the id even though no PAR file exists yet.
        Assert.EndsWith("AlphaPAR.xml", a.PAR);
        // Beta's Hide comes from the HIDE.txt file written beside its INI.
        Assert.True(tab[1].Hide);
        Assert.Equal("Tools", tab[3].Folder);
        // A missing root returns false and leaves the list from the earlier call at its four
        // entries.
        Assert.False(Module1.InitHeaderModules(Path.Combine(root, "none"), ref tab));
        Assert.Equal(4, tab.Count);
    }

    [Fact]
    public void FolderButtonStandsAtItsFirstVisibleModule()
    {
        List<HEADERMODULEOBJ> tab = new List<HEADERMODULEOBJ>();
        // m1 is hidden in Tools, m2 and m4 are visible in Tools, m3 is at top level, and m5 is the
        // only module of More and is hidden.
        foreach (string[] m in new[] { new[] { "m1", "Tools", "h" }, new[] { "m2", "Tools", "" }, new[] { "m3", "", "" }, new[] { "m4", "Tools", "" }, new[] { "m5", "More", "h" } })
        {
            HEADERMODULEOBJ h = new HEADERMODULEOBJ();
            h.Id = m[0]; h.Name = m[0]; h.Folder = m[1]; h.Hide = m[2] == "h";
            tab.Add(h);
        }
        List<TRGUI> g = new List<TRGUI>();
        // At top level each folder gets one button, placed at its first visible module (m2,
        // because m1 is hidden). m3 keeps its own button. More gets none, because it has no
        // visible module.
        Module1.InitButtonModules(tab, ref g, null, null);
        Assert.Equal(new[] { "m2", "m3" }, g.ConvertAll(b => b.GetId()));
        // The folder button carries the folder name as its string value, which is how a click on
        // it is told apart from a module button.
        Assert.Equal("Tools", g[0].GetStringValue());
        // Inside the folder only visible members are listed, in catalogue order.
        Module1.InitButtonModulesFolder(tab, ref g, "Tools", null, null);
        Assert.Equal(new[] { "m2", "m4" }, g.ConvertAll(b => b.GetId()));
    }

    [Fact]
    public void SpecialListsNameEveryOtherModule()
    {
        List<HEADERMODULEOBJ> tab = new List<HEADERMODULEOBJ>();
        foreach (string n in new[] { "Blur", "Batch Processing", "Sharpen", "Configuration" })
        {
            HEADERMODULEOBJ h = new HEADERMODULEOBJ(); h.Name = n; tab.Add(h);
        }
        // Lists tagged SPECIALPLUGINLIST or SPECIALBATCH are filled with the names of every module
        // except Batch Processing and Configuration, joined with '|'. The first list is checked
        // through MSTRliste and the second through MSTRlistegui.
        List<PARAMMODULEOBJ> p = ModuleTests.Params("<Root><Param Id='L' Type='LStr' MSTRliste='SPECIALPLUGINLIST'/><Param Id='S' Type='Str'/><Param Id='B' Type='LStr' MSTRliste='SPECIALBATCH'/></Root>");
        Assert.True(Module1.UpdateParamSpecial(tab, ref p));
        Assert.Equal("Blur|Sharpen", p[0].MSTRliste);
        Assert.Equal("Blur|Sharpen", p[2].MSTRlistegui);
        // A list tagged SPECIALCONFIGURATION makes the call return false.
        p = ModuleTests.Params("<Root><Param Id='L' Type='LStr' MSTRliste='SPECIALCONFIGURATION'/></Root>");
        Assert.False(Module1.UpdateParamSpecial(tab, ref p));
    }

    [Fact]
    public void ButtonsOutsideThePanelBandAreHiddenAndReported()
    {
        Module1.HPB = 600; Module1.TRGUIHEAMODisVisible = true;
        List<HEADERMODULEOBJ> tab = new List<HEADERMODULEOBJ>();
        List<TRGUI> g = new List<TRGUI>();
        int[] ys = { 100, 50, 560 };
        for (int i = 0; i < 3; i++)
        {
            HEADERMODULEOBJ h = new HEADERMODULEOBJ(); h.Id = "m" + i; tab.Add(h);
            TRGUI b = new TRGUI(); b.SetId("m" + i); b.SetY(ys[i]); g.Add(b);
        }
        // The return value is a set of flags: 1 when a button lies above the visible band and 2
        // when one lies below. With HPB at 600, Y 50 is above and Y 560 is below, giving 1 + 2 =
        // 3; only the button at Y 100 stays visible.
        Assert.Equal(3, Module1.UpdateVisiblePosHeaderModulesTRGUI(g, tab));
        Assert.Equal(new[] { true, false, false }, g.ConvertAll(b => b.visible));
        g[2].SetY(300);
        // Moving 560 to 300 leaves only the button at Y 50 outside, which gives 1.
        Assert.Equal(1, Module1.UpdateVisiblePosHeaderModulesTRGUI(g, tab));
        g[1].SetY(530); g[1].SetVisible(true);
        // Now only Y 530 lies below the band, which gives 2.
        Assert.Equal(2, Module1.UpdateVisiblePosHeaderModulesTRGUI(g, tab));
        g[1].SetY(200);
        Assert.Equal(0, Module1.UpdateVisiblePosHeaderModulesTRGUI(g, tab));
        // With TRGUIHEAMODisVisible false, every button is hidden, even one inside the band.
        Module1.TRGUIHEAMODisVisible = false;
        Module1.UpdateVisiblePosHeaderModulesTRGUI(g, tab);
        Assert.False(g[0].visible);
        Module1.TRGUIHEAMODisVisible = true;
    }

    [Fact]
    public void PanelShowsTheParametersWithTheirLastValues()
    {
        INE.Form1 f = ViewTests.WindowWithData();
        string dir = WriteModule(Path.Combine(Path.GetTempPath(), "inePanel"), "P", "Pan",
            ModuleTests.INI.Replace("<IN Type='210'/>", "<IN Type='210'/><SpecialAction AutoLaunchPreview='false' SplitModeGraphicAsImage='true' ForceDecimalDotPAR='true'/>"));
        // The PAR file overrides Amount and Label. Secret's 9 is not taken up: the Hide parameter
        // keeps its INI value 7.
        File.WriteAllText(Path.Combine(dir, "PanPAR.xml"), "<Root><Amount Value='64'/><Label Value='from PAR'/><Secret Value='9'/></Root>");
        f.InitCatalogue(Path.GetDirectoryName(dir));
        f.OpenModule(f.tabHeaderModules[0]);
        // The SpecialAction flags SplitModeGraphicAsImage and ForceDecimalDotPAR are copied into
        // these static fields when the module opens.
        Assert.True(Module1.Graphicmodeshow45likeimage && Module1.MemHeaderModulesForceDecimalDotPAR);
        // One control per Param of the INI, nine in all.
        Assert.Equal(9, f.tabTRGUIModule.Count);
        Assert.Equal("64", f.tabTRGUIModule[0].GetStringValue());
        Assert.Equal("from PAR", f.tabTRGUIModule[1].GetStringValue());
        Assert.Equal("7", f.tabParam[7].Value);
        // Fine is marked Expert, so it stays hidden while expert mode is off, even though Invert
        // is true.
        Assert.False(f.tabTRGUIModule[8].GetVisible());
        Assert.Equal(170, f.tabTRGUIModule[1].Y);

        // Turning expert mode on shows Fine, because its VisibleIfBoolId parameter Invert is true.
        f.GUIBooExpert.SetValue(true);
        Assert.True(f.tabTRGUIModule[8].GetVisible());
        // A change made in the control is written back to tabParam, and the new false on Invert
        // hides Fine again.
        f.tabTRGUIModule[2].SetStringValue("false");
        Assert.Equal("false", f.tabParam[2].Value);
        Assert.False(f.tabTRGUIModule[8].GetVisible());
        f.GUIBooExpert.SetValue(false);
        f.CloseModule();
        Module1.Graphicmodeshow45likeimage = false;
    }

    [Fact]
    public void EmptyTextParameterStaysEmptyAndTakesWhatIsTyped()
    {
        INE.Form1 f = ViewTests.WindowWithData();
        // The Label parameter starts with an empty value.
        string dir = WriteModule(Path.Combine(Path.GetTempPath(), "ineStr"), "S", "Str",
            ModuleTests.INI.Replace("Value='hello'", "Value=''").Replace("<IN Type='210'/>", "<IN Type='210'/><SpecialAction AutoLaunchPreview='false'/>"));
        f.InitCatalogue(Path.GetDirectoryName(dir));
        f.OpenModule(f.tabHeaderModules[0]);
        TRGUI label = f.tabTRGUIModule[1];
        // The empty value is kept as it is and not replaced by anything.
        Assert.Equal("", label.GetStringValue());

        // Each key reaches the window as in use, with the mouse off the field: H and the rest go to the field.
        Click(f, Module1.WPB + label.X, label.Y + 15);
        // The pointer is moved away from the field before typing, so the keys must reach the field
        // through the focus given by the click.
        f.PB_MouseMove(null, new MouseEventArgs(MouseButtons.None, 0, 300, 400, 0));
        foreach (char c in "Hi\r")
        {
            // The key code is the upper-case character, so '\r' gives 13, the Return key. That key
            // ends the entry and is not added to the text.
            KeyEventArgs k = new KeyEventArgs((Keys)char.ToUpper(c));
            f.Form1_KeyDown(null, k);
            f.Form1_KeyPress(null, new KeyPressEventArgs(c));
            f.Form1_KeyUp(null, k);
        }
        Assert.Equal("Hi", f.tabParam[1].Value);
        f.CloseModule();
    }

    /// <summary>
    /// Loads a written PAR file and returns the Value attribute of the tag named id.
    /// </summary>
    static string ModuleValue(string par, string id)
    {
        XmlDocument d = new XmlDocument();
        d.Load(par);
        return Module1.GetStrFromTagAttribute(d, id, "Value");
    }

    [Fact]
    public void ModulePreviewAndExecuteRunTheModuleProgram()
    {
        INE.Form1 f = ViewTests.WindowWithData(40, 30);
        f.LoadBitmap = ViewTests.LoadByStream;
        // Keeps the loaded bitmap so its pixels can be compared with the module's output.
        Bitmap data = Module1.BMPData0;
        f.OpenModule(f.tabHeaderModules.Find(h => h.Id == "Negative"));
        f.tabTRGUIModule[0].SetStringValue("50");

        // A preview writes the PAR file with procExecute false, the panel's values and an input
        // path ending in IN.png. Its result goes into BMPData1 with type 210 and display mode 3.
        f.RunModule(false);
        string par = f.CurrentModule.PAR;
        Assert.Equal("50", ModuleValue(par, "Amount"));
        Assert.Equal("false", ModuleValue(par, "procExecute"));
        Assert.EndsWith("IN.png", ModuleValue(par, "IN"));
        Assert.Equal(210, Module1.TypeData1);
        Assert.Equal(3, Module1.modeshow);
        Color c = data.GetPixel(5, 3), n = Module1.BMPData1.GetPixel(5, 3);
        // An Amount of 50 gives a factor of 0.5. For example, a red value of 100 becomes 100 +
        // (255 − 200) × 0.5 = 127.5, which Math.Round takes to 128.
        Assert.Equal((int)System.Math.Round(c.R + (255 - 2 * c.R) * 0.5), n.R);

        // Execute writes procExecute true, closes the module, resets TypeData1 to -1 and makes the
        // result the new BMPData0. The current history entry then points to Temp\F0.png under
        // GetDir.
        f.RunModule(true);
        Assert.Equal("true", ModuleValue(par, "procExecute"));
        Assert.Null(f.CurrentModule);
        Assert.Equal(-1, Module1.TypeData1);
        Assert.Equal(n.ToArgb(), Module1.BMPData0.GetPixel(5, 3).ToArgb());
        Assert.Equal(Module1.GetDir() + "\\Temp\\F0.png", f.tabHistorique[f.posHistorique]);
    }

    [Fact]
    public void HistoryStepsBackAndForth()
    {
        INE.Form1 f = ViewTests.WindowWithData();
        f.LoadBitmap = ViewTests.LoadByStream;
        // The checker's pixel (3,3) is (30,30,7); the red picture is later added as the next
        // history step.
        string first = ViewTests.WritePicture(ModuleTests.Checker(20, 10), "ineFirst.png");
        Bitmap red = new Bitmap(20, 10);
        using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
        string second = ViewTests.WritePicture(red, "ineSecond.png");
        f.OpenData(first);
        List<string> tab = f.tabHistorique, desc = f.tabHistoriqueDesc;
        HEADERMODULEOBJ h = new HEADERMODULEOBJ(); h.Name = "Red";
        // Adds the red file as the step after position 0; HistoryStep(1) then moves to it and
        // loads it.
        Assert.True(Module1.CreateNewItemHistorique(ref tab, ref desc, 0, h, second));
        f.HistoryStep(1);
        Assert.Equal(Color.Red.ToArgb(), Module1.BMPData0.GetPixel(3, 3).ToArgb());

        f.Form1_KeyDown(null, new KeyEventArgs(Keys.Control | Keys.Z));
        Assert.Equal(0, f.posHistorique);
        // Ctrl+Z goes back one step to the first picture, whose pixel (3,3) is 3 × 10, 3 × 10, 7.
        Assert.Equal(Color.FromArgb(255, 30, 30, 7), Module1.BMPData0.GetPixel(3, 3));
        // At position 0 a further Ctrl+Z does nothing.
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.Control | Keys.Z));
        Assert.Equal(0, f.posHistorique);
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.Control | Keys.Y));
        Assert.Equal(1, f.posHistorique);
        Assert.Equal("Return after Red (step 1).", f.tabHistoriqueDesc[1]);
    }

    [Fact]
    public void NewStepDropsTheStepsAfterTheOneShown()
    {
        List<string> tab = new List<string> { "s0", "s1", "s2", "s3", "s4" };
        List<string> desc = new List<string> { "d0", "d1", "d2", "d3", "d4" };
        HEADERMODULEOBJ h = new HEADERMODULEOBJ(); h.Name = "M";
        string fn = Path.Combine(Path.GetTempPath(), "ineStep.png");
        File.WriteAllText(fn, "x");
        // Adding after position 1 of five entries drops s2 to s4 and appends the new step as
        // Temp\F2.png. The description names the module and the step, and the source file is moved
        // rather than copied.
        Assert.True(Module1.CreateNewItemHistorique(ref tab, ref desc, 1, h, fn));
        Assert.Equal(new[] { "s0", "s1", Module1.GetDir() + "\\Temp\\F2.png" }, tab);
        Assert.Equal("Return after M (step 2).", desc[2]);
        Assert.False(File.Exists(fn));
        // The source file is gone after the move, so a second call with it returns false.
        Assert.False(Module1.CreateNewItemHistorique(ref tab, ref desc, 2, h, fn));

        // The steps added after it keep files of their own.
        for (int i = 3; i < 7; i++)
        {
            File.WriteAllText(fn, "step " + i);
            // Each pass adds at the last position: i = 3 adds at 2, giving index 3, and so on.
            // Earlier files are not overwritten, so tab[2] still holds "x".
            Assert.True(Module1.CreateNewItemHistorique(ref tab, ref desc, i - 1, h, fn));
        }
        Assert.Equal("x", File.ReadAllText(tab[2]));
        Assert.Equal("step 5", File.ReadAllText(tab[5]));
    }
}
