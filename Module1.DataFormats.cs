/*
 * Writes cursor records and single values to text streams, returns fixed numeric codes for the
 * program's pointer types, and converts colours between RGB and a luminance-plus-factors form. It
 * also provides logarithmic image arithmetic and colour ramps indexed 0–255, and loads, saves and
 * draws images through GDI+ and WPF imaging. Overloads that take a file name open their own
 * StreamWriter and close it, while the StreamWriter overloads write to a stream the caller opened
 * and must close. The save helpers build a bitmap from byte planes with F2UCToBmp and then write
 * it in a chosen format. The display overloads choose per-channel or single-volume rendering by
 * Type, then may recolour the planes through a lookup table.
 */
using System;
using System.IO;
using Native;

internal partial class Module1
{


    /// <summary>
    /// Writes one cursor record: the line NEW, a thickness, four colour bytes (R, G, B, A), then
    /// five "x y" points forming a cross centred on (Minute, Intensity). Example: crosssizeX 4,
    /// crosssizeY 2, Minute 10, Intensity 20 gives the points 8 20, 12 20, 10 20, 10 21 and 10 19.
    /// </summary>
    internal static void SauvegardeForceDotCUR(string fn, double crosssizeX, double crosssizeY, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew)
    {
        // notnew is the append flag: true adds the record to the end of an existing file, false
        // creates the file or replaces its contents.
        StreamWriter sw = new StreamWriter(fn, notnew);
        // Coordinates are formatted with this fixed culture instead of the current one, so the
        // decimal separator in the file does not depend on the user's regional settings.
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

        sw.WriteLine("NEW");

        // A thickness of 0 is stored as 1. Any other value, including a negative one, is written
        // as given.
        int thickness = _tt;
        if (_tt==0) thickness = 1;

        sw.WriteLine(thickness.ToString());
        sw.WriteLine(tR.ToString());
        sw.WriteLine(tG.ToString());
        sw.WriteLine(tB.ToString());
        sw.WriteLine(tA.ToString());

        // Half sizes are used so the cross arms reach crosssize/2 on each side of the centre. The
        // horizontal endpoints come first, then the centre, then the vertical endpoints.
        double halfcrossX=crosssizeX* 0.5;
        double halfcrossY=crosssizeY* 0.5;
        sw.WriteLine((Minute - halfcrossX).ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine((Minute + halfcrossX).ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + (Intensity + halfcrossY).ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + (Intensity - halfcrossY).ToString(ci));

        sw.Close();
    }

    /// <summary>
    /// Writes the same lines in the same order as the file-name overload, so both produce records
    /// in one layout. The caller owns sw: it is neither flushed nor closed here, which lets several
    /// records go into one stream.
    /// </summary>
    internal static void SauvegardeForceDotCUR(StreamWriter sw, double crosssizeX, double crosssizeY, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA)
    {
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

        sw.WriteLine("NEW");

        int thickness = _tt;
        if (_tt == 0) thickness = 1;

        sw.WriteLine(thickness.ToString());
        sw.WriteLine(tR.ToString());
        sw.WriteLine(tG.ToString());
        sw.WriteLine(tB.ToString());
        sw.WriteLine(tA.ToString());

        double halfcrossX = crosssizeX * 0.5;
        double halfcrossY = crosssizeY * 0.5;
        sw.WriteLine((Minute - halfcrossX).ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine((Minute + halfcrossX).ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + Intensity.ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + (Intensity + halfcrossY).ToString(ci));
        sw.WriteLine(Minute.ToString(ci) + " " + (Intensity - halfcrossY).ToString(ci));
    }
    /// <summary>
    /// Square cross: the single size is used for both the horizontal and the vertical arm.
    /// </summary>
    internal static void SauvegardeForceDotCUR(System.IO.StreamWriter sw, double crosssize, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA)
    {
        SauvegardeForceDotCUR(sw, crosssize, crosssize, Minute, Intensity, _tt, tR, tG, tB, tA);
    }


    /// <summary>
    /// Forwards the coordinate tables with the fixed values 2, 0, 0, 0 and 255 ahead of notnew.
    /// </summary>
    internal static unsafe  void SauvegardeCUR(string fn, CoordinateValue* tabMinute, CoordinateValue* tabIntensity, bool notnew)
    {
        SauvegardeCUR(fn, tabMinute, tabIntensity, 2, 0, 0, 0, 255, notnew);
    }

    /// <summary>
    /// Stream counterpart of the overload above, with the same fixed values and no closing of sw.
    /// </summary>
    internal static unsafe void SauvegardeCUR(StreamWriter sw, CoordinateValue* tabMinute, CoordinateValue* tabIntensity)
    {
        SauvegardeCUR(sw, tabMinute, tabIntensity, 2, 0, 0, 0, 255);
    }

    internal static unsafe void SauvegardeForceDotCUR(string fn, CoordinateValue* tabMinute, CoordinateValue* tabIntensity, bool notnew)
    {
        SauvegardeForceDotCUR(fn, tabMinute, tabIntensity, 2, 0, 0, 0, 255, notnew);
    }



    internal static unsafe void SauvegardeForceDotCUR(StreamWriter sw, CoordinateValue* tabMinute, CoordinateValue* tabIntensity)
    {
        SauvegardeForceDotCUR(sw, tabMinute, tabIntensity, 2, 0, 0, 0, 255);
    }



    /// <summary>
    /// Writes a single value on its own line. Unlike the ForceDot variants, it uses the current
    /// culture, so the decimal separator follows the machine's locale.
    /// </summary>
    internal static void SauvegardeCUR(string fn, double val, bool notnew)
    {
        StreamWriter sw = new StreamWriter(fn, notnew);

        sw.WriteLine(val.ToString());
        sw.Close();
    }


    /// <summary>
    /// The caller keeps ownership of sw; only the value line is written.
    /// </summary>
    internal static void SauvegardeCUR(StreamWriter sw, double val)
    {
        sw.WriteLine(val.ToString());
    }


    /// <summary>
    /// Same single-value write as above, but culture-fixed like the other ForceDot methods.
    /// </summary>
    internal static void SauvegardeForceDotCUR(string fn, double val, bool notnew)
    {
        StreamWriter sw = new StreamWriter(fn, notnew);
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

        sw.WriteLine(val.ToString(ci));
        sw.Close();
    }


    internal static void SauvegardeForceDotCUR(System.IO.StreamWriter sw, double val)
    {
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

        sw.WriteLine(val.ToString(ci));
    }


    /// <summary>
    /// The pointer is never read, so its static type alone picks the code and a null pointer gives
    /// the same result. Codes 100–103 cover these four types, 200–204 the handle types and 300–304
    /// the block types.
    /// </summary>
    internal unsafe static int GetFormat(DoubleSpan* A)
    {
        return 100;
    }

    internal unsafe static int GetFormat(ByteSpan* A)
    {
        return 101;
    }

    internal unsafe static int GetFormat(FormatTypeC* A)
    {
        return 102;
    }

    internal unsafe static int GetFormat(FormatTypeD* A)
    {
        return 103;
    }

    /// <summary>
    /// Narrows a double to a float without producing infinity. A value beyond the float range, or
    /// an infinite double, becomes float.MaxValue or float.MinValue (the most negative finite
    /// float); for example, 1e300 returns float.MaxValue. NaN passes through unchanged.
    /// </summary>
    internal static float DoubletoFloat(double dValue)
    {
        if (float.IsPositiveInfinity(Convert.ToSingle(dValue))) return float.MaxValue;
        else if (float.IsNegativeInfinity(Convert.ToSingle(dValue))) return float.MinValue;
        else
            return Convert.ToSingle(dValue);
    }

    internal unsafe static int GetFormat(ByteHandle* A)
    {
        return 200;
    }

    internal unsafe static int GetFormat(IntHandle* A)
    {
        return 201;
    }

    internal unsafe static int GetFormat(FloatHandle* A)
    {
        return 202;
    }

    internal unsafe static int GetFormat(DoubleHandle* A)
    {
        return 203;
    }

    internal unsafe static int GetFormat(CompXHandle* A)
    {
        return 204;
    }


    /// <summary>
    /// Splits a packed long: the bits from position 28 upward go into *pos, and the bits kept by
    /// superF3DTmodulus go into *u. For example, (3L &lt;&lt; 28) + 5 gives *pos = 3. The method
    /// always returns true.
    /// </summary>
    internal unsafe static bool returnpossuperF3DT(long _u, int* pos, long* u)
    {
            *pos = (int)(_u >> 28);
            *u = superF3DTmodulus & _u;
            return true;
    }

    internal unsafe static int GetFormat(ByteBlock* A)
    {
        return 300;
    }

    internal unsafe static int GetFormat(IntBlock* A)
    {
        return 301;
    }

    internal unsafe static int GetFormat(FloatBlock* A)
    {
        return 302;
    }

    internal unsafe static int GetFormat(DoubleBlock* A)
    {
        return 303;
    }

    internal unsafe static int GetFormat(CompXBlock* A)
    {
        return 304;
    }


    /// <summary>
    /// Passes tv as both of the last two arguments of the five-argument overload.
    /// </summary>
    internal unsafe static bool MinMaxNormalisation(ByteHandle* I, ByteHandle* R, int power, int tv)
    {
            return MinMaxNormalisation(I, R, power, tv, tv);
    }


    /// <summary>
    /// Same as above, with 6 as the power.
    /// </summary>
    internal unsafe static bool MinMaxNormalisation(ByteHandle* I, ByteHandle* R, int tv)
    {
            return MinMaxNormalisation(I, R, 6, tv, tv);
    }


    /// <summary>
    /// Maps (x, y) in a W×H frame into coordinates relative to a quadrilateral. x0 and x2 are the
    /// left-edge x values at y = 0 and y = H, and x1 and x3 are the right-edge x values. y0 and y2
    /// are the top-edge y values at x = 0 and x = W, and y1 and y3 are the bottom-edge y values.
    /// All arithmetic is in integers and truncates; a W or H of 0 throws DivideByZeroException.
    /// </summary>
    internal unsafe static bool ParalaxeXY(int x, int y, int* xf, int* yf, int W, int H, int x0, int x1, int x2, int x3, int y0, int y1, int y2, int y3)
    {
        int xq, xd, yq, yd;

            xd = (x2 - x0) * y / H + x0;
            xq = (x3 - x1) * y / H + x1;
            yd = (y2 - y0) * x / W + y0;
            yq = (y3 - y1) * x / W + y1;
            // Example: W = 100, both left-edge x values 10, both right-edge x values 90, x = 50
            // gives xd = 10, xq = 90 and *xf = 40 * 100 / 80 = 50. When the edges coincide, the
            // edge position itself is returned to avoid dividing by zero.
            if (xq != xd)
                *xf = (x - xd) * W / (xq - xd);
            else
                *xf = xd;

            if (yq != yd)
                *yf = (y - yd) * H / (yq - yd);
            else
                *yf = yd;

            return true;
    }


    /// <summary>
    /// x = 0 gives a0 and x = 1 gives a1, and values outside 0..1 extrapolate. Example: a0 = 10, a1
    /// = 20, x = 0.25 gives 12.5.
    /// </summary>
    internal static double LerpValue(double a0, double a1, double x)
    {
        return (a1 - a0) * x + a0;
    }


    /// <summary>
    /// Splits a colour into a luminance L (the channel mean, truncated to a byte) and one factor
    /// per channel, such that NVGRGBConvert rebuilds the channel. The outputs are written through
    /// the pointers, and the method always returns true.
    /// </summary>
    internal unsafe static bool RGBNVGConvert(byte IR, byte IG, byte IB, byte* L, double* FR, double* FG, double* FB)
    {
        double ill = (IR + IG + IB) / 3.0;
        // At pure black the denominator ill*256 - ill² would be 0. Black and pure white both map
        // to neutral factors of 1.
        if (ill == 0)
        {
            *L = 0;
            *FR = 1.0;
            *FG = 1.0;
            *FB = 1.0;
            return true;
        }
        else if (ill == 255)
        {
            *L = 255;
            *FR = 1.0;
            *FG = 1.0;
            *FB = 1.0;
            return true;
        }


        *L = (byte)ill;
        // Example: (200, 100, 0) gives ill = 100, a squared mean of 10000 and a denominator of
        // 15600. FR = 41200/15600 ≈ 2.64, FG = 1.0, and FB ≈ -0.64, which is clamped to 0.
        double squaredMean = ill * ill;
        double denominator = ill * 256.0 - squaredMean;

        double _FR = (IR * 256.0 - squaredMean) / denominator;
        *FR = _FR;
        // Clamping negative factors to 0 loses information. In the example above, the blue channel
        // comes back from NVGRGBConvert as 100²/256 ≈ 39 rather than 0.
        if (_FR < 0) *FR = 0.0;

        double _FG = (IG * 256.0 - squaredMean) / denominator;
        *FG = _FG;
        if (_FG < 0) *FG = 0.0;

        double _FB = (IB * 256.0 - squaredMean) / denominator;
        *FB = _FB;
        if (_FB < 0) *FB = 0.0;

        return true;
    }


    /// <summary>
    /// Inverse of RGBNVGConvert: channel = L*F - (F - 1)*L²/256, which recovers the original
    /// channel exactly for an unclamped factor. Example: L = 100, FR ≈ 2.64 gives 264.1 - 1.64 *
    /// 39.06 ≈ 200. Results are truncated and capped at 255.
    /// </summary>
    internal unsafe static void NVGRGBConvert(byte L, double FR, double FG, double FB, byte* IR, byte* IG, byte* IB)
    {
        int b, g, r;

        double luminc = L;
        double lum_2 = luminc * luminc / 256.0;

        r = (int)(luminc * FR - (FR - 1) * lum_2);
        *IR = (byte)((r > 255) ? 255 : r);

        g = (int)(luminc * FG - (FG - 1) * lum_2);
        *IG = (byte)((g > 255) ? 255 : g);

        b = (int)(luminc * FB - (FB - 1) * lum_2);
        *IB = (byte)((b > 255) ? 255 : b);
    }

    /// <summary>
    /// Logarithmic scaling: returns 255 - 255*(1 - val/255)^L. Example: val = 127.5, L = 2 gives
    /// 255 - 255*0.25 = 191.25. The value 255 is moved to 254.9 so the logarithm stays finite; 0 is
    /// moved to 0.1.
    /// </summary>
    internal static double LIPScale(double val, double L)
    {
        if (val == 0) val = 0.1;
        else if (val == 255) val = 254.9;
        return 255.0 - (Math.Exp(Math.Log(1.0 - (val / 255.0)) * L)) * 255.0;
    }

    /// <summary>
    /// Logarithmic addition of grey tones: val + val2 - val*val2/255. Example: 100 and 100 give
    /// about 160.8, and two inputs below 255 give a result below 255.
    /// </summary>
    internal static double LIPAdd(double val, double val2)
    {
        return val + val2 - (val * val2) / 255.0;
    }

    /// <summary>
    /// Inverse of LIPAdd: LIPSub(LIPAdd(a, b), b) returns a, as in 160.8 minus 100 giving about
    /// 100. A subtrahend larger than val gives 0, and with both inputs at 255 the division is 0/0
    /// and yields NaN.
    /// </summary>
    internal static double LIPSub(double val, double val2)
    {
        if (val2 > val) return 0;
        return (val - val2) * 255.0 / (255.0 - val2);
    }

    internal unsafe static bool ColorFromIndexRamp(ColorLookupTable* a, int ind, byte* icr, byte* icg, byte* icb)
    {
        double R = 0, V = 0, B = 0, d;

        // d runs from 1 at index 0 down to 0 at index 255, so the ramp is read in reverse. Dark
        // blue sits at the top index and dark red at the bottom.
        d = ((255 - ind) - 0) / 255.0;
        // Bands of d: up to 0.1, blue rises from 0.6 to 1; up to 0.4, green rises; up to 0.6, blue
        // fades as red rises; up to 0.9, green falls; up to 1, red falls to 0.5. Example: index 0
        // gives (127, 0, 0) and index 255 gives (0, 0, 153).
        if (d <= 0.1) { R = 0; V = 0; B = d * 4 + 0.6; }
        else

            if (d <= 0.4) { R = 0; V = (d - 0.1) / 0.3; B = 1; }
            else

                if (d <= 0.6)
                {
                    double rap = (d - 0.4) / 0.2;
                    R = rap; V = 1; B = 1 - rap;
                }
                else

                    if (d <= 0.9) { R = 1; V = 1 - ((d - 0.6) / 0.3); B = 0; }
                    else

                        if (d <= 1) { R = 1 - (d - 0.9) * 5; V = 0; B = 0; }


        // Each channel fraction is scaled to 0..255 and truncated before it is stored.
        byte cb = (byte)(int)(R * 255);
        *icr = cb;
        *icr = (*icr <= 255) ? *icr : (byte)255;

        cb = (byte)(int)(B * 255);
        *icb = cb;
        *icb = (*icb <= 255) ? *icb : (byte)255;

        cb = (byte)(int)(V * 255);
        *icg = cb;
        *icg = (*icg <= 255) ? *icg : (byte)255;

        return true;
    }

    /// <summary>
    /// Warm ramp over indices 0–255. Below 50, red climbs to about 220; from 50 to 149, red stays
    /// at 225 while green and blue keep rising. From 150, red and green go from 225 to 255 and blue
    /// from 75 to 255, so index 255 is white.
    /// </summary>
    internal unsafe static bool ColorBandLut(ColorLookupTable* a, int ind, byte* icr, byte* icg, byte* icb)
    {
        byte g;
        int cpt, r, b, v;

        if (ind < 50)
        {
            r = (ind) * 225 / 50;
            v = (ind) * 225 / 150;
            b = (ind) / 2;
            *icr = (byte)r;
            *icg = (byte)v;
            *icb = (byte)b;
            return true;
        }
        else if (ind < 150)
        {
            r = 225;
            v = (ind) * 225 / 150;
            b = (ind) / 2;
            *icr = (byte)r;
            *icg = (byte)v;
            *icb = (byte)b;
            return true;
        }
        else
        {
            // Example: index 255 gives cpt = 105, so red and green are 30 + 225 = 255 and blue is
            // 180 + 75 = 255.
            cpt = ind - 150;
            g = (byte)(cpt * 30 / 105 + 225);
            *icr = g;
            *icg = g;
            *icb = (byte)(cpt * 180 / 105 + 75);

            return true;
        }
    }

    /// <summary>
    /// Four 64-wide segments: black to magenta, magenta to cyan, cyan to yellow, and yellow to
    /// black at 256. At the shared boundaries 128 and 192, the later block overwrites the earlier
    /// one with the same colour. Above 256 no branch runs, and the outputs keep whatever the caller
    /// left in them.
    /// </summary>
    internal unsafe static bool ColorTriRamp(ColorLookupTable* a, int ind, byte* icr, byte* icg, byte* icb)
    {
        byte xVal, vf, nf;
        if (ind <= 64)
        {
            vf = (byte)((ind) * 255 / 64);
            *icb = vf; *icr = vf; *icg = (byte)0;
        }
        else
            if ((ind >= 64) && (ind <= 128))
            {
                vf = (byte)((ind - 64) * 255 / 64);
                *icg = vf;
                *icr = (byte)(255 - vf);
                *icb = (byte)255;
            }

        if ((ind >= 128) && (ind <= 192))
        {
            vf = (byte)((ind - 128) * 255 / 64);
            *icr = vf;
            *icb = (byte)(255 - vf);
            *icg = (byte)255;
        }

        if ((ind >= 192) && (ind <= 256))
        {
            // Falls from 255 at index 192 to 0 at index 256, with red and green equal and blue at
            // 0.
            xVal = (byte)((192 - ind) * 255 / 64 + 255);
            *icr = xVal; *icg = xVal; *icb = (byte)0;
        }

        return true;
    }

    /// <summary>
    /// Succeeds only if the file can be opened for reading with FileShare.None, so any other open
    /// handle makes it return false. A missing file or missing permission also returns false, as
    /// does any other exception. The handle is closed again straight away.
    /// </summary>
    internal static bool FileIsAccessible(string fn)
    {
        FileStream fs = null;
        FileInfo fileInfo = new FileInfo(fn);
        try
        {
            fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch (Exception ex)
        {
            if (fs != null) fs.Close();
            return false;
        }
        fs.Close();
        return true;
    }

    /// <summary>
    /// Turns any exception from LoadF2CX_2 into false; otherwise returns its result. The two
    /// wrappers below do the same for their _2 methods.
    /// </summary>
    internal unsafe static bool LoadF2CX(string fn, CompXHandle* I)
    {
        try
        {
            return LoadF2CX_2(fn, I);
        }
        catch (Exception ex)
        { return false; }
    }

    internal unsafe static bool LoadRGBF2UC(string fn, ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, ByteHandle* I)
    {
        try
        {
            return LoadRGBF2UC_2(fn, IR, IG, IB, I);
        }
        catch (Exception ex)
        { return false; }

    }

    internal unsafe  static bool SaveRGBF2UC(ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, string fn)
    {

        try
        {
            return SaveRGBF2UC_2(IR, IG, IB, fn);
        }
        catch (Exception ex)
        { return false; }
    }

    /// <summary>
    /// Returns null when the file does not exist, has no frames, or hits an argument or I/O error.
    /// TIFF files are decoded with WPF, preserving the pixel format, and only the first frame is
    /// used.
    /// </summary>
    internal static System.Drawing.Bitmap GetBitmap(string fnIN)
    {
        System.Drawing.Bitmap img = null;
        if (!System.IO.File.Exists(fnIN))
        {
            return img;
        }

        System.IO.FileStream IN = null;

        try
        {
            IN = System.IO.File.Open(fnIN, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

            try
            {
                var tiff = new System.Windows.Media.Imaging.TiffBitmapDecoder(IN, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);

                if (tiff.Frames.Count < 1)
                {
                    IN.Close();
                    return img;
                }

                System.Windows.Media.Imaging.BitmapSource im = tiff.Frames[0];

                // The frame is re-encoded as PNG in memory so that GDI+ can build a Bitmap from
                // it. ims is left open because a GDI+ Bitmap keeps reading from its source stream.
                System.IO.MemoryStream ims = new System.IO.MemoryStream();
                System.Windows.Media.Imaging.BitmapEncoder pngEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();

                pngEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(im));
                pngEncoder.Save(ims);

                ims.Seek(0, System.IO.SeekOrigin.Begin);
                img = new System.Drawing.Bitmap(ims);
                IN.Close();

            }
            catch (System.IO.FileFormatException ex)
            {
                // GDI+ reads the file again from its start, from a copy in memory that stays with
                // the bitmap, as ims does above.
                img = new System.Drawing.Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fnIN)));
                IN.Close();
            }

        }
        catch (System.ArgumentException ex)
        {
            IN?.Close();
            return img;
        }
        catch (System.IO.IOException ex)
        {
            IN?.Close();
            return img;
        }
        catch (System.OutOfMemoryException ex)
        {
            IN.Close();
        }
        catch (System.IO.FileFormatException ex)
        {
            IN.Close();
            return img;
        }
        return img;
    }

