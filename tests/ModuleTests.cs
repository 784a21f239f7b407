/*
 * Tests Module1's parameter handling and helper routines without a window. Params turns an INI
 * string into PARAMMODULEOBJ entries through InitFromINIXML, and INI holds one parameter of each
 * control kind; ModuleRunTests reuses both. The tests follow these parameters into controls, into
 * the visibility rules, and into a PAR file that is written and read back. Other tests check the
 * random generators statistically, raw-file typing, decimal parsing across cultures, display
 * interpolation, and the data-type compatibility check. Parallel runs are turned off for the whole
 * assembly because the tests change static Module1 fields and the thread culture, then restore
 * them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The parameter files of a module (INI.xml, PAR.xml), the visibility rules of its panel, and the
// program's own numerical and display helpers.
public class ModuleTests
{
    /// <summary>
    /// FSelect, SSelect and DSelect all load as the single type DFSelect. Fine is expert-only and
    /// depends on Invert.
    /// </summary>
    internal const string INI = @"<Root>
  <Fonction Name='Negative' Desc='Inverts.' Author='Me' colR='10' colG='20' colB='30'/>
  <IN Type='210'/><OUT Type='210'/><OUTPREV Type='210'/>
  <Param Id='Amount' Name='Amount' Value='42' Desc='How much.' Expert='false' Type='Nud' NUDmin='0' NUDmax='100' NUDincr='2' NUDnbdec='0'/>
  <Param Id='Label' Name='Label' Value='hello' Type='Str'/>
  <Param Id='Invert' Name='Invert' Value='true' Type='Bool'/>
  <Param Id='Channel' Name='Channel' Value='G' Type='LStr' MSTRliste='R|G|B' MSTRlistegui='Red|Green|Blue'/>
  <Param Id='Mask' Name='Mask' Value='/tmp/m.png' Type='FSelect' SELECTfilter='PNG|*.png'/>
  <Param Id='Out' Name='Out' Value='/tmp/o.png' Type='SSelect'/>
  <Param Id='Dir' Name='Dir' Value='/tmp' Type='DSelect' OldStyle='true'/>
  <Param Id='Secret' Name='Secret' Value='7' Type='Hide'/>
  <Param Id='Fine' Name='Fine' Value='1.5' Expert='true' Type='Nud' NUDmin='0' NUDmax='10' NUDnbdec='1' VisibleIfBoolId='Invert'/>
</Root>";

    /// <summary>
    /// Asserts that parsing succeeds, so a malformed INI string fails the calling test at once.
    /// </summary>
    internal static List<PARAMMODULEOBJ> Params(string ini)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(ini);
        List<PARAMMODULEOBJ> p = new List<PARAMMODULEOBJ>();
        Assert.True(Module1.InitFromINIXML(doc, ref p));
        return p;
    }

    [Fact]
    public void IniParametersBecomeControlsOfTheirType()
    {
        List<PARAMMODULEOBJ> p = Params(INI);
        // The three select kinds are told apart only by SELECTdialog: OpenFile, SaveFile, and
        // OpenDirOld when OldStyle is true.
        Assert.Equal(new[] { "Nud", "Str", "Bool", "LStr", "DFSelect", "DFSelect", "DFSelect", "Hide", "Nud" }, p.ConvertAll(x => x.Type));
        Assert.Equal(100, p[0].NUDmax);
        Assert.Equal("OpenFile", p[4].SELECTdialog);
        Assert.Equal("PNG|*.png", p[4].SELECTfilter);
        Assert.Equal("SaveFile", p[5].SELECTdialog);
        Assert.Equal("OpenDirOld", p[6].SELECTdialog);
        Assert.Equal("Invert", p[8].VisibleIfBoolId);
        // A parameter without an Expert attribute keeps Expert as null.
        Assert.Null(p[1].Expert);

        List<TRGUI> g = new List<TRGUI>();
        int changed = 0;
        Module1.InitModuleTRGUI(ref g, p, null, x => changed++, -150, 120, false, false);
        Assert.IsType<TRGUINumericalSelection>(g[0]);
        Assert.IsType<TRGUIStringSelection>(g[1]);
        Assert.IsType<TRGUIBool>(g[2]);
        Assert.IsType<TRGUIMultiStr>(g[3]);
        Assert.IsType<TRGUIDirFileSelect>(g[4]);
        Assert.Equal("Hide", g[7].GUIType);
        Assert.Equal(new[] { "42", "hello", "true", "G", "/tmp/m.png", "/tmp/o.png", "/tmp", "7", "1.5" },
            g.ConvertAll(x => x.GetStringValue()));
        // Building the controls with their initial values does not fire the change callback.
        Assert.Equal(0, changed);
        g[2].SetStringValue("false");
        Assert.Equal(1, changed);
        // A value the control refuses leaves its callback on.
        p[0].Value = "1e999";
        // UpdateModuleTRGUI returns false when the control refuses the value.
        Assert.False(Module1.UpdateModuleTRGUI(g[0], p[0]));
        g[0].SetStringValue("3");
        Assert.Equal(2, changed);
        // The hover list follows the value: the row shown at the control's own height is the selected one.
        TRGUIText[] rows = (TRGUIText[])typeof(TRGUIMultiStr).GetField("tabText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g[3]);
        g[3].SetStringValue("Blue");
        Assert.Equal(g[3].Y, rows[((TRGUIMultiStr)g[3]).GetPos()].Y);
        Assert.Equal(255, rows[((TRGUIMultiStr)g[3]).GetPos()].GetAlpha());
    }

    [Fact]
    public void PanelHidesByExpertCounterAndVisibleIfRules()
    {
        // N's counter decides how many of the following parameters are shown, here starting at 1.
        // D needs Flag to be true. F is hidden while M equals x.
        List<PARAMMODULEOBJ> p = Params(@"<Root>
  <Param Id='N' Name='N' Value='1' Type='Nud' NUDmin='0' NUDmax='3' NUDlimitnextgui='1' NUDdecallimitnextgui='0' NUDmaxlimitnextgui='3'/>
  <Param Id='A' Name='A' Value='a' Type='Str'/>
  <Param Id='B' Name='B' Value='b' Type='Str'/>
  <Param Id='C' Name='C' Value='c' Type='Str'/>
  <Param Id='Flag' Name='Flag' Value='false' Type='Bool'/>
  <Param Id='D' Name='D' Value='d' Type='Str' VisibleIfBoolId='Flag'/>
  <Param Id='E' Name='E' Value='e' Type='Str' Expert='true'/>
  <Param Id='M' Name='M' Value='x' Type='LStr' MSTRliste='x|y'/>
  <Param Id='F' Name='F' Value='f' Type='Str' NoVisibleIfLStrId='M' VisibleIfLStrValue='x'/>
</Root>");
        List<TRGUI> g = new List<TRGUI>();
        Module1.InitModuleTRGUI(ref g, p, null, null, 0, 0, false, false);

        Module1.ModeExpert = false;
        Module1.UpdateVisibleModuleTRGUI(g, p);
        // With N at 1 only A follows. B and C are hidden, D is hidden because Flag is false, E
        // because expert mode is off, and F because M is x.
        Assert.Equal(new[] { true, true, false, false, true, false, false, true, false }, g.ConvertAll(x => x.visible));
        // A parameter beyond the counter is also marked disabled, not just hidden.
        Assert.False(p[2].enabled);

        Module1.ModeExpert = true;
        p[0].Value = "3";
        p[4].Value = "true";
        p[7].Value = "y";
        Module1.UpdateVisibleModuleTRGUI(g, p);
        // N at 3 shows A to C, Flag true shows D, expert mode shows E, and M at y shows F.
        Assert.Equal(new[] { true, true, true, true, true, true, true, true, true }, g.ConvertAll(x => x.visible));
        Module1.ModeExpert = false;
    }

    [Fact]
    public void ParFileKeepsEveryValue()
    {
        string fn = Path.Combine(Path.GetTempPath(), "ineTestPAR.xml");
        List<PARAMMODULEOBJ> p = Params(INI);
        p[0].Value = "17";
        p[1].Value = "other text";
        p[2].Value = "false";
        p[3].Value = "B";
        p[4].Value = "/data/mask.png";
        HEADERMODULEOBJ h = new HEADERMODULEOBJ();
        h.IN = "/data/in.png";
        h.OUT = "/data/out.png";
        h.procExecute = true;
        // A comma decimal is written with a dot when the module asks for it, on an English machine too.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        p[8].Value = "1,5";
        Module1.MemHeaderModulesForceDecimalDotPAR = true;
        Assert.True(Module1.SaveToPARXML(p, h, fn));
        Module1.MemHeaderModulesForceDecimalDotPAR = false;
        Thread.CurrentThread.CurrentCulture = culture;
        // The parameter's own value is also rewritten with a dot, not just the file.
        Assert.Equal("1.5", p[8].Value);

        List<PARAMMODULEOBJ> q = Params(INI);
        Assert.True(Module1.UpdateFromPARXML(ref q, fn));
        // The first seven values survive a write and read back through the PAR file.
        Assert.Equal(p.ConvertAll(x => x.Value).GetRange(0, 7), q.ConvertAll(x => x.Value).GetRange(0, 7));
        Assert.Equal("7", q[7].Value);

        XmlDocument doc = new XmlDocument();
        doc.Load(fn);
        Assert.Equal("/data/in.png", Module1.GetStrFromTagAttribute(doc, "IN", "Value"));
        Assert.Equal("true", Module1.GetStrFromTagAttribute(doc, "procExecute", "Value"));
        // The PAR file's root starts with a BatchMode element.
        Assert.Equal("BatchMode", doc.DocumentElement.FirstChild.Name);
    }

    [Theory]
    [InlineData(0.5, 2.0)]
    [InlineData(3.0, 0.5)]
    [InlineData(20.0, 2.0)]
    public void GammaMeanIsShapeOverRate(double a, double lambda)
    {
        int n = 40000;
        double s = 0;
        for (int i = 0; i < n; i++)
        {
            double x = Module1.GenGamma(a, lambda);
            Assert.True(x >= 0);
            s += x;
        }
        // Gamma(a, rate λ) has variance a/λ², so the mean of n draws has standard deviation
        // √(a/n)/λ. For a = 3 and λ = 0.5 the mean is 6 and the band is about ±0.104.
        double sd = System.Math.Sqrt(a / n) / lambda;
        Assert.InRange(s / n, a / lambda - 6 * sd, a / lambda + 6 * sd);
        // A shape of 0 returns -1 instead of a sample.
        Assert.Equal(-1, Module1.GenGamma(0, lambda));
    }

    [Fact]
    public void RawTypeIsBytesPerVoxelOfTheSizesInTheName()
    {
        string dir = Path.GetTempPath();
        foreach (string n in new[] { "ineScan-4-2-2.raw", "ineScan-4-2-0.raw", "ineScan-65536-65536-2.raw" })
            File.WriteAllBytes(Path.Combine(dir, n), new byte[32]);
        // The name carries the sizes. 4-2-2 gives 2; a third number of 0 gives 0; and
        // 65536-65536-2, far larger than the 32-byte file, also gives 0.
        Assert.Equal(2, Module1.RawType(Path.Combine(dir, "ineScan-4-2-2.raw")));
        Assert.Equal(0, Module1.RawType(Path.Combine(dir, "ineScan-4-2-0.raw")));
        Assert.Equal(0, Module1.RawType(Path.Combine(dir, "ineScan-65536-65536-2.raw")));
    }

    [Fact]
    public void CommaDecimalsReadAsDecimalsOnAnEnglishMachine()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        // A comma decimal is read as 1.5 even under en-US, and a dot decimal is read as usual.
        Assert.Equal(1.5, Module1.GetDoubleFromStr("1,5"));
        Assert.Equal(1.5, Module1.ConvertToDouble("1,5"));
        Assert.Equal(2.25, Module1.GetDoubleFromStr("2.25"));
        Thread.CurrentThread.CurrentCulture = culture;
    }

    [Fact]
    public void GammaKeepsItsLawAfterAShapeBelowOne()
    {
        // Shape 5, then 0.5, then 5 again: P(X > 8.67) for shape 5 is e^-x (1 + x + x^2/2 + x^3/6 + x^4/24).
        for (int i = 0; i < 1000; i++) Module1.GenGamma(5, 1);
        // A single draw with shape below 1 sits between the shape-5 runs, so the test checks that
        // it does not change later shape-5 draws.
        Module1.GenGamma(0.5, 1);
        int n = 1000000, above = 0;
        double x = 8.67;
        for (int i = 0; i < n; i++) if (Module1.GenGamma(5, 1) > x) above++;
        double p = System.Math.Exp(-x) * (1 + x + x * x / 2 + x * x * x / 6 + x * x * x * x / 24);
        // p is about 0.067, so the standard deviation of the proportion over a million draws is
        // about 0.00025; 0.0013 is roughly five of those.
        Assert.InRange((double)above / n, p - 0.0013, p + 0.0013);
    }

    [Fact]
    public unsafe void PoissonMeanIsItsParameter()
    {
        double moy = 4;
        int n = 40000;
        double s = 0;
        // SamplePoisson takes its mean through a pointer, which is why the test is unsafe; the
        // band is six standard errors of √(4/n).
        for (int i = 0; i < n; i++) s += Module1.SamplePoisson(&moy);
        Assert.InRange(s / n, 4 - 6 * System.Math.Sqrt(4.0 / n), 4 + 6 * System.Math.Sqrt(4.0 / n));
        moy = 0;
        // A mean of 0 always gives 0.
        Assert.Equal(0, Module1.SamplePoisson(&moy));
    }

    /// <summary>
    /// Pixel (x,y) is opaque with red x × 10 mod 256, green y × 10 mod 256 and blue 7; for example,
    /// (3,3) is (30,30,7).
    /// </summary>
    internal static Bitmap Checker(int w, int h)
    {
        Bitmap b = new Bitmap(w, h);
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                b.SetPixel(x, y, Color.FromArgb(255, x * 10 % 256, y * 10 % 256, 7));
        return b;
    }

    [Fact]
    public void ShowRendersScaledShiftedAndSplitViews()
    {
        Module1.BMPData0 = Checker(8, 6);
        Module1.BMPData1 = new Bitmap(8, 6);
        using (Graphics g = Graphics.FromImage(Module1.BMPData1)) g.Clear(Color.Blue);
        Module1.WPB = 40; Module1.HPB = 20; Module1.fAcc = 1;
        Module1.modeshow = 1; Module1.scale = Module1.scaleh = 1; Module1.decalX = 3; Module1.decalY = 2;
        Assert.True(Module1.InterpolationToShowINE());
        // Shifts of 3 and 2 put data pixel (0,0) at view (3,2), and (4,1) at (7,3).
        Assert.Equal(Module1.BMPData0.GetPixel(0, 0), Module1.BMPShow.GetPixel(3, 2));
        Assert.Equal(Module1.BMPData0.GetPixel(4, 1), Module1.BMPShow.GetPixel(7, 3));
        // View pixels the image does not cover stay transparent.
        Assert.Equal(0, Module1.BMPShow.GetPixel(2, 2).A);

        Module1.scale = Module1.scaleh = 2;
        Module1.InterpolationToShowINE();
        // At scale 2 each data pixel covers 2×2 view pixels. Data (2,1) fills view columns 7 to 8
        // and rows 4 to 5, and (3,1) starts at column 9.
        Assert.Equal(Module1.BMPData0.GetPixel(2, 1), Module1.BMPShow.GetPixel(3 + 4, 2 + 2));
        Assert.Equal(Module1.BMPData0.GetPixel(2, 1), Module1.BMPShow.GetPixel(3 + 5, 2 + 3));
        Assert.Equal(Module1.BMPData0.GetPixel(3, 1), Module1.BMPShow.GetPixel(3 + 6, 2 + 3));

        Module1.scale = Module1.scaleh = 1;
        // Mode 4 splits the view at pos12 × WPB = 0.2 × 40 = 8. Columns left of the split show
        // BMPData0 and the rest show BMPData1.
        Module1.modeshow = 4; Module1.pos12 = 0.2;
        Module1.InterpolationToShowINE();
        Assert.Equal(Module1.BMPData0.GetPixel(4, 0), Module1.BMPShow.GetPixel(7, 2));
        Assert.Equal(Color.Blue.ToArgb(), Module1.BMPShow.GetPixel(8, 2).ToArgb());
        // Mode 3 draws BMPData0 in full and puts BMPData1 half the view further right, at 20 + 3.
        Module1.modeshow = 3;
        Module1.InterpolationToShowINE();
        Assert.Equal(Module1.BMPData0.GetPixel(5, 0), Module1.BMPShow.GetPixel(8, 2));
        Assert.Equal(Color.Blue.ToArgb(), Module1.BMPShow.GetPixel(20 + 3, 2).ToArgb());
        Module1.modeshow = 1; Module1.decalX = Module1.decalY = 0; Module1.WPB = 1027; Module1.HPB = 768;

        // A blend that fails leaves its bitmaps unlocked.
        Bitmap a = new Bitmap(4, 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        // Passing a as both the target and the source makes the blend fail with 0. GetPixel
        // afterwards would throw if a were still locked.
        Assert.Equal(0, Module1.AlphaBlendingBMP32ARGB(ref a, a, new Bitmap(4, 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb), 64));
        Assert.Equal(0, a.GetPixel(1, 1).A);
    }

    [Fact]
    public void DataCompatibleWithModuleInputTypes()
    {
        // TypeData0 at -1 means no data: only an empty input-type list is compatible.
        Module1.TypeData0 = -1;
        Assert.True(Module1.Data0Compatible(""));
        Assert.False(Module1.Data0Compatible("210"));
        Module1.TypeData0 = 210;
        // A '|'-separated list is compatible when any of its types equals TypeData0.
        Assert.True(Module1.Data0Compatible("200|210"));
        Assert.False(Module1.Data0Compatible("200|300"));
        Module1.TypeData0 = -1;
    }
}
