using System;
using System.Collections.Generic;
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
        internal PictureBox PB;
        string ArgFileName = "";
        // The window's own controls.
        internal List<TRGUI> tabTRGUIINE = new List<TRGUI>();
        internal TRGUIMultiStr GUIMstrModeShow = new TRGUIMultiStr();
        TRGUIText GUITxtCursor = new TRGUIText();
        bool MouseOnTRGUI;
        // HideShowAllTRGUI keeps each control's visibility here while they are hidden.
        ByteSpan* tabVisible;

        public Form1()
        {
            Text = "INE";
            ClientSize = new Size(Module1.WPB, Module1.HPB);
            KeyPreview = true;
            AllowDrop = true;
            PB = new PictureBox();
            PB.Dock = DockStyle.Fill;
            PB.BackColor = Color.Black;
            PB.Paint += PB_Paint;
            PB.MouseMove += PB_MouseMove;
            PB.MouseDown += PB_MouseDown;
            PB.MouseUp += PB_MouseUp;
            MouseWheel += PB_MouseWheel;
            PB.Resize += PB_Resize;
            Controls.Add(PB);
            KeyDown += Form1_KeyDown;
            KeyPress += Form1_KeyPress;
            KeyUp += Form1_KeyUp;
            DragEnter += Form1_DragEnter;
            DragDrop += Form1_DragDrop;
            Shown += Form1_Shown;

            tabVisible = (ByteSpan*)Marshal.AllocHGlobal(8);
            *(long*)tabVisible = (long)Marshal.AllocHGlobal(4096);

            GUIMstrModeShow.SetForceNoSortOrder(true);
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
            Directory.CreateDirectory(Module1.GetDir() + "\\Temp");
        }

        /// <summary>
        /// Keeps the file given on the command line; it is opened once the window is shown.
        /// </summary>
        public void StartWithArg(string fn)
        {
            ArgFileName = fn;
        }

        void Form1_Shown(object sender, EventArgs e)
        {
            if (ArgFileName != "") OpenData(ArgFileName);
        }

        /// <summary>
        /// Every control on screen, in the order they receive the mouse.
        /// </summary>
        internal List<TRGUI> AllTRGUI()
        {
            List<TRGUI> l = new List<TRGUI>(tabTRGUIINE);
            return l;
        }

        //*******************************
        //*******OPEN & SAVE************
        //*******************************

        /// <summary>
        /// A file that ChargerDataConnu refuses, or that GetBitmap cannot read, leaves the screen as it was.
        /// </summary>
        internal bool OpenData(string fn)
        {
            if (!Module1.ChargerDataConnu(fn)) return false;
            Bitmap bmp = Module1.GetBitmap(fn);
            if (bmp == null) return false;
            return SetData0(bmp, fn);
        }

        /// <summary>
        /// The bitmap becomes the data on screen (a colour picture, 210), fitted to the window.
        /// </summary>
        internal bool SetData0(Bitmap bmp, string fn)
        {
            Module1.BMPData0 = bmp;
            Module1.TypeData0 = 210;
            Module1.WIM0 = bmp.Width;
            Module1.HIM0 = bmp.Height;
            Module1.MemFileNameData0 = Module1.CString(Path.GetFileName(fn));
            Module1.MemDirData0 = Module1.CString(Path.GetDirectoryName(Path.GetFullPath(fn)));
            Module1.MemFileNameFullData0 = Module1.CString(Path.GetFullPath(fn));
            Module1.modeshow = 1;
            GUIMstrModeShow.SetDoACTIONVALCHANGED(false);
            GUIMstrModeShow.SetStringValueInternal("1");
            GUIMstrModeShow.SetDoACTIONVALCHANGED(true);
            Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            PB.Invalidate();
            return true;
        }

        void OpenDialog()
        {
            OpenFileDialog od = new OpenFileDialog();
            if (od.ShowDialog() == DialogResult.OK) OpenData(od.FileName);
        }

        void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
        }

        void Form1_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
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
            string ext = Path.GetExtension(fn).ToLower();
            if (ext == ".png")
            {
                Bitmap cap = new Bitmap(PB.Width, PB.Height);
                using (Graphics g = Graphics.FromImage(cap))
                {
                    g.Clear(PB.BackColor);
                    PaintAll(g);
                }
                cap.Save(fn, ImageFormat.Png);
                return true;
            }
            Bitmap data = Module1.modeshow == 2 ? Module1.BMPData1 : Module1.BMPData0;
            if (data == null) return false;
            if (ext == ".bmp") { data.Save(fn, ImageFormat.Bmp); return true; }
            if (ext == ".tif") { data.Save(fn, ImageFormat.Tiff); return true; }
            return false;
        }

        //*******************************
        //*******VIEW*******************
        //*******************************

        void ModeShowChanged(int option)
        {
            Module1.modeshow = Module1.GetIntFromStr(GUIMstrModeShow.GetValue());
            PB.Invalidate();
        }

        internal void PB_Paint(object sender, PaintEventArgs e)
        {
            PaintAll(e.Graphics);
        }

        void PaintAll(Graphics g)
        {
            if (Module1.BMPData0 != null || Module1.BMPData1 != null)
            {
                if (Module1.ImageMove) Module1.InterpolationToShowINE();
                else Module1.InterpolationCubicToShowINE();
                Module1.PaintINE(Module1.BMPShow, Module1.WPB, Module1.HPB, ref g);
            }
            Module1.SeparationLine(g, Module1.WPB, Module1.HPB);
            foreach (TRGUI t in AllTRGUI())
                if (t.GetVisible()) t.Draw(g);
            int x, y;
            Module1.GetXYPosition2D3D(Module1.MouseX, Module1.MouseY, &x, &y);
            bool on1 = Module1.MouseIsOnGraphic(1);
            if (!MouseOnTRGUI && (on1 ? Module1.BMPData0 : Module1.BMPData1) != null
                && x >= 0 && y >= 0 && x < (on1 ? Module1.WIM0 : Module1.WIM1) && y < (on1 ? Module1.HIM0 : Module1.HIM1))
            {
                GUITxtCursor.SetStr(x + " " + y);
                Module1.PaintCursor(GUITxtCursor, ref g);
            }
        }

        internal void PB_Resize(object sender, EventArgs e)
        {
            Module1.WPB = PB.Width;
            Module1.HPB = PB.Height;
            PB.Invalidate();
        }

        internal void PB_MouseWheel(object sender, MouseEventArgs e)
        {
            Module1.MouseX = e.X;
            Module1.MouseY = e.Y;
            if (MouseOnTRGUI) return;
            // A notch zooms in (wheel forward) or out by a tenth, around the point under the cursor.
            Module1.vscale = Module1.vscaleh = e.Delta > 0 ? -0.1 : 0.1;
            Module1.ImageScale = true;
            Module1.ComputeImageScale(Module1.WPB, Module1.HPB);
            Module1.ImageScale = false;
            PB.Invalidate();
        }

        internal void PB_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.MouseX = e.X;
            Module1.MouseY = e.Y;
            MouseOnTRGUI = false;
            foreach (TRGUI t in AllTRGUI())
            {
                t.DoMouseMove(e.X, e.Y);
                if (t.GetIsMouseOn()) MouseOnTRGUI = true;
            }
            if (Module1.updatepos12) Module1.MaJpos12(Module1.WPB, e.X);
            else Module1.ComputeImageMove(true);
            PB.Invalidate();
        }

        internal void PB_MouseDown(object sender, MouseEventArgs e)
        {
            Module1.MouseX = Module1.MouseXold = e.X;
            Module1.MouseY = Module1.MouseYold = e.Y;
            foreach (TRGUI t in AllTRGUI()) t.DoMouseDown(e.Button == MouseButtons.Right);
            if (MouseOnTRGUI || e.Button != MouseButtons.Left) return;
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
            Module1.ImageMove = false;
            Module1.updatepos12 = false;
            foreach (TRGUI t in AllTRGUI()) t.DoMouseUp();
            PB.Invalidate();
        }

        internal void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.O) OpenDialog();
            else if (e.Control && e.KeyCode == Keys.S) SaveDialog();
            else if (MouseOnTRGUI) return;
            else if (e.KeyCode == Keys.F) Module1.ScaleToFitINE(Module1.WPB, Module1.HPB);
            else if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1) Module1.ScaleToOneINE(Module1.WPB, Module1.HPB);
            else if (e.KeyCode == Keys.H)
            {
                bool v = Module1.TRGUIisVisible;
                Module1.HideShowAllTRGUI(AllTRGUI(), tabVisible, &v);
                Module1.TRGUIisVisible = v;
            }
            PB.Invalidate();
        }

        void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            foreach (TRGUI t in AllTRGUI()) t.DoKeyPress(e);
            PB.Invalidate();
        }

        void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            foreach (TRGUI t in AllTRGUI()) t.DoKeyUp(e);
            PB.Invalidate();
        }
    }
}
