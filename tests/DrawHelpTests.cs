/*
 * Tests drive the window through its own handlers. They build it with ViewTests.WindowWithData,
 * feed PB_MouseMove, PB_MouseDown and PB_MouseUp in that order, and check the overlay bitmap or
 * the help state. Screen renders PB_Paint into a 1000 by 600 bitmap so pixels can be compared.
 * WriteHelp puts tour files in the temp folder, and InitHelp requires those names to end in
 * "HELP.xml". Tests that change Module1 statics or the drawing tool set them back at the end,
 * because those values are shared by every test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Drawing on the data and the help tour, through the window's own handlers, and the rules
// they rest on.
public class DrawHelpTests
{
    /// <summary>
    /// Builds a single click with no wheel delta.
    /// </summary>
    static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left)
    {
        return new MouseEventArgs(b, 1, x, y, 0);
    }

    [Fact]
    public void SketchStrokeLandsInTheOverlayAtDataCoordinates()
    {
        INE.Form1 f = ViewTests.WindowWithData();
        // The overlay width matches the 80-pixel-wide data.
        Assert.Equal(80, f.DrawOnPB.BMPOver.Width);
        f.GUIMstrDrawTool.SetStringValueInternal("Sketch");
        Assert.True(f.DrawOnPB.EnableDraw && f.GUINudDrawOnPBSketchSize.GetVisible());
        // Data pixel (x, y) lies at screen 140 + 9x, 30 + 9y.
        f.PB_MouseMove(null, Mouse(140 + 9 * 10 + 4, 30 + 9 * 20 + 4, MouseButtons.None));
        // Here 140 + 90 + 4 = 234 and 30 + 180 + 4 = 214 map to data pixel (10, 20). The extra 4
        // keeps the point inside the 9-pixel cell.
        f.PB_MouseDown(null, Mouse(140 + 9 * 10 + 4, 30 + 9 * 20 + 4));
        f.PB_MouseMove(null, Mouse(140 + 9 * 15 + 4, 30 + 9 * 20 + 4));
        f.PB_MouseMove(null, Mouse(140 + 9 * 30 + 4, 30 + 9 * 20 + 4));
        f.PB_MouseUp(null, Mouse(140 + 9 * 30 + 4, 30 + 9 * 20 + 4));
        // Pixel (20, 20) lies between the stroke's ends at x = 10 and x = 30 on row 20. Row 40 is
        // never touched.
        Color c = f.DrawOnPB.BMPOver.GetPixel(20, 20);
        Assert.Equal(128, c.A);
        Assert.Equal(Color.OrangeRed.R, c.R);
        Assert.Equal(0, f.DrawOnPB.BMPOver.GetPixel(20, 40).A);

        f.GUIMstrDrawTool.SetStringValueInternal("Box");
        Assert.Equal(3, f.DrawOnPB.DrawMode);
        Assert.False(f.GUIRbtFDrawOnPBSketch.GetVisible());
        f.GUIMstrDrawTool.SetStringValueInternal("Off");
        Assert.False(f.DrawOnPB.EnableDraw);
    }

    [Fact]
    public void StrokePassKeepsMarksAndClearsTheRest()
    {
        DrawOnPictureBox d = new DrawOnPictureBox();
        d.InitDrawSketch(20, 20);
        d.Start();
        // With tMark 1, the mark is a single pixel of alpha 128, as the checks on (5, 6) and (6,
        // 6) show.
        d.TypeMark = 3;
        d.tMark = 1;
        d.UpdateTabPoint(5, 6, 0, 0, 1, 1);
        Assert.Equal(1, d.DrawOnOverTabPoint());
        Assert.Equal(Color.FromArgb(128, 1, 1, 1), d.BMPOver.GetPixel(5, 6));
        Assert.Equal(0, d.BMPOver.GetPixel(6, 6).A);
        // With tMark 5, the second pass reaches pixel 11 but not pixel 16.
        d.tMark = 5;
        d.TypeMark = 2;
        d.ClearTabPoint();
        d.UpdateTabPoint(12, 12, 0, 0, 1, 1);
        d.DrawOnOverTabPoint();
        Assert.Equal(128, d.BMPOver.GetPixel(12, 12).A);
        Assert.InRange(d.BMPOver.GetPixel(11, 12).B, Color.Indigo.B - 2, Color.Indigo.B + 2);
        Assert.Equal(0, d.BMPOver.GetPixel(16, 12).A);
        d.Stop();
        Assert.Equal(0, d.DrawOnOverTabPoint());
    }

    [Fact]
    public void SplitViewPressOnTheRightIsMeasuredFromItsHalf()
    {
        DrawOnPictureBox d = new DrawOnPictureBox();
        d.InitDrawSketch(50, 50);
        d.EnableDraw = true;
        // With WPB = 200 and modeshow 3, the right half starts at x = 100. A press at 150 becomes
        // 50, and (50 - 10) / 2 = 20 gives P0 = (20, 20). The move to 170 becomes 70, giving (70 -
        // 10) / 2 = 30.
        Module1.WPB = 200; Module1.modeshow = 3; Module1.decalX = 10; Module1.decalY = 0; Module1.scale = Module1.scaleh = 2;
        Module1.InitCorrectMouseX(d, 150);
        Assert.True(Module1.DoCorrectMouseX);
        Assert.True(Module1.DrawOnPBMouseDown(d, 150, 40, true));
        Assert.Equal(new Point(20, 20), d.P0);
        Module1.MouseX = 170; Module1.MouseY = 40;
        Module1.DrawOnPBMouseMove(d, 170, 40);
        Assert.Equal(new Point(30, 20), d.TabPoint[0]);
        Assert.True(Module1.DrawOnPBMouseUp(d, 170, 40));
        Assert.Equal(new Point(30, 20), d.P1);
        Assert.Equal(50, Module1.CorrectMouseX(150));
        // A press at 90, on the left half, gets no correction; DrawMode 1 gets none at 150 either.
        Module1.InitCorrectMouseX(d, 90);
        Assert.False(Module1.DoCorrectMouseX);
        d.DrawMode = 1;
        Module1.InitCorrectMouseX(d, 150);
        Assert.False(Module1.DoCorrectMouseX);
        // These statics are shared, so they are restored for the other tests.
        Module1.modeshow = 1; Module1.decalX = 0; Module1.scale = Module1.scaleh = 1; Module1.WPB = 1027;
    }

    static Bitmap Screen(INE.Form1 f)
    {
        Bitmap screen = new Bitmap(1000, 600);
        using (Graphics g = Graphics.FromImage(screen))
            f.PB_Paint(null, new PaintEventArgs(g, new Rectangle(0, 0, 1000, 600)));
        return screen;
    }

    static string WriteHelp(string name, string steps)
    {
        string fn = Path.Combine(Path.GetTempPath(), name);
        // Title and LoadDefault sit on the root and are shared by every step.
        File.WriteAllText(fn, "<Root><Title Value='Tour'/><LoadDefault Value=''/>" + steps + "</Root>");
        return fn;
    }

    [Fact]
    public void TourStepsThroughItsFileAndFlashesItsTarget()
    {
        INE.Form1 f = ViewTests.WindowWithData();
        string fn = WriteHelp("ineTourHELP.xml",
            "<Step Id='DrawTool' GoNextIfClick='true' Line1='Draw here.'/><Step Id='ModeShow' FlashGUI='false' Line1='Modes.'/><Step Id='Pen' Line1='Pen.'/>");
        Assert.True(f.OpenHelp(fn));
        Assert.Equal(0, f.posHelp);
        // The step's Id "DrawTool" is resolved to the control's name.
        Assert.Equal("Drawing tool", f.tabHelp[0].GUIName);
        Assert.True(f.HelpTimer.Enabled);
        // A tick while flashing drops the target to alpha 80.
        f.HelpTimer_Tick(null, null);
        Assert.Equal(80, f.GUIMstrDrawTool.GetAlpha());

        Color withHelp = Screen(f).GetPixel(200, 300);
        // A click on the flashing control goes on, and gives it its alpha back.
        f.PB_MouseMove(null, Mouse(120, 600 - 80 + 5, MouseButtons.None));
        f.PB_MouseDown(null, Mouse(120, 600 - 80 + 5));
        f.PB_MouseUp(null, Mouse(120, 600 - 80 + 5));
        Assert.Equal(1, f.posHelp);
        Assert.Equal(255, f.GUIMstrDrawTool.GetAlpha());
        // The next step sets FlashGUI to false, so the timer stays off.
        Assert.False(f.HelpTimer.Enabled);
        // Return advances one step, and Escape ends the tour with -1.
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.Return));
        Assert.Equal(2, f.posHelp);
        f.Form1_KeyDown(null, new KeyEventArgs(Keys.Escape));
        Assert.Equal(-1, f.posHelp);
        // The step's panel darkens the data under it.
        Assert.True(withHelp.R < Screen(f).GetPixel(200, 300).R);
        f.GUIMstrDrawTool.SetStringValueInternal("Off");
    }

    [Fact]
    public void HelpFileNeedsItsNameAndFillsStepDefaults()
    {
        List<HELPOBJ> tab = new List<HELPOBJ>();
        string other = WriteHelp("ineTour.xml", "<Step Id='x'/>");
        // A name without the HELP suffix is refused, and so is a missing file.
        Assert.False(Module1.InitHelp(other, tab));
        Assert.False(Module1.InitHelp(Path.Combine(Path.GetTempPath(), "ineNoHELP.xml"), tab));
        string fn = WriteHelp("ineDefaultsHELP.xml", "<Step Id='a'/><Step Id='b' GoNextIfClick='true' FlashGUI='false' Image='i.png'/>");
        Assert.True(Module1.InitHelp(fn, tab));
        Assert.Equal(2, tab.Count);
        Assert.Equal("Tour", tab[1].Title);
        Assert.Equal("", tab[0].LoadDefault);
        // An absent GoNextIfClick reads as false, and an absent FlashGUI reads as true.
        Assert.False(tab[0].GoNextIfClick);
        Assert.True(tab[0].FlashGUIId);
        Assert.True(tab[1].GoNextIfClick);
        Assert.False(tab[1].FlashGUIId);
        Assert.Equal("i.png", tab[1].Image);
    }

    [Fact]
    public void HelpTextComesFromModulesThenParametersThenControls()
    {
        HEADERMODULEOBJ h = new HEADERMODULEOBJ(); h.Id = "X"; h.Name = "Module X"; h.Desc = "module";
        PARAMMODULEOBJ p = new PARAMMODULEOBJ("X", "Param X", "1", "param", "false");
        PARAMMODULEOBJ q = new PARAMMODULEOBJ("Y", "Param Y", "1", "param y", "false");
        TRGUI g = new TRGUI(); g.SetId("Y"); g.SetName("Control Y"); g.SetDesc("control");
        TRGUI z = new TRGUI(); z.SetId("Z"); z.SetName("Control Z"); z.SetDesc("control z");
        List<HELPOBJ> steps = new List<HELPOBJ>();
        foreach (string id in new[] { "X", "Y", "Z", "W" }) { HELPOBJ s = new HELPOBJ(); s.GUIId = id; steps.Add(s); }
        // X matches both the module and a parameter, and the module wins. Y matches both a
        // parameter and a control, and the parameter wins. Z matches only a control. W matches
        // nothing and gets "".
        Module1.InitHelpGuiDesc(steps, new List<PARAMMODULEOBJ> { p, q }, new List<HEADERMODULEOBJ> { h }, new List<TRGUI> { g, z });
        Assert.Equal(new[] { "Module X", "Param Y", "Control Z", "" }, steps.ConvertAll(s => s.GUIName));
        Assert.Equal("control z", steps[2].GUIDesc);
        // This returns false when no list holds the Id.
        Assert.False(Module1.InitHelpGuiDesc(steps[3], new List<PARAMMODULEOBJ>(), new List<HEADERMODULEOBJ>(), new List<TRGUI>()));
    }
}