    internal unsafe static bool BmpFileToFloatPlanes(string fnIN, ByteHandle* IM, ByteHandle* IR, ByteHandle* IG, ByteHandle* IB)
    {

        // A missing file returns false. Errors from opening or decoding are not caught here, so
        // they reach the caller as exceptions.
        if (!System.IO.File.Exists(fnIN))
            return false;

        // FileShare.ReadWrite lets the read succeed while another process keeps the file open for
        // writing.
        // The stream stays open until the pixels are read, and both are released on return.
        using System.IO.FileStream IN = System.IO.File.Open(fnIN, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
        using var OO = new System.Drawing.Bitmap(IN);

        // The result is whatever BmpToF2UC reports for splitting the bitmap into the four planes.
        return BmpToF2UC(OO, IM, IR, IG, IB);
    }


    /// <summary>
    /// Fills entries 0–255 with opaque greys (i, i, i) in the palette passed in and returns that
    /// same object. A palette with fewer than 256 entries throws IndexOutOfRangeException.
    /// </summary>
    internal static System.Drawing.Imaging.ColorPalette GetBmpGrayScalePalette(System.Drawing.Imaging.ColorPalette pal)
    {
        int cp = 0;
        do
        {
            pal.Entries[cp] = System.Drawing.Color.FromArgb(255, cp, cp, cp);
            cp++;
        }
        while (cp < 256);
        return pal;
    }

    /// <summary>
    /// Builds a bitmap from the three planes with F2UCToBmp and writes it as BMP. F2UCToPng and
    /// SaveFloatPlanesAsTif follow the same steps with PNG and TIFF.
    /// </summary>
    internal unsafe static bool SaveFloatPlanesAsBmp(ByteHandle* TR, ByteHandle* TG, ByteHandle* TB, string fn)
    {
        try
        {
            using var xx = F2UCToBmp(TR, TG, TB);

            // FileMode.Create replaces any existing file. Any failure while converting or writing
            // returns false, with the file and the bitmap released.
            using System.IO.FileStream OUT = new System.IO.FileStream(fn, System.IO.FileMode.Create);
            xx.Save(OUT, System.Drawing.Imaging.ImageFormat.Bmp);
            OUT.Close();

        }
        catch (Exception ex)
        { return false; }
        return true;
    }


    internal unsafe static bool F2UCToPng(ByteHandle* TR, ByteHandle* TG, ByteHandle* TB, string fn)
    {
        try
        {
            using var xx = F2UCToBmp(TR, TG, TB);

            using System.IO.FileStream OUT = new System.IO.FileStream(fn, System.IO.FileMode.Create);
            xx.Save(OUT, System.Drawing.Imaging.ImageFormat.Png);
            OUT.Close();

        }
        catch (Exception ex)
        { return false; }
        return true;

    }


    internal unsafe static bool SaveFloatPlanesAsTif(ByteHandle* TR, ByteHandle* TG, ByteHandle* TB, string fn)
    {
        try
        {
            using var xx = F2UCToBmp(TR, TG, TB);

            using System.IO.FileStream OUT = new System.IO.FileStream(fn, System.IO.FileMode.Create);
            xx.Save(OUT, System.Drawing.Imaging.ImageFormat.Tiff);
            OUT.Close();

        }
        catch (Exception ex)
        { return false; }
        return true;
    }


    /// <summary>
    /// Single-plane form: the one-argument F2UCToBmp builds the bitmap, so the existing comment on
    /// replacement and failure handling applies here too.
    /// </summary>
    internal unsafe static bool SaveFloatPlaneAsBmp(ByteHandle* TR, string fn)
    {
        try
        {
            using var xx = F2UCToBmp(TR);

            using System.IO.FileStream OUT = new System.IO.FileStream(fn, System.IO.FileMode.Create);
            xx.Save(OUT, System.Drawing.Imaging.ImageFormat.Bmp);
            OUT.Close();

        }
        catch (Exception ex)
        { return false; }
        return true;
    }


    /// <summary>
    /// Type 310 treats the data as three colour volumes and renders each into its own plane. Any
    /// other type renders the single volume VOL into all three planes. Both paths then recolour the
    /// planes through CLUT, and the method returns true whatever the inner calls report.
    /// </summary>
    internal unsafe static bool F3UCPourAffichage(int Type, ColorLookupTable* CLUT, ByteBlock* VOL, ByteBlock* VOLR, ByteBlock* VOLG, ByteBlock* VOLB, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scale, int fAcc)
    {
        if (Type == 310)
        {
            F3UCPourAffichage(VOLR, IMR, WB, HB, Plan3D, Axe3D, decalX, decalY, scale, fAcc);
            F3UCPourAffichage(VOLG, IMG, WB, HB, Plan3D, Axe3D, decalX, decalY, scale, fAcc);
            F3UCPourAffichage(VOLB, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scale, fAcc);
            RGBColorisationF2UC(CLUT, IMR, IMG, IMB);
            return true;
        }
        else
        {
            F3UCPourAffichage(VOL, IMR, IMG, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scale, fAcc);
            RGBColorisationF2UC(CLUT, IMR, IMG, IMB);
            return true;
        }
    }


    /// <summary>
    /// Same dispatch as above, with separate horizontal and vertical scale factors.
    /// </summary>
    internal unsafe static bool F3UCPourAffichage(int Type, ColorLookupTable* CLUT, ByteBlock* VOL, ByteBlock* VOLR, ByteBlock* VOLG, ByteBlock* VOLB, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scalew, double scaleh, int fAcc)
    {
        if (Type == 310)
        {
            F3UCPourAffichage(VOLR, IMR, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            F3UCPourAffichage(VOLG, IMG, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            F3UCPourAffichage(VOLB, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            RGBColorisationF2UC(CLUT, IMR, IMG, IMB);
            return true;
        }
        else
        {
            F3UCPourAffichage(VOL, IMR, IMG, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            RGBColorisationF2UC(CLUT, IMR, IMG, IMB);
            return true;
        }
    }


    /// <summary>
    /// Same dispatch without a lookup table: the rendered planes are left as they are, with no
    /// colorisation step.
    /// </summary>
    internal unsafe static bool F3UCPourAffichage(int Type, ByteBlock* VOL, ByteBlock* VOLR, ByteBlock* VOLG, ByteBlock* VOLB, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scalew, double scaleh, int fAcc)
    {
        if (Type == 310)
        {
            F3UCPourAffichage(VOLR, IMR, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            F3UCPourAffichage(VOLG, IMG, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            F3UCPourAffichage(VOLB, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            return true;
        }
        else
        {
            F3UCPourAffichage(VOL, IMR, IMG, IMB, WB, HB, Plan3D, Axe3D, decalX, decalY, scalew, scaleh, fAcc);
            return true;
        }
    }


    /// <summary>
    /// Passes IM as the red, green and blue source, so a single grey plane goes through the
    /// three-channel display path and CLUT.
    /// </summary>
    internal unsafe static bool F2UCPourAffichage(ByteHandle* IM, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, ColorLookupTable* CLUT, int decalX, int decalY, double s, int fact)
    {
        return F2UCPourAffichage(IM, IM, IM, IMR, IMG, IMB, WB, HB, CLUT, decalX, decalY, s, fact);
    }


    /// <summary>
    /// Same as above, with separate horizontal and vertical scale factors.
    /// </summary>
    internal unsafe static bool F2UCPourAffichage(ByteHandle* IM, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, ColorLookupTable* CLUT, int decalX, int decalY, double sw, double sh, int fact)
    {
        return F2UCPourAffichage(IM, IM, IM, IMR, IMG, IMB, WB, HB, CLUT, decalX, decalY, sw, sh, fact);
    }

    /// <summary>
    /// Draws a one-pixel dark outline by offsetting the text left, right, up and down, then draws
    /// light text on top. This keeps the label readable on both light and dark backgrounds. The
    /// light pass must come last so that it covers the outline's centre.
    /// </summary>
    internal static bool DrawShadowedText(System.Drawing.Graphics g, string str, System.Drawing.Font Ft, int alpha, int cx, int cy)
    {
        System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, 30, 30, 30));

        g.DrawString(str, Ft, b, cx - 1, cy);
        g.DrawString(str, Ft, b, cx + 1, cy);
        g.DrawString(str, Ft, b, cx, cy - 1);
        g.DrawString(str, Ft, b, cx, cy + 1);
        b.Dispose();

        b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, 235, 235, 235));
        g.DrawString(str, Ft, b, cx, cy);
        b.Dispose();
        return true;
    }

    internal static bool DrawTwoToneLine(System.Drawing.Graphics g, float x1, float y1, float x2, float y2, int t)
    {
        using System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(200, 235, 235, 235), t);
        using System.Drawing.Pen sh = new System.Drawing.Pen(System.Drawing.Color.FromArgb(150, 30, 30, 30), t + 2);

        // The dark pen is two units wider and drawn first, so a dark border about one unit wide
        // stays visible on each side of the light line.
        g.DrawLine(sh, x1, y1, x2, y2);
        g.DrawLine(pen, x1, y1, x2, y2);
        return true;
    }

    /// <summary>
    /// Draws only the light dashed line, with no dark border, at thickness t.
    /// </summary>
    internal static bool DrawDashedLine2(System.Drawing.Graphics g, float x1, float y1, float x2, float y2, int t)
    {
        using System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(200, 235, 235, 235), t);
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        g.DrawLine(pen, x1, y1, x2, y2);
        return true;
    }

}
