/*
 * Checks the viewer window and the static Module1 state it drives: opening files, zooming,
 * panning, the split divider, painting, saving, and which save formats are offered. Every test
 * reads and writes the same static fields, so each one sets the values it depends on first, and
 * several put modeshow, pos12 and the second data slot back afterwards so later tests start from
 * the same point. The window tests feed synthetic mouse, key and paint events straight to the
 * form's handlers, with no visible window.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Open, view and save through the window's own handlers, on a data bitmap the test makes.
public class ViewTests
{
    /// <summary>
    /// Fixes the picture box at 1000 by 600 and empties the second data slot before loading a w by
    /// h checker as the first data. The fit and capture numbers the tests expect depend on that box
    /// size.
    /// </summary>
    internal static INE.Form1 WindowWithData(int w = 80, int h = 60)
    {
        INE.Form1 f = new INE.Form1();
        Module1.WPB = 1000; Module1.HPB = 600; Module1.fAcc = 1;
        Module1.BMPData1 = null; Module1.TypeData1 = -1;
        f.SetData0(ModuleTests.Checker(w, h), "/data/pic.png", true);
        return f;
    }

    static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left, int delta = 0)
    {
        return new MouseEventArgs(b, 1, x, y, delta);
    }

    /// <summary>
    /// The stream-built Bitmap is copied into a new Bitmap so the returned image no longer needs
    /// the file stream, which closes when the using block ends.
    /// </summary>
    internal static Bitmap LoadByStream(string fn)
    {
        using (FileStream fs = File.OpenRead(fn)) return new Bitmap(new Bitmap(fs));
    }

    internal static string WritePicture(Bitmap b, string name)
    {
        // Files go to the temp folder under fixed names, so a rerun overwrites the previous run's
        // files.
        string fn = Path.Combine(Path.GetTempPath(), name);
        using (FileStream fs = File.Create(fn)) b.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
        return fn;
    }

    [Fact]
    public unsafe void OpenFitsNewDataAndKeepsScreenForRefusedFiles()
    {
        INE.Form1 f = WindowWithData(10, 10);
        f.LoadBitmap = LoadByStream;
        string pic = WritePicture(ModuleTests.Checker(80, 60), "ineOpen.png");
        Assert.True(f.OpenData(pic));
        Assert.Equal(210, Module1.TypeData0);
        Assert.Equal(80, Module1.WIM0);
        Assert.Equal(Color.FromArgb(255, 50, 30, 7), Module1.BMPData0.GetPixel(5, 3));
        Assert.Equal("ineOpen.png", new string(Module1.MemFileNameData0));
        Assert.Equal(pic, new string(Module1.MemFileNameFullData0));
        // Fitting 80 pixels at scale 9 spans 720 of the 1000-pixel width. The remaining 280 split
        // evenly gives the horizontal offset of 140.
        Assert.Equal(9, Module1.scale, 3);
        Assert.Equal(140, Module1.decalX, 3);
        Assert.Equal(new[] { pic }, f.tabHistorique);

        Bitmap before = Module1.BMPData0;
        string other = Path.Combine(Path.GetTempPath(), "ineTest.xyz");
        File.WriteAllText(other, "not data");
        // A file with an unknown extension and a path that does not exist must both return false
        // and leave the current bitmap object in place.
        Assert.False(f.OpenData(other));
        Assert.False(f.OpenData(Path.Combine(Path.GetTempPath(), "ineMissing.png")));
        Assert.Same(before, Module1.BMPData0);
    }

    [Fact]
    public void ViewZoomsPansFitsAndSplits()
    {
        INE.Form1 f = WindowWithData();
        // Image x under screen column 200, using the (screen - offset - 0.5) / scale mapping. The
        // wheel zoom must change the scale but keep this value.
        double ix = (200 - Module1.decalX - 0.5) / Module1.scale;
        f.PB_MouseWheel(null, Mouse(200, 150, MouseButtons.None, 120));
        Assert.True(Module1.scale > 9);
        Assert.Equal(ix, (200 - Module1.decalX - 0.5) / Module1.scale, 6);

        double dx = Module1.decalX, dy = Module1.decalY;
        // A move with no button held records the start point, so the following drag of +30, -10
        // shifts the offsets by exactly that amount.
        f.PB_MouseMove(null, Mouse(100, 100, MouseButtons.None));
        f.PB_MouseDown(null, Mouse(100, 100));
        f.PB_MouseMove(null, Mouse(130, 90));
        f.PB_MouseUp(null, Mouse(130, 90));
        Assert.Equal(dx + 30, Module1.decalX, 6);
        Assert.Equal(dy - 10, Module1.decalY, 6);

        f.Form1_KeyDown(null, new KeyEventArgs(Keys.D1));
        Assert.Equal(1, Module1.scale);
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.F));
        Assert.Equal(9, Module1.scale, 3);

        // Loading a second data slot is what lets the mode selector appear. Mode 4 then turns a
        // drag into a divider move, and ending at x 600 in the 1000-wide box gives pos12 0.6.
        Module1.BMPData1 = ModuleTests.Checker(80, 60); Module1.TypeData1 = 210;
        TRGUIMultiStr m = f.GUIMstrModeShow;
        Module1.ShowModeShowSelection(ref m);
        Assert.True(f.GUIMstrModeShow.GetVisible());
        f.GUIMstrModeShow.SetStringValueInternal("4");
        Assert.Equal(4, Module1.modeshow);
        f.PB_MouseMove(null, Mouse(500, 150, MouseButtons.None));
        f.PB_MouseDown(null, Mouse(500, 150));
        f.PB_MouseMove(null, Mouse(600, 150));
        f.PB_MouseUp(null, Mouse(600, 150));
        Assert.Equal(0.6, Module1.pos12, 6);

        f.Form1_KeyDown(null, new KeyEventArgs(Keys.H));
        Assert.False(f.GUIMstrModeShow.GetVisible());
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.H));
        Assert.True(f.GUIMstrModeShow.GetVisible());

        // Painting into an offscreen bitmap lets the test compare pixels: the screen at (300, 300)
        // must match BMPShow at the same point and be non-transparent.
        Bitmap screen = new Bitmap(1000, 600);
        using (Graphics g = Graphics.FromImage(screen))
            f.PB_Paint(null, new PaintEventArgs(g, new Rectangle(0, 0, 1000, 600)));
        Assert.Equal(Module1.BMPShow.GetPixel(300, 300), screen.GetPixel(300, 300));
        Assert.NotEqual(0, screen.GetPixel(300, 300).A);
        Module1.modeshow = 1; Module1.pos12 = 0.5; Module1.BMPData1 = null; Module1.TypeData1 = -1;
    }

    [Fact]
    public void SaveWritesCaptureOrDataInTheChosenFormat()
    {
        INE.Form1 f = WindowWithData(30, 20);
        string dir = Path.GetTempPath();
        Assert.True(f.SaveData(Path.Combine(dir, "ineSave.bmp")));
        using (Bitmap b = new Bitmap(Path.Combine(dir, "ineSave.bmp")))
        {
            Assert.Equal(30, b.Width);
            Assert.Equal(Module1.BMPData0.GetPixel(7, 3).ToArgb(), b.GetPixel(7, 3).ToArgb());
        }
        Assert.True(f.SaveData(Path.Combine(dir, "ineSave.tif")));
        Assert.True(f.SaveData(Path.Combine(dir, "ineSave.png")));
        // Saving as PNG writes the screen capture, so its width is the picture box width rather
        // than the data's width of 30.
        using (Bitmap b = new Bitmap(Path.Combine(dir, "ineSave.png"))) Assert.Equal(f.PB.Width, b.Width);
        Assert.False(f.SaveData(Path.Combine(dir, "ineSave.fda")));
    }

    [Fact]
    public void ZoomKeepsThePointUnderTheCursorWithinItsLimits()
    {
        // With vscale -1 the scale steps from 2 to 3. The image x under the cursor, (110 - 10 -
        // 0.5) / 2 = 49.75, stays fixed, which moves decalX to 109.5 - 49.75 * 3 = -39.75.
        Module1.modeshow = 1; Module1.scale = Module1.scaleh = 2; Module1.decalX = 10; Module1.decalY = 20;
        Module1.MouseX = 110; Module1.MouseY = 70; Module1.ImageScale = true; Module1.ImageScaleCorrection = false;
        Module1.vscale = Module1.vscaleh = -1;
        Assert.True(Module1.ComputeImageScale(400, 300));
        Assert.Equal(3, Module1.scale, 6);
        Assert.Equal((110 - 10 - 0.5) / 2, (110 - Module1.decalX - 0.5) / 3, 6);
        // A large negative vscale zooms in and must clamp at scaleMAX. A large positive one zooms
        // out and must clamp at scaleMIN.
        Module1.vscale = Module1.vscaleh = -1000;
        Module1.ComputeImageScale(400, 300);
        Assert.Equal(Module1.scaleMAX, Module1.scale, 6);
        Module1.vscale = Module1.vscaleh = 1000;
        Module1.ComputeImageScale(400, 300);
        Assert.Equal(Module1.scaleMIN, Module1.scale, 6);
        Module1.ImageScale = false; Module1.ImageScaleCorrection = true;
        Assert.False(Module1.ComputeImageScale(400, 300));
    }

    [Fact]
    public void PanAndDividerFollowTheMouseWithinBounds()
    {
        Module1.ImageMove = true; Module1.decalX = 0; Module1.decalY = 0;
        // Each call is expected to add the mouse delta (+5, -2) to both offsets. The two calls
        // therefore give (10, -4).
        Module1.MouseXold = 10; Module1.MouseYold = 10; Module1.MouseX = 15; Module1.MouseY = 8;
        Assert.True(Module1.ComputeImageMove(true));
        Assert.True(Module1.ComputeImageMove(false));
        Assert.Equal(10, Module1.decalX);
        Assert.Equal(-4, Module1.decalY);
        Module1.ImageMove = false;
        Assert.False(Module1.ComputeImageMove(true));

        Module1.updatepos12 = true; Module1.modeshow = 3; Module1.pos12 = 0.5;
        // Mode 3 does not move the divider. In mode 5, x 40 of 800 (0.05) is raised to 0.1 and x
        // 790 (about 0.99) is lowered to 0.9, and a zero width returns false.
        Assert.False(Module1.MaJpos12(800, 100));
        Module1.modeshow = 5;
        Assert.True(Module1.MaJpos12(800, 40));
        Assert.Equal(0.1, Module1.pos12, 6);
        Module1.MaJpos12(800, 790);
        Assert.Equal(0.9, Module1.pos12, 6);
        Assert.False(Module1.MaJpos12(0, 10));
        Module1.updatepos12 = false; Module1.modeshow = 1; Module1.pos12 = 0.5;
    }

    [Fact]
    public void SaveFilterFollowsTheTypeOnScreen()
    {
        Module1.modeshow = 1;
        Module1.TypeData0 = 103;
        // The filter depends on the type shown: TypeData0 in mode 1, and TypeData1 in mode 2. Mode
        // 4 offers only the PNG capture.
        Assert.Equal("CUR|*.cur|PNG(capture)|*.png", Module1.SaveFileDialogFilter());
        Module1.TypeData0 = 210;
        Assert.Equal("FDA|*.fda|PNG(capture)|*.png|BMP|*.bmp|TIF|*.tif", Module1.SaveFileDialogFilter());
        Module1.TypeData0 = 300;
        Assert.Equal("FDA|*.fda|PNG(capture)|*.png|TIF|*.tif", Module1.SaveFileDialogFilter());
        Module1.modeshow = 2; Module1.TypeData1 = 201;
        Assert.Equal("FDA|*.fda|PNG(capture)|*.png|TIF|*.tif", Module1.SaveFileDialogFilter());
        Module1.modeshow = 4;
        Assert.Equal("PNG(capture)|*.png", Module1.SaveFileDialogFilter());
        Module1.modeshow = 1; Module1.TypeData0 = -1; Module1.TypeData1 = -1;
    }
}
