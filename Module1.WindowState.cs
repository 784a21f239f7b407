/*
 * Keeps the view state of the window in static fields: mode, frame size WPB by HPB, zoom, offsets,
 * the reduction factor fAcc, the two source bitmaps and BMPShow. InterpolationToShowINE reads
 * those fields and, through RenderView, CopyToBitmap and ToBitmap, paints BMPData0 and BMPData1
 * into BMPShow. Alongside sit helpers for C strings, the program folders, a type check of data 0,
 * saving and restoring the visibility of a TRGUI list, and setting up a numeric selector from a
 * PARAMMODULEOBJ. HideAllTRGUI and ShowAllTRGUI share a byte buffer, so each show must follow a
 * hide on the same list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    //*******************************
    //*******STATE OF THE WINDOW*****
    //*******************************
    internal static int modeshow = 1; // 1 data, 2 second data, 3 side by side, 4 split, 5 split swapped, 6 blend
    /// <summary>
    /// WPB and HPB are the frame size in screen pixels. InterpolationToShowINE divides them by fAcc
    /// with integer division, so WPB 1027 with fAcc 2 gives a BMPShow 513 pixels wide.
    /// </summary>
    internal static int WPB = 1027;
    internal static int HPB = 768;
    /// <summary>
    /// scale and scaleh are the horizontal and vertical zoom in screen pixels per data pixel.
    /// RenderView divides by them, so neither may be zero.
    /// </summary>
    internal static double scale = 1.0;
    internal static double scaleh = 1.0;
    /// <summary>
    /// decalX and decalY place the data origin on screen in full-frame pixels. With scale 2 and
    /// decalX 10, screen x 15 maps to data column floor((15 + 0.5 - 10) / 2) = 2.
    /// </summary>
    internal static double decalX;
    internal static double decalY;
    internal static double vscale;
    internal static double vscaleh;
    internal static int vX;
    internal static int vY;
    internal static double scaleMIN = 0.05;
    internal static double scaleMAX = 40.0;
    internal static int MouseX;
    internal static int MouseY;
    internal static int MouseXold;
    internal static int MouseYold;
    internal static int TypeData0 = -1;
    internal static int TypeData1 = -1;
    internal static int WIM0;
    internal static int HIM0;
    internal static int WIM1;
    internal static int HIM1;
    internal static int X0C;
    internal static int X1C;
    internal static int Y0C;
    internal static int Y1C;
    /// <summary>
    /// pos12 is the split point of modes 4 and 5 as a fraction of WPB; 0.5 with WPB 1027 puts the
    /// split at column (int)513.5 = 513.
    /// </summary>
    internal static double pos12 = 0.5;
    internal static bool updatepos12;
    /// <summary>
    /// InterpolationToShowINE treats any fAcc below 1 as 1.
    /// </summary>
    internal static int fAcc = 1;
    internal static int LimitNbItem = -1;
    internal static bool DoCorrectMouseX;
    internal static bool Graphicmodeshow45likeimage;
    internal static bool ImageMove;
    internal static bool ImageScale;
    internal static bool ImageScaleCorrection = true;
    internal static bool TRGUIisVisible = true;
    internal static bool TRGUIMODisVisible;
    internal static bool TRGUIHEAMODisVisible = true;
    internal static int GUIModulePosX0 = -150;
    internal static int GUIModulePosY = 120;
    internal static int GUIModuleLimitX0 = -320;
    internal static int GUIModuleLimitY0 = 80;
    internal static int GUIModuleLimitY1 = 80;
    internal static bool GUIModuleMove;
    internal static int GUIHeaderModulesPosX0 = -200;
    internal static int GUIHeaderModulesPosY = 100;
    internal static int GUIHeaderModulesLimitX0 = -320;
    internal static int GUIHeaderModulesLimitY0 = 80;
    internal static int GUIHeaderModulesLimitY1 = 80;
    internal static bool GUIHeaderModulesMove;
    internal static bool HelpImageOK;
    internal static bool IsStart = true;
    internal static bool BatchMode;
    internal static bool BaMBatchModeMosaic;
    internal static bool VisualizationUnderGUI;
    internal static bool ModeExpert;
    internal static bool MemHeaderModulesStopMouseScale;
    internal static bool MemHeaderModulesForceDecimalDotPAR;
    // C strings, as the native half reads them.
    internal static sbyte* MemHeaderModulesPathChar = CString("");
    internal static sbyte* MemFileNameData0 = CString("");
    internal static sbyte* MemDirData0 = CString("");
    internal static sbyte* MemFileNameFullData0 = CString("");
    // The data on screen (data 0 and the second data 1) and what PaintINE paints, at 1/fAcc of the frame.
    internal static Bitmap BMPData0;
    internal static Bitmap BMPData1;
    internal static Bitmap BMPShow;

    internal const long superF3DTmodulus = 0x0FFFFFFF;

    /// <summary>
    /// Marshal.StringToHGlobalAnsi makes a null-terminated copy of s in the ANSI code page. The
    /// memory is unmanaged and stays valid until released with Marshal.FreeHGlobal, and characters
    /// absent from that code page do not survive the conversion.
    /// </summary>
    internal static sbyte* CString(string s)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(s).ToPointer();
    }

    /// <summary>
    /// The program's folder, without a trailing separator.
    /// </summary>
    internal static string GetDir()
    {
        // TrimEnd removes every trailing slash or backslash, so C:\App\ becomes C:\App and
        // GetTempDir can add its own separator.
        return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
    }

    internal static string GetTempDir()
    {
        // The result ends with a backslash, so a file name can be appended directly.
        return GetDir() + "\\Temp\\";
    }

    /// <summary>
    /// An empty TypeIN needs no data; otherwise one of its '|' separated codes must be TypeData0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Data0Compatible(string TypeIN)
    {
        // The empty check comes first, so an empty TypeIN passes even while TypeData0 is still -1.
        if (TypeIN == "") return true;
        List<string> codes = new List<string>();
        SeparateStringWithSeparator(TypeIN, ref codes);
        // TypeData0 at its initial -1 never matches, even if TypeIN lists -1. With TypeData0 5,
        // "2|5" passes and "2|50" fails, because codes compare as whole strings.
        return TypeData0 != -1 && codes.Contains(TypeData0.ToString());
    }

    /// <summary>
    /// MarshalAs U1 makes the returned bool one byte when the method is called through interop;
    /// ordinary managed calls are unaffected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HideAllTRGUI(List<TRGUI> tabTRGUI, ByteSpan* tab, bool* isVisible)
    {
        // Writes 1 or 0 into tab at each TRGUI's index before hiding it, so tab needs room for
        // tabTRGUI.Count bytes. Calling this twice in a row overwrites the saved flags with zeros,
        // and a following ShowAllTRGUI then leaves every TRGUI hidden.
        for (int i = 0; i < tabTRGUI.Count; i++)
        {
            *GetByteAtOffset(tab, i) = (byte)(tabTRGUI[i].GetVisible() ? 1 : 0);
            tabTRGUI[i].SetVisible(false);
        }
        *isVisible = false;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShowAllTRGUI(List<TRGUI> tabTRGUI, ByteSpan* tab, bool* isVisible)
    {
        // Restores each TRGUI from the byte at its index, so the list must keep the order and
        // count it had at HideAllTRGUI.
        for (int i = 0; i < tabTRGUI.Count; i++)
        {
            tabTRGUI[i].SetVisible(*GetByteAtOffset(tab, i) != 0);
        }
        *isVisible = true;
        return true;
    }

    internal static bool InitModuleTRGUINUD(TRGUINumericalSelection gui, PARAMMODULEOBJ POBJ, PictureBox PB, int posX, int posY, bool centerX, bool centerY)
    {
        gui.SetText(POBJ.Name);
        gui.SetX(posX);
        gui.SetY(posY);
        gui.SetcenterscreenX(centerX);
        gui.SetcenterscreenY(centerY);
        gui.SetDesc(POBJ.Desc);
        gui.SetId(POBJ.Id);
        if (!POBJ.NUDXpos) gui.SetForceMaJAff(true);
        gui.TOUCHMODE = false;
        gui.Periodic = POBJ.NUDperiodic;
        gui.IncrIsLinear = POBJ.NUDlineaire;
        gui.SetAff(PB);

        // An automatic bound follows a value that lies beyond it.
        double val = GetDoubleFromStr(POBJ.Value);
        double min = POBJ.NUDmin;
        double max = POBJ.NUDmax;
        // For example, NUDmin 0 with NUDautomin set and a value of -3 gives a range starting at
        // -3. Without the auto flags, the bounds go to Init as given.
        if (POBJ.NUDautomin && val < min) min = val;
        if (POBJ.NUDautomax && val > max) max = val;

        // Init runs with DoACTIONVALCHANGED false, and the flag is set to true afterwards whatever
        // it was before the call.
        gui.DoACTIONVALCHANGED = false;
        // An NUDincr of zero or less selects the Init overload without an increment.
        if (POBJ.NUDincr > 0) gui.Init(val, min, max, POBJ.NUDnbdec, POBJ.NUDincr);
        else gui.Init(val, min, max, POBJ.NUDnbdec);
        gui.DoACTIONVALCHANGED = true;

        return true;
    }

    //*******************************
    //********ALG**SHOW*************
    //*******************************

    /// <summary>
    /// Renders into BMPShow, at 1/fAcc of the WPB x HPB frame, what the current modeshow shows: screen
    /// pixel x shows data pixel floor((x + 0.5 - decalX) / scale), nearest neighbour.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InterpolationToShowINE()
    {
        // W and H never drop below 1, so even a tiny frame gets a 1 by 1 bitmap. WPB 1027 with
        // fAcc 3 gives W = 342.
        int acc = fAcc < 1 ? 1 : fAcc;
        int W = Math.Max(1, WPB / acc);
        int H = Math.Max(1, HPB / acc);
        // BMPShow is reused while its size matches and replaced only when fAcc or the frame size
        // changes.
        if (BMPShow == null || BMPShow.Width != W || BMPShow.Height != H)
            BMPShow = new Bitmap(W, H, PixelFormat.Format32bppArgb);
        int p = (int)(WPB * pos12);
        // dst starts as all zeros, so every pixel that no view covers is 0x00000000, fully
        // transparent black.
        int[] dst = new int[W * H];
        switch (modeshow)
        {
            case 2: RenderView(dst, W, H, acc, BMPData1, 0, WPB, 0); break;
            case 3:
                // The left half shows data 0. The right half shows data 1 with its origin shifted
                // by WPB / 2, so both appear with the same zoom and offset inside their halves.
                // With WPB 1027 the halves are [0, 513) and [513, 1027).
                RenderView(dst, W, H, acc, BMPData0, 0, WPB / 2, 0);
                RenderView(dst, W, H, acc, BMPData1, WPB / 2, WPB, WPB / 2);
                break;
            case 4:
                // Both views use shift 0, so the two images share one mapping, and column p only
                // decides which one is seen on each side.
                RenderView(dst, W, H, acc, BMPData0, 0, p, 0);
                RenderView(dst, W, H, acc, BMPData1, p, WPB, 0);
                break;
            case 5:
                RenderView(dst, W, H, acc, BMPData1, 0, p, 0);
                RenderView(dst, W, H, acc, BMPData0, p, WPB, 0);
                break;
            case 6:
                int[] dst2 = new int[W * H];
                // Both data are rendered over the full width, into separate buffers, before the
                // blend.
                RenderView(dst, W, H, acc, BMPData0, 0, WPB, 0);
                RenderView(dst2, W, H, acc, BMPData1, 0, WPB, 0);
                // The blend keeps the alpha already in BMPShow, so data 0 is copied there first.
                CopyToBitmap(dst, BMPShow);
                AlphaBlendingBMP32ARGB(ref BMPShow, ToBitmap(dst, W, H), ToBitmap(dst2, W, H), 128);
                // Returning here skips the final copy, so BMPShow keeps what the blend wrote.
                return true;
            // Mode 1, and any value other than 2 to 6, shows data 0.
            default: RenderView(dst, W, H, acc, BMPData0, 0, WPB, 0); break;
        }
        CopyToBitmap(dst, BMPShow);
        return true;
    }

    /// <summary>
    /// Fills the screen columns [x0, x1) of dst with src, the data origin shifted right by shift.
    /// </summary>
    static void RenderView(int[] dst, int W, int H, int acc, Bitmap src, int x0, int x1, int shift)
    {
        // A null source leaves dst untouched.
        if (src == null) return;
        int SW = src.Width, SH = src.Height;
        // LockBits in Format32bppArgb hands back pixels in that format whatever the source format
        // is. The whole buffer is copied out before UnlockBits, so the loops below read only the
        // managed copy.
        BitmapData bd = src.LockBits(new Rectangle(0, 0, SW, SH), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        int[] srcPixels = new int[bd.Stride / 4 * SH];
        Marshal.Copy(bd.Scan0, srcPixels, 0, srcPixels.Length);
        int srcStride = bd.Stride / 4;
        src.UnlockBits(bd);
        // The column mapping is the same for every row, so it is computed once per screen column;
        // -1 marks a column outside [x0, x1) or off the source.
        int[] col = new int[W];
        for (int u = 0; u < W; u++)
        {
            // Each output pixel samples the left edge of its acc-wide block, so with acc 2, u = 10
            // reads screen x 20.
            int x = u * acc;
            col[u] = -1;
            if (x < x0 || x >= x1) continue;
            // In the right half of mode 3 with shift 513, decalX 0 and scale 1, screen x 600 gives
            // floor(87.5) = 87.
            int ix = (int)Math.Floor((x - shift + 0.5 - decalX) / scale);
            if (ix >= 0 && ix < SW) col[u] = ix;
        }
        for (int v = 0; v < H; v++)
        {
            // Rows use decalY and scaleh and never a shift, so views placed side by side share the
            // same rows.
            int iy = (int)Math.Floor((v * acc + 0.5 - decalY) / scaleh);
            if (iy < 0 || iy >= SH) continue;
            for (int u = 0; u < W; u++)
                if (col[u] >= 0) dst[v * W + u] = srcPixels[iy * srcStride + col[u]];
        }
    }

    /// <summary>
    /// Copies row by row, stepping by bd.Stride in the bitmap and by Width in px. px must hold at
    /// least Width * Height values, laid out row after row.
    /// </summary>
    static void CopyToBitmap(int[] px, Bitmap b)
    {
        BitmapData bd = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        for (int v = 0; v < b.Height; v++)
            Marshal.Copy(px, v * b.Width, bd.Scan0 + v * bd.Stride, b.Width);
        b.UnlockBits(bd);
    }

    /// <summary>
    /// Wraps a pixel array in a new 32bpp ARGB bitmap of W by H for the blend.
    /// </summary>
    static Bitmap ToBitmap(int[] px, int W, int H)
    {
        Bitmap b = new Bitmap(W, H, PixelFormat.Format32bppArgb);
        CopyToBitmap(px, b);
        return b;
    }
}
