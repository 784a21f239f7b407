/*
 * Runs the program's single window: a PictureBox fills it, and the data bitmaps, a drawing overlay
 * and every TRGUI control are painted onto it, while mouse and key events go to the controls first
 * and only then pan, zoom, draw or move a split divider. Data arrives from a file given on the
 * command line, picked in a dialog or dropped on the window, and becomes Module1.BMPData0. A
 * module chosen from the catalogue runs as an external process: it reads a PAR.xml written here
 * and leaves OUT.png or OUTPREV.png in the temp folder. An executed result joins a history list
 * that Ctrl+Z and Ctrl+Y walk through, and a preview becomes the second data. Most shared state
 * lives in Module1's static fields, which the handlers set before repainting with PB.Invalidate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace INE
{
    /// <summary>
    /// The window: one PictureBox filling it, on which the data and every control are painted. The
    /// mouse and the keys go first to the controls, and only what none takes moves the picture.
    /// </summary>
    internal unsafe class Form1 : Form
    {
        /// <summary>
        /// Docked to fill the window and its only child control, so its coordinates match the
        /// form's; PB_Resize copies its size into Module1.WPB and HPB, and each paint goes through
        /// PaintAll.
        /// </summary>
        internal PictureBox PB;
        /// <summary>
        /// Stays empty when no file was given on the command line; Form1_Shown opens the file only
        /// when this is not empty.
        /// </summary>
        string ArgFileName = "";
        // The window's own controls.
        internal List<TRGUI> tabTRGUIINE = new List<TRGUI>();
        /// <summary>
        /// Its six keys "1" to "6" are parsed into Module1.modeshow by ModeShowChanged; SetModeShow
        /// writes a mode back into it without firing that action.
        /// </summary>
        internal TRGUIMultiStr GUIMstrModeShow = new TRGUIMultiStr();
        /// <summary>
        /// Belongs to no list, so AllTRGUI never draws it or passes it the mouse; PaintAll fills it
        /// with the pixel under the cursor and hands it to PaintCursor.
        /// </summary>
        TRGUIText GUITxtCursor = new TRGUIText();
        /// <summary>
        /// PB_MouseMove recomputes it on every move. While it is true, the wheel does not zoom, a
        /// left press does not act on the picture, the pixel readout is hidden and the single-key
        /// shortcuts are ignored.
        /// </summary>
        bool MouseOnTRGUI;
        // HideShowAllTRGUI keeps each control's visibility here while they are hidden.
        ByteSpan* tabVisible;
        // Reads a data file: GetBitmap, whose TIFF path needs WPF.
        internal Func<string, Bitmap> LoadBitmap = Module1.GetBitmap;
        // The module catalogue, and the Back button shown inside a folder.
        internal List<HEADERMODULEOBJ> tabHeaderModules = new List<HEADERMODULEOBJ>();
        /// <summary>
        /// Rebuilt by InitButtonModules or InitButtonModulesFolder; ClickedHeaderModule matches
        /// these buttons' ids against tabHeaderModules.
        /// </summary>
        internal List<TRGUI> tabTRGUIHeaderModules = new List<TRGUI>();
        /// <summary>
        /// Kept out of both catalogue lists, so AllTRGUI adds it on its own, right after the
        /// catalogue buttons.
        /// </summary>
        internal TRGUIRoundButton GUIRbtBack = new TRGUIRoundButton();
        /// <summary>
        /// OpenModule records whether Back was showing and then hides it; CloseModule shows it
        /// again only if it was showing, so the user returns to the same folder view.
        /// </summary>
        bool BackOnClose; // the catalogue was a folder's list when the module opened
        // The open module, its parameters and their controls, and the panel's own controls.
        internal HEADERMODULEOBJ CurrentModule;
        /// <summary>
        /// Filled from INI.xml by OpenModule. UpdateFromGUI copies the control values into it
        /// before each layout and each run, and SaveToPARXML writes it out for the module program.
        /// </summary>
        internal List<PARAMMODULEOBJ> tabParam = new List<PARAMMODULEOBJ>();
        /// <summary>
        /// Built by InitModuleTRGUI and emptied by CloseModule; it comes last in AllTRGUI, so these
        /// controls are painted over the rest.
        /// </summary>
        internal List<TRGUI> tabTRGUIModule = new List<TRGUI>();
        /// <summary>
        /// The four panel controls: OpenModule shows them and CloseModule hides them.
        /// </summary>
        internal List<TRGUI> tabTRGUIModulePanel = new List<TRGUI>();
        internal TRGUIRoundButton GUIRbtPreview = new TRGUIRoundButton();
        internal TRGUIRoundButton GUIRbtExecute = new TRGUIRoundButton();
        internal TRGUIRoundButton GUIRbtClose = new TRGUIRoundButton();
        /// <summary>
        /// ExpertChanged copies its value into Module1.ModeExpert and lays the panel out again.
        /// </summary>
        internal TRGUIBool GUIBooExpert = new TRGUIBool();
        // The stored steps, their descriptions and the one shown.
        internal List<string> tabHistorique = new List<string>();
        /// <summary>
        /// Kept the same length as tabHistorique: index i describes the file at tabHistorique[i],
        /// and posHistorique indexes both lists.
        /// </summary>
        internal List<string> tabHistoriqueDesc = new List<string>();
        /// <summary>
        /// Stays -1 until a file is opened and is 0 from then on; HistoryStep moves it only to an
        /// index inside tabHistorique.
        /// </summary>
        internal int posHistorique = -1;
        /// <summary>
        /// Shows the description of the current history step, and is updated whenever posHistorique
        /// changes.
        /// </summary>
        internal TRGUIText GUITxtHistorique = new TRGUIText();
        // The overlay drawn on the data, the tool selector and the four sketch controls.
        internal DrawOnPictureBox DrawOnPB = new DrawOnPictureBox();
        /// <summary>
        /// Its value is one of the eight tool names given in the constructor; each change calls
        /// DrawToolChanged.
        /// </summary>
        internal TRGUIMultiStr GUIMstrDrawTool = new TRGUIMultiStr();
        /// <summary>
        /// Clicking it sets the tool selector back to "Off".
        /// </summary>
        internal TRGUIRoundButtonFonction GUIRbtFDrawOnPBSketch = new TRGUIRoundButtonFonction();
        internal TRGUINumericalSelection GUINudDrawOnPBSketchSize = new TRGUINumericalSelection();
        internal TRGUIMultiStr GUIMstrDrawOnPBSketch = new TRGUIMultiStr();
        internal TRGUIBool GUIBooDrawOnPBSketchHide = new TRGUIBool();
        // The steps of the help tour, the one shown (-1: none), its image and the flash timer.
        internal List<HELPOBJ> tabHelp = new List<HELPOBJ>();
        internal int posHelp = -1;
        /// <summary>
        /// The folder of the HELP.xml in use; each step's image name and the first step's
        /// LoadDefault are combined with it.
        /// </summary>
        string HelpDir = "";
        /// <summary>
        /// Reloaded on each step; it is null when the step names no image or the image file does
        /// not exist.
        /// </summary>
        Bitmap HelpImage;
        /// <summary>
        /// While a step flashes, each tick switches the alpha of the step's target controls between
        /// 255 and 80.
        /// </summary>
        internal Timer HelpTimer = new Timer();
        Font HelpFont = new Font("TRGUIDEFAULTFONTNAME", 16, FontStyle.Regular, GraphicsUnit.Pixel);
        Font HelpTitleFont = new Font("TRGUIDEFAULTFONTNAME", 24, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// Subscribes the PictureBox and form events, builds every fixed control, and then loads
        /// the module catalogue, so the catalogue buttons exist before the window is first painted.
        /// </summary>
        public Form1()
        {
            Text = "INE";
            ClientSize = new Size(Module1.WPB, Module1.HPB);
            // Lets the form's key handlers see keys before any child control does, which is how
            // the shortcuts and the TRGUI typing receive them.
            KeyPreview = true;
            // Without this, Windows sends no DragEnter or DragDrop to the form.
            AllowDrop = true;
            PB = new PictureBox();
            PB.Dock = DockStyle.Fill;
            PB.BackColor = Color.Black;
            PB.Paint += PB_Paint;
            PB.MouseMove += PB_MouseMove;
            PB.MouseDown += PB_MouseDown;
            PB.MouseUp += PB_MouseUp;
            // Hooked on the form because the wheel goes to the focused control. PB fills the
            // client area from (0,0), so e.X and e.Y are also picture coordinates.
            MouseWheel += PB_MouseWheel;
            PB.Resize += PB_Resize;
            Controls.Add(PB);
            KeyDown += Form1_KeyDown;
            KeyPress += Form1_KeyPress;
            KeyUp += Form1_KeyUp;
            DragEnter += Form1_DragEnter;
            DragDrop += Form1_DragDrop;
            Shown += Form1_Shown;

            // Reserves eight bytes for tabVisible, then stores in them the address of a separate
            // 4096-byte block; HideShowAllTRGUI receives tabVisible.
            tabVisible = (ByteSpan*)Marshal.AllocHGlobal(8);
            *(long*)tabVisible = (long)Marshal.AllocHGlobal(4096);

            GUIMstrModeShow.SetForceNoSortOrder(true);
            // The first array gives the keys that ModeShowChanged parses into modeshow; the second
            // gives the labels, so key "2" is shown as "Second data".
            GUIMstrModeShow.Init(new[] { "1", "2", "3", "4", "5", "6" }, new[] { "Data", "Second data", "Side by side", "Split", "Split swapped", "Blend" });
            GUIMstrModeShow.SetId("ModeShow");
            GUIMstrModeShow.SetName("View mode");
            GUIMstrModeShow.SetDesc("How the data and the second data share the window.");
            GUIMstrModeShow.SetcenterscreenX(true);
            GUIMstrModeShow.SetX(0);
            GUIMstrModeShow.SetY(25);
            GUIMstrModeShow.ACTIONVALCHANGED = ModeShowChanged;
            tabTRGUIINE.Add(GUIMstrModeShow);
            TRGUIMultiStr m = GUIMstrModeShow;
            Module1.ShowModeShowSelection(ref m);
            GUITxtCursor.SetStr("");
            GUITxtHistorique.SetStr("");
            GUITxtHistorique.SetX(10);
            GUITxtHistorique.SetY(-30);
            tabTRGUIINE.Add(GUITxtHistorique);

            // Hidden until FolderButtonClick opens a folder; it sits 100 pixels to the left of the
            // catalogue's X origin.
            InitRoundButton(GUIRbtBack, "Back", "Back", "Back to all the modules.", Module1.GUIHeaderModulesPosX0 - 100, 20, BackClick);
            GUIRbtBack.SetVisible(false);
            // Preview and Execute both call RunModule and differ only in its flag; their X
            // positions are set from GUIModulePosX0 so they move with the panel origin.
            InitRoundButton(GUIRbtPreview, "Preview", "Preview", "Runs the module and shows its result as the second data.", Module1.GUIModulePosX0 - 130, 10, x => RunModule(false));
            InitRoundButton(GUIRbtExecute, "Execute", "Execute", "Runs the module; its result becomes the data.", Module1.GUIModulePosX0 - 30, 10, x => RunModule(true));
            // Its label is a blank; SetSpecialDraw gives it the "Croix" drawing instead.
            InitRoundButton(GUIRbtClose, " ", "Close", "Closes the module.", Module1.GUIModulePosX0 + 80, 20, x => CloseModule());
            GUIRbtClose.SetSpecialDraw("Croix");
            GUIBooExpert.SetStr("Expert");
            GUIBooExpert.SetId("Expert");
            GUIBooExpert.SetName("Expert");
            GUIBooExpert.SetDesc("Shows the expert parameters too.");
            GUIBooExpert.SetX(Module1.GUIModulePosX0 - 130);
            GUIBooExpert.SetY(-50);
            GUIBooExpert.ACTIONVALCHANGED = ExpertChanged;
            // Collected in this list so that OpenModule and CloseModule can show or hide all four
            // together.
            tabTRGUIModulePanel.AddRange(new TRGUI[] { GUIRbtPreview, GUIRbtExecute, GUIRbtClose, GUIBooExpert });
            foreach (TRGUI t in tabTRGUIModulePanel) t.SetVisible(false);

            GUIMstrDrawTool.SetForceNoSortOrder(true);
            // DrawToolChanged compares against these exact strings, so renaming a tool here needs
            // the same change there.
            GUIMstrDrawTool.Init(new[] { "Off", "Sketch", "Line", "Circle", "Box", "Horizontal", "Vertical", "Point" });
            GUIMstrDrawTool.SetId("DrawTool");
            GUIMstrDrawTool.SetName("Drawing tool");
            GUIMstrDrawTool.SetDesc("Draws on the data: a sketch with the pen, or a shape.");
            GUIMstrDrawTool.SetText("Draw");
            GUIMstrDrawTool.SetX(120);
            GUIMstrDrawTool.SetY(-80);
            GUIMstrDrawTool.ACTIONVALCHANGED = DrawToolChanged;
            GUINudDrawOnPBSketchSize.SetText("Size");
            GUINudDrawOnPBSketchSize.SetId("SketchSize");
            GUINudDrawOnPBSketchSize.SetDesc("Width of the pen, in data pixels.");
            GUINudDrawOnPBSketchSize.SetX(480);
            GUINudDrawOnPBSketchSize.SetY(-80);
            GUINudDrawOnPBSketchSize.Init(5, 1, 100);
            GUIMstrDrawOnPBSketch.SetForceNoSortOrder(true);
            // The keys M, M' and B are the values; the last is shown with the label "Black".
            GUIMstrDrawOnPBSketch.Init(new[] { "M", "M'", "B" }, new[] { "M", "M'", "Black" });
            GUIMstrDrawOnPBSketch.SetId("SketchMark");
            GUIMstrDrawOnPBSketch.SetName("Mark");
            GUIMstrDrawOnPBSketch.SetDesc("Colour of the pen: M, M' or black.");
            GUIMstrDrawOnPBSketch.SetText("Mark");
            GUIMstrDrawOnPBSketch.SetX(700);
            GUIMstrDrawOnPBSketch.SetY(-80);
            GUIBooDrawOnPBSketchHide.SetStr("Hide");
            GUIBooDrawOnPBSketchHide.SetId("SketchHide");
            GUIBooDrawOnPBSketchHide.SetName("Hide");
            GUIBooDrawOnPBSketchHide.SetDesc("Hides the sketch.");
            GUIBooDrawOnPBSketchHide.SetX(820);
            GUIBooDrawOnPBSketchHide.SetY(-80);
            GUIRbtFDrawOnPBSketch.SetId("Pen");
            GUIRbtFDrawOnPBSketch.SetName("Pen");
            GUIRbtFDrawOnPBSketch.SetX(360);
            GUIRbtFDrawOnPBSketch.SetY(-100);
            GUIRbtFDrawOnPBSketch.SetACTIONROUNDBUTTONCLICK(x => GUIMstrDrawTool.SetStringValueInternal("Off"));
            // All three sketch settings send their changes to the same handler, which passes the
            // current values of all three to Module1 at once.
            GUINudDrawOnPBSketchSize.ACTIONVALCHANGED = SketchSettingsChanged;
            GUIMstrDrawOnPBSketch.ACTIONVALCHANGED = SketchSettingsChanged;
            GUIBooDrawOnPBSketchHide.ACTIONVALCHANGED = SketchSettingsChanged;
            // These come first in AllTRGUI, ahead of the catalogue and the module panel, for the
            // mouse, the keys and painting.
            tabTRGUIINE.AddRange(new TRGUI[] { GUIMstrDrawTool, GUIRbtFDrawOnPBSketch, GUINudDrawOnPBSketchSize, GUIMstrDrawOnPBSketch, GUIBooDrawOnPBSketchHide });
            // The window starts with every drawing tool stopped; DrawToolChanged makes the same
            // call before it starts a tool.
            Module1.DrawOnPBStop(DrawOnPB, GUIRbtFDrawOnPBSketch, GUINudDrawOnPBSketchSize, GUIMstrDrawOnPBSketch, GUIBooDrawOnPBSketchHide);
            // The help flash toggles every 300 ms.
            HelpTimer.Interval = 300;
            HelpTimer.Tick += HelpTimer_Tick;

            // CreateDirectory does nothing when the folder already exists, so this is harmless on
            // every start.
            Directory.CreateDirectory(Module1.GetDir() + "\\Temp");
            // The catalogue comes from the Modules folder under the program directory.
            InitCatalogue(Module1.GetDir() + "\\Modules");
        }

        /// <summary>
        /// Keeps the file given on the command line; it is opened once the window is shown.
        /// </summary>
        public void StartWithArg(string fn)
        {
            // Only stored here: Shown fires once, so this must be called before the window first
            // appears for the file to open.
            ArgFileName = fn;
        }

        void Form1_Shown(object sender, EventArgs e)
        {
            // When Shown fires the window has been laid out, so the fit to the window in SetData0
            // uses its real size.
            if (ArgFileName != "") OpenData(ArgFileName);
        }

        /// <summary>
        /// Every control on screen, in the order they receive the mouse.
        /// </summary>
        internal List<TRGUI> AllTRGUI()
        {
            // A new list on every call, so callers may filter it freely. The order (window
            // controls, catalogue, Back, module panel, module parameters) is also the order in
            // which PaintAll draws them, so later ones appear on top.
            List<TRGUI> l = new List<TRGUI>(tabTRGUIINE);
            l.AddRange(tabTRGUIHeaderModules);
            l.Add(GUIRbtBack);
            l.AddRange(tabTRGUIModulePanel);
            l.AddRange(tabTRGUIModule);
            return l;
        }

        static void InitRoundButton(TRGUIRoundButton b, string str, string name, string desc, int x, int y, ActionRoundButtonClick a)
        {
            // The name serves as both id and name, and the id is what help steps match in
            // HelpTargets.
            b.SetStr(str);
            b.SetId(name);
            b.SetName(name);
            b.SetDesc(desc);
            b.SetX(x);
            b.SetY(y);
            b.ACTIONROUNDBUTTONCLICK = a;
        }

        //*******************************
        //*******OPEN & SAVE************
        //*******************************

        /// <summary>
        /// A file that ChargerDataConnu refuses, or that GetBitmap cannot read, leaves the screen as it was.
        /// </summary>
        internal bool OpenData(string fn)
        {
            // The file is checked by ChargerDataConnu before it is read; when the check fails,
            // nothing on screen or in the history changes.
            if (!Module1.ChargerDataConnu(fn)) return false;
            Bitmap bmp = LoadBitmap(fn);
            if (bmp == null) return false;
            // A newly opened file is always fitted to the window, while history steps keep the
            // current zoom.
            SetData0(bmp, fn, true);
            // The history restarts at this file.
            tabHistorique.Clear();
            tabHistoriqueDesc.Clear();
            tabHistorique.Add(fn);
            tabHistoriqueDesc.Add("Opened " + Path.GetFileName(fn) + ".");
            posHistorique = 0;
            // Back at step 0, the step counter shows the "Opened ..." text just added.
            GUITxtHistorique.SetStr(tabHistoriqueDesc[0]);
            return true;
        }

        /// <summary>
        /// The bitmap becomes the data on screen (a colour picture, 210), fitted to the window if asked.
        /// </summary>
        internal bool SetData0(Bitmap bmp, string fn, bool fit)
        {
            Module1.BMPData0 = bmp;
            Module1.TypeData0 = 210;
            Module1.WIM0 = bmp.Width;
            Module1.HIM0 = bmp.Height;
            // These paths are stored through CString; StartModule turns them back into strings for
            // the module's header.
            Module1.MemFileNameData0 = Module1.CString(Path.GetFileName(fn));
            Module1.MemDirData0 = Module1.CString(Path.GetDirectoryName(Path.GetFullPath(fn)));
            Module1.MemFileNameFullData0 = Module1.CString(Path.GetFullPath(fn));
            // Mode 1 is the key of "Data" in the view selector, so new data is always shown alone
            // first.
            SetModeShow(1);
            if (fit) Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            // The overlay is sized to the data; a new one keeps the tool in use.
            if (DrawOnPB.BMPOver == null || DrawOnPB.BMPOver.Width != bmp.Width || DrawOnPB.BMPOver.Height != bmp.Height)
            {
                // Only a change of size rebuilds the overlay, so stepping through history at the
                // same size leaves the overlay as it is.
                DrawOnPB.InitDrawSketch(bmp.Width, bmp.Height);
                // Runs the tool selector's handler again, so the selected tool restarts on the new
                // overlay.
                DrawToolChanged(0);
            }
            // Data is now loaded, which can make the catalogue visible when it was hidden for lack
            // of data.
            LayoutHeaderModules();
            PB.Invalidate();
            return true;
        }

        void OpenDialog()
        {
            OpenFileDialog od = new OpenFileDialog();
            // No file filter is set; OpenData decides whether the chosen file can be opened.
            if (od.ShowDialog() == DialogResult.OK) OpenData(od.FileName);
        }

        void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Only a file drop gets the Copy effect; any other drag is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
        }

        void Form1_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only the first dropped file is opened.
            if (files != null && files.Length > 0) OpenData(files[0]);
        }

        void SaveDialog()
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.Filter = Module1.SaveFileDialogFilter();
            if (sd.ShowDialog() == DialogResult.OK) SaveData(sd.FileName);
        }

        /// <summary>
        /// PNG: a capture of the picture box; BMP and TIF: the data on screen in that format.
        /// </summary>
        internal bool SaveData(string fn)
        {
            // Lowercased, so ".PNG" and ".png" are treated the same.
            string ext = Path.GetExtension(fn).ToLower();
            if (ext == ".png")
            {
                // A PNG is a capture at the window's current size and includes the controls and
                // any help step, because it goes through the same PaintAll as the screen.
                Bitmap cap = new Bitmap(PB.Width, PB.Height);
                using (Graphics g = Graphics.FromImage(cap))
                {
                    g.Clear(PB.BackColor);
                    PaintAll(g);
                }
                cap.Save(fn, ImageFormat.Png);
                return true;
            }
            // In mode 2 ("Second data") the second data is saved, and in every other mode the
            // data.
            Bitmap data = Module1.modeshow == 2 ? Module1.BMPData1 : Module1.BMPData0;
            if (data == null) return false;
            if (ext == ".bmp") { data.Save(fn, ImageFormat.Bmp); return true; }
            if (ext == ".tif") { data.Save(fn, ImageFormat.Tiff); return true; }
            // Any other extension writes nothing and returns false.
            return false;
        }

        //*******************************
        //*******MODULES****************
        //*******************************

        internal void InitCatalogue(string dir)
        {
            // Reads the module headers found under dir, then builds the top-level buttons, with
            // one callback for modules and one for folders.
            Module1.InitHeaderModules(dir, ref tabHeaderModules);
            Module1.InitButtonModules(tabHeaderModules, ref tabTRGUIHeaderModules, ModuleButtonClick, FolderButtonClick);
            GUIRbtBack.SetVisible(false);
            LayoutHeaderModules();
        }

        /// <summary>
        /// Buttons of modules that can run on the data, stacked from the panel's scroll position, and
        /// none outside the panel's band or while a module is open.
        /// </summary>
        internal void LayoutHeaderModules()
        {
            // The catalogue shows only while no module is open, and either data is loaded
            // (TypeData0 is not -1) or NoNeedDataLoadHeaderModules returns true. The visibility,
            // position and visible-by-position updates then run in that order.
            Module1.TRGUIHEAMODisVisible = CurrentModule == null && (Module1.TypeData0 != -1 || Module1.NoNeedDataLoadHeaderModules(tabHeaderModules));
            Module1.UpdateVisibleHeaderModulesTRGUI(tabTRGUIHeaderModules, tabHeaderModules);
            Module1.UpdatePosHeaderModulesTRGUI(ref tabTRGUIHeaderModules);
            Module1.UpdateVisiblePosHeaderModulesTRGUI(tabTRGUIHeaderModules, tabHeaderModules);
        }

        /// <summary>
        /// The module whose button is under the mouse: the buttons call their action with 0.
        /// </summary>
        HEADERMODULEOBJ ClickedHeaderModule()
        {
            // Takes the first button that reports the mouse on it, then the first header whose Id
            // equals that button's id; it returns null when nothing matches.
            foreach (TRGUI t in tabTRGUIHeaderModules)
                if (t.GetIsMouseOn())
                    foreach (HEADERMODULEOBJ h in tabHeaderModules)
                        if (h.Id == t.GetId()) return h;
            return null;
        }

        void ModuleButtonClick(int option)
        {
            // A click with no matching header does nothing.
            HEADERMODULEOBJ h = ClickedHeaderModule();
            if (h != null) OpenModule(h);
        }

        void FolderButtonClick(int option)
        {
            HEADERMODULEOBJ h = ClickedHeaderModule();
            if (h == null) return;
            // Rebuilds the buttons for h.Folder and shows Back, which BackClick uses to return to
            // the top level.
            Module1.InitButtonModulesFolder(tabHeaderModules, ref tabTRGUIHeaderModules, h.Folder, ModuleButtonClick, FolderButtonClick);
            GUIRbtBack.SetVisible(true);
            LayoutHeaderModules();
        }

        void BackClick(int option)
        {
            // Rebuilds the top-level buttons, as InitCatalogue does, without reading the headers
            // again.
            Module1.InitButtonModules(tabHeaderModules, ref tabTRGUIHeaderModules, ModuleButtonClick, FolderButtonClick);
            GUIRbtBack.SetVisible(false);
            LayoutHeaderModules();
        }

        /// <summary>
        /// The module's parameters from its INI.xml, with the values of its last PAR.xml, as a panel.
        /// </summary>
        internal void OpenModule(HEADERMODULEOBJ h)
        {
            // Set first, because LayoutHeaderModules hides the catalogue only once CurrentModule
            // is not null.
            CurrentModule = h;
            Module1.InitFromINIXML(h.INI, ref tabParam);
            Module1.UpdateParamSpecial(tabHeaderModules, ref tabParam);
            // The PAR.xml values overwrite the INI.xml defaults unless the module asks to always
            // start from its defaults.
            if (!h.AlwaysDefaultParamOnStart) Module1.UpdateFromPARXML(ref tabParam, h.PAR);
            // These module flags are copied into Module1's statics, where the shared view and
            // layout code reads them.
            Module1.Graphicmodeshow45likeimage = h.Graphicmodeshow45likeimage;
            Module1.MemHeaderModulesStopMouseScale = h.StopMouseScale;
            Module1.MemHeaderModulesForceDecimalDotPAR = h.ForceDecimalDotPAR;
            Module1.MemHeaderModulesPathChar = Module1.CString(h.Path);
            // The parameter controls are placed from the panel origin, and each one reports its
            // changes through ParamChanged.
            Module1.InitModuleTRGUI(ref tabTRGUIModule, tabParam, PB, ParamChanged, Module1.GUIModulePosX0, Module1.GUIModulePosY, false, false);
            Module1.TRGUIMODisVisible = true;
            foreach (TRGUI t in tabTRGUIModulePanel) t.SetVisible(true);
            // Read before Back is hidden on the next line; otherwise CloseModule would always find
            // it hidden.
            BackOnClose = GUIRbtBack.GetVisible();
            GUIRbtBack.SetVisible(false);
            LayoutHeaderModules();
            LayoutModule();
            PB.Invalidate();
        }

        internal void LayoutModule()
        {
            // Visibility is set before positions, so the layout works on the parameters now
            // showing (for example, after the expert switch changes).
            Module1.UpdateVisibleModuleTRGUI(tabTRGUIModule, tabParam);
            Module1.UpdatePosModuleTRGUI(ref tabTRGUIModule);
            Module1.UpdateVisiblePosModuleTRGUI(tabTRGUIModule);
        }

        /// <summary>
        /// A control changed: its value goes to the parameters, the panel is laid out again and, when
        /// the module asks for it, a preview runs (not while a value auto-repeats).
        /// </summary>
        void ParamChanged(int option)
        {
            // Control values go to tabParam before the layout, because the layout reads the
            // parameters.
            Module1.UpdateFromGUI(tabParam, tabTRGUIModule);
            LayoutModule();
            // Only option 0 triggers a preview, and only when a module is open and asks for it.
            if (CurrentModule != null && CurrentModule.AutoLaunchPreview && option == 0) RunModule(false);
            PB.Invalidate();
        }

        void ExpertChanged(int option)
        {
            // The panel is laid out again at once, so the expert parameters show or hide.
            Module1.ModeExpert = GUIBooExpert.GetValue();
            LayoutModule();
            PB.Invalidate();
        }

        internal void CloseModule()
        {
            // Kept in a local because CurrentModule is cleared before the module's Fit and One
            // flags are read.
            HEADERMODULEOBJ h = CurrentModule;
            if (h == null) return;
            CurrentModule = null;
            Module1.TRGUIMODisVisible = false;
            // Emptying this list takes the parameter controls out of AllTRGUI, so they are no
            // longer drawn or given the mouse.
            tabTRGUIModule.Clear();
            foreach (TRGUI t in tabTRGUIModulePanel) t.SetVisible(false);
            GUIRbtBack.SetVisible(BackOnClose);
            // The preview leaves with its module.
            Module1.BMPData1 = null;
            Module1.TypeData1 = -1;
            SetModeShow(1);
            // When both flags are set, the scale-to-one call comes last and is the one that takes
            // effect.
            if (h.FitonBack) Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            if (h.OneonBack) Module1.ScaleToOneINE(Module1.WPB, Module1.HPB);
            LayoutHeaderModules();
            PB.Invalidate();
        }

        void SetModeShow(int mode)
        {
            Module1.modeshow = mode;
            // The selector's action is switched off while its value is set, so ModeShowChanged is
            // not called; modeshow has already been set directly.
            GUIMstrModeShow.SetDoACTIONVALCHANGED(false);
            GUIMstrModeShow.SetStringValueInternal(mode.ToString());
            GUIMstrModeShow.SetDoACTIONVALCHANGED(true);
            TRGUIMultiStr m = GUIMstrModeShow;
            Module1.ShowModeShowSelection(ref m);
        }

        /// <summary>
        /// Fills the header, writes the PAR.xml, starts the module program on it and waits for it.
        /// True when the module wrote its result (OUT to execute, OUTPREV to preview).
        /// </summary>
        internal bool StartModule(bool execute)
        {
            // With no module open, nothing is written and false is returned.
            HEADERMODULEOBJ h = CurrentModule;
            if (h == null) return false;
            // Takes the latest control values, which matters when a control changed without
            // calling ParamChanged.
            Module1.UpdateFromGUI(tabParam, tabTRGUIModule);
            string tmp = Module1.GetTempDir();
            // IN stays empty when there is no data; otherwise the data is written as IN.png, and
            // File.Create overwrites the previous one.
            h.IN = "";
            if (Module1.BMPData0 != null)
            {
                h.IN = tmp + "IN.png";
                using (FileStream fs = File.Create(h.IN)) Module1.BMPData0.Save(fs, ImageFormat.Png);
            }
            h.OUT = tmp + "OUT.png";
            h.PREV = tmp + "OUTPREV.png";
            // Output from an earlier run is removed first, so an output file found after the wait
            // can only come from this run; File.Delete does not fail on a missing file.
            File.Delete(h.OUT);
            File.Delete(h.PREV);
            // Hours, minutes, seconds and milliseconds with no separators: 14:05:09.123 gives
            // "140509123".
            h.Time = DateTime.Now.ToString("HHmmssfff");
            h.FileName = new string(Module1.MemFileNameData0);
            h.FileDir = new string(Module1.MemDirData0);
            h.FileNameFull = new string(Module1.MemFileNameFullData0);
            h.decalX = (int)Module1.decalX;
            h.decalY = (int)Module1.decalY;
            h.scale = Module1.scale;
            h.WPB = Module1.WPB;
            h.HPB = Module1.HPB;
            h.procExecute = execute;
            // The sketch goes to the module as a PNG mask.
            h.MASKPNG = "";
            if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 0 && DrawOnPB.BMPOver != null)
            {
                h.MASKPNG = tmp + "MASK.png";
                using (FileStream fs = File.Create(h.MASKPNG)) DrawOnPB.BMPOver.Save(fs, ImageFormat.Png);
            }
            // When the PAR.xml cannot be written, the module program is not started.
            if (!Module1.SaveToPARXML(tabParam, h, h.PAR)) return false;
            Process p = new Process();
            p.StartInfo.FileName = h.Exe;
            // The path is quoted, so a path containing spaces reaches the module as a single
            // argument.
            p.StartInfo.Arguments = "\"" + h.PAR + "\"";
            // CreateNoWindow has an effect only when UseShellExecute is false.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = h.CreateNoWindow;
            p.Start();
            // Blocks the UI thread, so the window neither repaints nor responds until the module
            // program exits.
            p.WaitForExit();
            // The exit code is not read; only the presence of the expected output file counts as
            // success.
            return File.Exists(execute ? h.OUT : h.PREV);
        }

        /// <summary>
        /// Preview: the result becomes the second data. Execute: it is stored as a step of the history
        /// and becomes the data.
        /// </summary>
        internal void RunModule(bool execute)
        {
            if (!StartModule(execute)) return;
            HEADERMODULEOBJ h = CurrentModule;
            if (execute)
            {
                // Moves from the current position to the new last entry: if posHistorique is 2 and
                // the list now has 4 entries, the delta is 1 and the data becomes entry 3.
                if (Module1.CreateNewItemHistorique(ref tabHistorique, ref tabHistoriqueDesc, posHistorique, h, h.OUT))
                    HistoryStep(tabHistorique.Count - 1 - posHistorique);
                // The module closes after an Execute only when its ExitIfExecute flag is set; a
                // preview never closes it.
                if (h.ExitIfExecute) CloseModule();
                return;
            }
            // A preview that cannot be loaded leaves the second data as it was.
            Bitmap b = LoadBitmap(h.PREV);
            if (b == null) return;
            Module1.BMPData1 = b;
            Module1.TypeData1 = Module1.GetIntFromStr(h.TypePREV);
            Module1.WIM1 = b.Width;
            Module1.HIM1 = b.Height;
            // The module chooses the view mode used to show its preview.
            SetModeShow(h.ModeShow);
            // Either flag applies; when both a fit and a scale-to-one are requested, the later one
            // takes effect.
            if (h.FitonPreview || h.AlwaysFitonPreview) Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            if (h.OneonPreview || h.AlwaysOneonPreview) Module1.ScaleToOneINE(Module1.WPB, Module1.HPB);
            PB.Invalidate();
        }

        /// <summary>
        /// Ctrl+Z (-1) and Ctrl+Y (+1): the stored step becomes the data.
        /// </summary>
        internal void HistoryStep(int delta)
        {
            // A delta of 0 or a target outside the list does nothing: at step 0, Ctrl+Z gives -1
            // and is ignored.
            int pos = posHistorique + delta;
            if (delta == 0 || pos < 0 || pos >= tabHistorique.Count) return;
            // posHistorique moves only once the file has loaded, so a missing step file leaves the
            // position unchanged.
            Bitmap b = LoadBitmap(tabHistorique[pos]);
            if (b == null) return;
            posHistorique = pos;
            GUITxtHistorique.SetStr(tabHistoriqueDesc[pos]);
            // fit is false, so the zoom and position are kept while stepping.
            SetData0(b, tabHistorique[pos], false);
        }

        //*******************************
        //*******DRAW ON THE DATA*******
        //*******************************

        /// <summary>
        /// The tool selector: Off stops the pen, Sketch starts it with its controls, a shape tool
        /// starts that shape.
        /// </summary>
        void DrawToolChanged(int option)
        {
            string tool = GUIMstrDrawTool.GetValue();
            // Each change first stops every tool, so only the newly chosen tool ends up running.
            Module1.DrawOnPBStop(DrawOnPB, GUIRbtFDrawOnPBSketch, GUINudDrawOnPBSketchSize, GUIMstrDrawOnPBSketch, GUIBooDrawOnPBSketchHide);
            // Only Sketch shows the size, mark and hide controls; the shape tools start with
            // DrawOnPB alone.
            if (tool == "Sketch")
            {
                Module1.DrawOnPBInitandStartDrawSketch(DrawOnPB, GUIRbtFDrawOnPBSketch, GUINudDrawOnPBSketchSize, GUIMstrDrawOnPBSketch, GUIBooDrawOnPBSketchHide);
                GUINudDrawOnPBSketchSize.SetVisible(true);
                GUIMstrDrawOnPBSketch.SetVisible(true);
                GUIBooDrawOnPBSketchHide.SetVisible(true);
            }
            if (tool == "Line") Module1.DrawOnPBInitandStartDrawLine(DrawOnPB);
            if (tool == "Circle") Module1.DrawOnPBInitandStartDrawCircle(DrawOnPB);
            if (tool == "Box") Module1.DrawOnPBInitandStartDrawBox(DrawOnPB);
            if (tool == "Horizontal") Module1.DrawOnPBInitandStartDrawLineHor(DrawOnPB);
            if (tool == "Vertical") Module1.DrawOnPBInitandStartDrawLineVer(DrawOnPB);
            if (tool == "Point") Module1.DrawOnPBInitandStartDrawPoint(DrawOnPB);
            PB.Invalidate();
        }

        void SketchSettingsChanged(int option)
        {
            // The pen is set up again from the current values of all three sketch controls.
            Module1.InitGUIRbtFDrawOnPBSketch(DrawOnPB, GUIRbtFDrawOnPBSketch, GUINudDrawOnPBSketchSize, GUIMstrDrawOnPBSketch, GUIBooDrawOnPBSketchHide);
            PB.Invalidate();
        }

        //*******************************
        //*******HELP*******************
        //*******************************

        /// <summary>
        /// F1: the tour of the open module's HELP.xml when it has one, else the program's; its
        /// LoadDefault, when set, is opened first.
        /// </summary>
        internal bool OpenHelp(string fn)
        {
            // Fails when InitHelp fails or the file has no steps; in that case posHelp and the
            // screen stay as they were.
            if (!Module1.InitHelp(fn, tabHelp, tabParam, tabHeaderModules, AllTRGUI()) || tabHelp.Count == 0) return false;
            HelpDir = Path.GetDirectoryName(fn);
            // LoadDefault is relative to the help folder, and opening it replaces the data and
            // restarts the history.
            if (tabHelp[0].LoadDefault != "") OpenData(Path.Combine(HelpDir, tabHelp[0].LoadDefault));
            ShowHelpStep(0);
            return true;
        }

        void OpenHelp()
        {
            // Path and Id are joined directly with "HELP.xml", so CurrentModule.Path must already
            // end with a separator.
            string fn = Module1.GetDir() + "\\HELP.xml";
            if (CurrentModule != null && File.Exists(CurrentModule.Path + CurrentModule.Id + "HELP.xml"))
                fn = CurrentModule.Path + CurrentModule.Id + "HELP.xml";
            OpenHelp(fn);
        }

        /// <summary>
        /// Shows step pos; past the last one the tour closes. The flashing control gets its alpha back.
        /// </summary>
        internal void ShowHelpStep(int pos)
        {
            // The old targets get full alpha back before posHelp changes, because HelpTargets
            // finds them through posHelp; otherwise a control could stay dimmed at 80.
            HelpTimer.Enabled = false;
            foreach (TRGUI t in HelpTargets()) t.SetAlpha(255);
            // Any pos at or past the end closes the tour; Escape passes tabHelp.Count for this.
            posHelp = pos < tabHelp.Count ? pos : -1;
            Module1.HelpImageOK = false;
            if (posHelp >= 0)
            {
                HELPOBJ h = tabHelp[posHelp];
                Module1.InitHelpGuiDesc(h, tabParam, tabHeaderModules, AllTRGUI());
                // A step with no image, or whose image file is missing, shows no image.
                HelpImage = h.Image != "" && File.Exists(Path.Combine(HelpDir, h.Image)) ? LoadBitmap(Path.Combine(HelpDir, h.Image)) : null;
                Module1.HelpImageOK = HelpImage != null;
                // Flashing runs only for steps whose FlashGUIId is set.
                HelpTimer.Enabled = h.FlashGUIId;
            }
            PB.Invalidate();
        }

        /// <summary>
        /// The controls the step points at.
        /// </summary>
        internal List<TRGUI> HelpTargets()
        {
            // Every control whose id matches is included, so one step can flash several controls;
            // with no step open the list is empty.
            List<TRGUI> l = new List<TRGUI>();
            if (posHelp >= 0)
                foreach (TRGUI t in AllTRGUI())
                    if (t.GetId() == tabHelp[posHelp].GUIId) l.Add(t);
            return l;
        }

        internal void HelpTimer_Tick(object sender, EventArgs e)
        {
            // Switches 255 to 80, and any other value to 255.
            foreach (TRGUI t in HelpTargets()) t.SetAlpha(t.GetAlpha() == 255 ? 80 : 255);
            PB.Invalidate();
        }

        void PaintHelpStep(Graphics g)
        {
            // Nothing is drawn when PaintHelp returns false. Otherwise the text is stacked at x
            // 100: title at 140, name at 175, description at 198, and lines at 230, 255, 280, 305
            // and 330.
            if (!Module1.PaintHelp(posHelp >= 0, HelpImage, ref g)) return;
            HELPOBJ h = tabHelp[posHelp];
            Module1.DrawTextWithShadow(g, h.Title, HelpTitleFont, 100, 140);
            Module1.DrawTextWithShadow(g, h.GUIName, HelpFont, 100, 175);
            Module1.DrawTextWithShadow(g, h.GUIDesc, HelpFont, 100, 198);
            string[] lines = { h.Line1, h.Line2, h.Line3, h.Line4, h.Line5 };
            for (int i = 0; i < lines.Length; i++)
                Module1.DrawTextWithShadow(g, lines[i], HelpFont, 100, 230 + 25 * i);
        }

        //*******************************
        //*******VIEW*******************
        //*******************************

        void ModeShowChanged(int option)
        {
            // The key of the chosen entry ("1" to "6") is parsed to give the mode number.
            Module1.modeshow = Module1.GetIntFromStr(GUIMstrModeShow.GetValue());
            PB.Invalidate();
        }

        internal void PB_Paint(object sender, PaintEventArgs e)
        {
            PaintAll(e.Graphics);
        }

        void PaintAll(Graphics g)
        {
            // With neither bitmap loaded, only the divider line, the overlay, the controls and any
            // help are drawn.
            if (Module1.BMPData0 != null || Module1.BMPData1 != null)
            {
                // InterpolationToShowINE is used while the picture is dragged, and the cubic
                // version once it is still.
                if (Module1.ImageMove) Module1.InterpolationToShowINE();
                else Module1.InterpolationCubicToShowINE();
                Module1.PaintINE(Module1.BMPShow, Module1.WPB, Module1.HPB, ref g);
            }
            Module1.SeparationLine(g, Module1.WPB, Module1.HPB);
            Module1.PaintDrawOnPB(DrawOnPB, Module1.WPB, Module1.HPB, ref g);
            // Controls are drawn after the data and the overlay, in AllTRGUI order.
            foreach (TRGUI t in AllTRGUI())
                if (t.GetVisible()) t.Draw(g);
            int x, y;
            // Converts the mouse position into data pixel coordinates, written into x and y
            // through their addresses.
            Module1.GetXYPosition2D3D(Module1.MouseX, Module1.MouseY, &x, &y);
            // Picks whether the readout checks the data or the second data, using
            // MouseIsOnGraphic(1).
            bool on1 = Module1.MouseIsOnGraphic(1);
            // The bounds exclude the width and height: with WIM0 at 640, x 639 is shown and x 640
            // is not.
            if (!MouseOnTRGUI && (on1 ? Module1.BMPData0 : Module1.BMPData1) != null
                && x >= 0 && y >= 0 && x < (on1 ? Module1.WIM0 : Module1.WIM1) && y < (on1 ? Module1.HIM0 : Module1.HIM1))
            {
                GUITxtCursor.SetStr(x + " " + y);
                Module1.PaintCursor(GUITxtCursor, ref g);
            }
            // Drawn last, so the help step appears on top of everything else.
            PaintHelpStep(g);
        }

        internal void PB_Resize(object sender, EventArgs e)
        {
            // Every size-dependent computation reads these two fields, so they must follow the
            // PictureBox.
            Module1.WPB = PB.Width;
            Module1.HPB = PB.Height;
            PB.Invalidate();
        }

        internal void PB_MouseWheel(object sender, MouseEventArgs e)
        {
            // The mouse position is stored even over a control, so ComputeImageScale zooms around
            // the right point.
            Module1.MouseX = e.X;
            Module1.MouseY = e.Y;
            if (MouseOnTRGUI) return;
            // A notch zooms in (wheel forward) or out by a tenth, around the point under the cursor.
            Module1.vscale = Module1.vscaleh = e.Delta > 0 ? -0.1 : 0.1;
            // ImageScale is true only for the duration of this computation.
            Module1.ImageScale = true;
            Module1.ComputeImageScale(Module1.WPB, Module1.HPB);
            Module1.ImageScale = false;
            PB.Invalidate();
        }

        internal void PB_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseOnTRGUI is cleared and rebuilt on each move; every control still gets the move,
            // even after one has reported the mouse on it.
            Module1.MouseX = e.X;
            Module1.MouseY = e.Y;
            MouseOnTRGUI = false;
            foreach (TRGUI t in AllTRGUI())
            {
                t.DoMouseMove(e.X, e.Y);
                if (t.GetIsMouseOn()) MouseOnTRGUI = true;
            }
            // Only one action runs per move, in this order of priority: dragging the divider,
            // scrolling the module panel, scrolling the catalogue, sketching, then the picture
            // move.
            if (Module1.updatepos12) Module1.MaJpos12(Module1.WPB, e.X);
            else if (Module1.GUIModuleMove) { Module1.MaJPosGUIModule(ref tabTRGUIModule); LayoutModule(); }
            else if (Module1.GUIHeaderModulesMove) { Module1.MaJPosGUIHeaderModules(ref tabTRGUIHeaderModules); LayoutHeaderModules(); }
            else if (DrawOnPB.DoSketch) Module1.DrawOnPBMouseMove(DrawOnPB, e.X, e.Y);
            else Module1.ComputeImageMove(true);
            PB.Invalidate();
        }

        internal void PB_MouseDown(object sender, MouseEventArgs e)
        {
            // The old and new positions start equal, so a drag measures its distance from this
            // press.
            Module1.MouseX = Module1.MouseXold = e.X;
            Module1.MouseY = Module1.MouseYold = e.Y;
            // Every control gets the press, with a flag for the right button, whether or not the
            // mouse is on it.
            foreach (TRGUI t in AllTRGUI()) t.DoMouseDown(e.Button == MouseButtons.Right);
            // MouseOnTRGUI comes from the last move, so a press over a control never reaches the
            // picture.
            if (MouseOnTRGUI || e.Button != MouseButtons.Left) return;
            // A vertical drag in a panel scrolls it.
            Module1.AllowMoveModuleTRGUI(Module1.WPB, e.X);
            Module1.AllowMoveHeaderModulesTRGUI(Module1.WPB, e.X);
            if (Module1.GUIModuleMove || Module1.GUIHeaderModulesMove) return;
            // While a tool is on, a press on the data draws.
            if (DrawOnPB.EnableDraw)
            {
                // In mode 3 ("Side by side") the press position is corrected first, through
                // InitCorrectMouseX.
                if (Module1.modeshow == 3) Module1.InitCorrectMouseX(DrawOnPB, e.X);
                Module1.DrawOnPBMouseDown(DrawOnPB, e.X, e.Y, true);
                return;
            }
            // In the split modes a press on the divider moves it; elsewhere the picture follows the mouse.
            int p = (int)(Module1.WPB * Module1.pos12);
            if ((Module1.modeshow == 4 || Module1.modeshow == 5) && Math.Abs(e.X - p) <= 10)
                Module1.updatepos12 = true;
            else
                Module1.ImageMove = true;
        }

        internal void PB_MouseUp(object sender, MouseEventArgs e)
        {
            Module1.MouseX = e.X;
            Module1.MouseY = e.Y;
            // Every drag flag is cleared on release, whichever one was set.
            Module1.ImageMove = false;
            Module1.updatepos12 = false;
            Module1.GUIModuleMove = false;
            Module1.GUIHeaderModulesMove = false;
            Module1.DrawOnPBMouseUp(DrawOnPB, e.X, e.Y);
            // A click on the control a help step points at goes on to the next step, once the click is done.
            bool helpNext = posHelp >= 0 && tabHelp[posHelp].GoNextIfClick && HelpTargets().Exists(t => t.GetIsMouseOn());
            // The help check above runs before the controls handle the release, since DoMouseUp
            // may change what they report.
            foreach (TRGUI t in AllTRGUI()) t.DoMouseUp();
            if (helpNext) ShowHelpStep(posHelp + 1);
            PB.Invalidate();
        }

        internal void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 and the help keys come first; Return and Escape act only while a tour is open.
            // The Ctrl shortcuts work anywhere, and the single-key shortcuts F, 1 and H only when
            // neither the mouse over a control nor a typing field stops them.
            if (e.KeyCode == Keys.F1) OpenHelp();
            else if (posHelp >= 0 && e.KeyCode == Keys.Return) ShowHelpStep(posHelp + 1);
            else if (posHelp >= 0 && e.KeyCode == Keys.Escape) ShowHelpStep(tabHelp.Count);
            else if (e.Control && e.KeyCode == Keys.O) OpenDialog();
            else if (e.Control && e.KeyCode == Keys.S) SaveDialog();
            else if (e.Control && e.KeyCode == Keys.Z) HistoryStep(-1);
            else if (e.Control && e.KeyCode == Keys.Y) HistoryStep(1);
            // Over a control, or while a field takes typing, the one-key shortcuts are off.
            else if (MouseOnTRGUI || AllTRGUI().Exists(t => t is TRGUIStringSelection s && s.GetClavierIsOn() || t is TRGUINumericalSelection n && n.GetClavierIsOn())) return;
            else if (e.KeyCode == Keys.F) Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            else if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1) Module1.ScaleToOneINE(Module1.WPB, Module1.HPB);
            else if (e.KeyCode == Keys.H)
            {
                // v is passed by address so HideShowAllTRGUI can change it, and the result is
                // stored back in TRGUIisVisible.
                bool v = Module1.TRGUIisVisible;
                Module1.HideShowAllTRGUI(AllTRGUI(), tabVisible, &v);
                Module1.TRGUIisVisible = v;
            }
            // The window repaints after every key press except those the typing guard returns on.
            PB.Invalidate();
        }

        internal void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each character goes to every control, without the MouseOnTRGUI check, and the window
            // repaints after each one.
            foreach (TRGUI t in AllTRGUI()) t.DoKeyPress(e);
            PB.Invalidate();
        }

        internal void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            // Every control gets the key release, and the window repaints after each one.
            foreach (TRGUI t in AllTRGUI()) t.DoKeyUp(e);
            PB.Invalidate();
        }
    }
}
