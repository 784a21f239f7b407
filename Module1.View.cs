/*
 * Static helpers on Module1 that hold the viewer's layout, zoom and drawing logic, all working
 * through shared static state rather than return values. The display mode (modeshow) together with
 * the split ratio pos12 and the panel width WPB decides where each of the two graphics sits. That
 * placement drives the separator drawing, the mouse-to-graphic hit tests and the per-graphic mouse
 * correction. ScaleToFitINE or ScaleToOneINE resets the view transform (decalX, decalY, scale,
 * scaleh), which ComputeImageMove and ComputeImageScale then change step by step from mouse
 * deltas. The rest checks file extensions, builds save-dialog filters, paints the buffered image
 * and overlays, and configures the DrawOnPictureBox tools.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

internal partial class Module1
{
    //*******************************
    //*******MENU & APPLICATION******
    //*******************************
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HideShowAllTRGUI(List<TRGUI> tabTRGUI, ByteSpan* tab, bool* isVisible)
    {
        // Toggles on the current flag, which is read through the pointer and passed on unchanged
        // to whichever routine runs.
        if (!*isVisible)
        {
            return ShowAllTRGUI(tabTRGUI, tab, isVisible);
        }
        else
        {
            return HideAllTRGUI(tabTRGUI, tab, isVisible);
        }
    }

    
    //*******************************
    //*******MD0****MD1*************
    //*******LOAD & SAVE************
    //*******************************
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ChargerDataConnu(string fn)
    {
        // Unreadable files are rejected before the extension is checked.
        if (!FileIsAccessible(fn)) return false;
        string ext = System.IO.Path.GetExtension(fn);
        // Lowercasing makes the test case-insensitive, so ".PNG" and ".png" both pass; a name with
        // no extension gives an empty string and returns false.
        ext = ext.ToLower();
        bool bOk = false;
        if ((ext==".bmp")||(ext==".png")||(ext==".jpg")||(ext==".jpeg")) bOk = true;
        if ((ext==".tif")||(ext==".tiff")) bOk = true;
        bOk = (ext==".fda") || bOk;
        if ((ext==".cur") || (ext == ".arw") || (ext == ".txt") || (ext == ".csv")) bOk = true;
        return bOk;
    }

    internal static string SaveFileDialogFilter()
    {
   
        // Builds a file-dialog filter of "label|pattern" pairs for the graphic shown: modeshow 1
        // reads TypeData0, 2 reads TypeData1, and any other mode offers only a PNG capture.
        if (modeshow==1)
        {
            // Any type below 200 offers only CUR and PNG; at 200 and above the list starts with
            // FDA and PNG.
            if (TypeData0<200)
            {
                return "CUR|*.cur|PNG(capture)|*.png";
            }
            string a = "FDA|*.fda|PNG(capture)|*.png";
            // For example, TypeData0 210 gives "FDA|*.fda|PNG(capture)|*.png|BMP|*.bmp|TIF|*.tif",
            // while 301 gives FDA, PNG and TIF with no BMP.
            if ((TypeData0==210)||(TypeData0==200))
            {
                a += "|BMP|*.bmp";
            }
            if ((TypeData0==210)||(TypeData0==200)||(TypeData0==201)||(TypeData0==202))
            {
                a += "|TIF|*.tif";
            }
            // This test cannot match the same value as the one above, so TIF is appended at most
            // once.
            if ((TypeData0 == 300) || (TypeData0 == 301) || (TypeData0 == 302))
            {
                a += "|TIF|*.tif";
            }
            return a;
        }
        else
        {
            if (modeshow == 2)
            {
                if (TypeData1 < 200)
                {
                    return "CUR|*.cur|PNG(capture)|*.png";
                }
                string a = "FDA|*.fda|PNG(capture)|*.png";
                if ((TypeData1 == 210)||(TypeData1==200))
                {
                    a += "|BMP|*.bmp";
                }
                if ((TypeData1 == 210) || (TypeData1 == 200) || (TypeData1 == 201) || (TypeData1 == 202))
                {
                    a += "|TIF|*.tif";
                }
                if ((TypeData1 == 300) || (TypeData1 == 301) || (TypeData1 == 302))
                {
                    a += "|TIF|*.tif";
                }
                return a;
            }
            else
            {
                return "PNG(capture)|*.png";
            }
        }
    }

    //*******************************
    //************MD0****************
    //*******INTERFACE LIMIT 0*******
    //*******************************
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SeparationLine(Graphics g, int W, int FH)
    {
        // In modes 4 and 5 the separator sits at the movable split W*pos12 and is drawn as two
        // segments, 80 px to FH/4 and 3FH/4 to FH-80, leaving the middle half open. For example,
        // W=1000 and pos12=0.3 put it at x=300.
        if ((modeshow==4)||(modeshow==5))
        {
            int p = (int)(W * pos12);
            using Pen MyPen2 = new Pen(Color.FromArgb(200, 235, 235, 235), 2);
            MyPen2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawLine(MyPen2, (float)p, (float)80, (float)p, (float)(FH / 4));
            using Pen MyPen1 = new Pen(Color.FromArgb(200, 235, 235, 235), 2);
            MyPen1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawLine(MyPen1, (float)p, (float)(FH * 3 / 4), (float)p, (float)(FH - 80));
            return true;
        }
        else
        {
            // Mode 3 uses a fixed separator at the half width, spanning 80 px below the top to 80
            // px above the bottom.
            if (modeshow==3)
            {
                using Pen MyPen = new Pen(Color.FromArgb(200, 235, 235, 235), 2);
                MyPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                float p = (float)(W / 2);
                g.DrawLine(MyPen, p, (float)80, p, (float)(FH-80));
                return true;
            }
        }
        // No separator exists in other modes; false tells the caller nothing was drawn.
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool MaJpos12(int W,int x)
    {
        // Guards the division by W and limits updates to the split modes 4 and 5.
        if (W<=0) return false;
        if (modeshow<4) return false;
        if (modeshow>5) return false;
        if (updatepos12)
        {
            // The split follows the mouse as a fraction of the width, kept within 0.1..0.9 so
            // neither side can collapse. For example, x=40 with W=800 gives 0.05, which is raised
            // to 0.1.
            pos12 = (double)x/W;
            if (pos12<0.1) pos12 = 0.1;
            if (pos12>0.9) pos12 = 0.9;
            return true;
        }
        return false;
    }

    internal static int GraphicCorrectMouseX(int GraphicNb)
    {
        // po is the pixel x of the split in modes 4 and 5.
        int po = (int)(WPB * pos12);
        // Converts MouseX to coordinates local to the given graphic. In mode 3 graphic 2 begins at
        // WPB/2, so with WPB=1000, MouseX 700 becomes 200.
        if (modeshow==3)
        {
            if (GraphicNb == 1) return MouseX;
            return (MouseX-WPB/2);
        }
        if ((modeshow == 4) && (GraphicNb == 1)) return MouseX;
        // When the split graphics are not drawn like an image, the graphic placed right of the
        // split gets MouseX-po: graphic 2 in mode 4 and graphic 1 in mode 5. Every other case
        // keeps MouseX unchanged.
        if (!Graphicmodeshow45likeimage)
        {
            if (modeshow==4)
            {
                if (GraphicNb!=1)
                {
                    return (MouseX - po);
                }
            }
            else
            {
                if (modeshow==5)
                {
                    if (GraphicNb==1) return (MouseX-po);
                }
            }
        }
        else
        {
            if ((modeshow == 4) && (GraphicNb != 1)) return MouseX;
            if ((modeshow == 5) && (GraphicNb == 1)) return MouseX;
        }
        return MouseX;
    }

    
    //*******************************
    //************MD0********************
    //********ALG**TX & TY & Scale*******
    //*******************************

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InterpolationCubicToShowINE()
    {
        InterpolationToShowINE();
        return InterpolationToShowINE();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ScaleToFitINE(int _WPB,int _HPB)
    {
        //According to window size and image mode, but image size too
        //and eventually some Graphic informations (WIM0 & WIM1 & HIM0 & ...)

        int WScaleToFit = WIM0, HScaleToFit = HIM0;
        // Picks the content size and available width to fit. Mode 2 uses graphic 1's size. Modes 3
        // and up use the larger of both sizes, so both fit under one scale. Mode 3 also halves the
        // width because the graphics sit side by side.
        int WPBScaleToFit = _WPB;

        if (modeshow==2) //only second graphic
        {
            WScaleToFit = WIM1; 
            HScaleToFit = HIM1;
        }
        else
        {
            if (modeshow==3) //two graphics connected
            {
                WScaleToFit = WIM0>WIM1?WIM0:WIM1;
                HScaleToFit = HIM0>HIM1?HIM0:HIM1;
                WPBScaleToFit = _WPB/2;
            }
            else
            {
                if (modeshow>=4) //modeshow45 (two graphics isolated)
                {
                    WScaleToFit = WIM0>WIM1?WIM0:WIM1;
                    HScaleToFit = HIM0>HIM1?HIM0:HIM1;
                }
            }
        }

        //====
        float maxscaleX = (float)((int)((float)WPBScaleToFit*0.9)) / (float)WScaleToFit;
        // Fits into 90% of the area and takes the smaller axis scale. For example, a 1000x600
        // panel with a 2000x500 image gives 900/2000=0.45 and 540/500=1.08, so the scale is 0.45.
        float maxscaleY = (float)((int)((float)_HPB*0.9)) / (float)HScaleToFit;

        float maxscale = maxscaleX;
        if (maxscaleY<maxscaleX)
        {
            maxscale = maxscaleY;
        }
        // The fit is clamped to the same scaleMIN..scaleMAX range that ComputeImageScale enforces.
        if (maxscale<scaleMIN) maxscale = (float)scaleMIN;
        if (maxscale>scaleMAX) maxscale = (float)scaleMAX;

        // Centres the scaled content. In the example, decalX=(1000-900)/2=50 and
        // decalY=(600-225)/2=187.5. Both axis scales are set equal.
        decalX = ((double)WPBScaleToFit - ((double)WScaleToFit * maxscale)) / 2.0;
        decalY = ((double)_HPB - ((double)HScaleToFit * maxscale)) / 2.0;
        scale = maxscale;
        scaleh = maxscale;

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ScaleToOneINE(int _WPB, int _HPB)
    {
        // Uses the same per-mode choice of size and width as ScaleToFitINE, but at a scale of 1.
        int WScaleToOne = WIM0, HScaleToOne = HIM0;
        int WPBScaleToOne = _WPB;
        if (modeshow == 2) //only second graphic
        {
            WScaleToOne = WIM1;
            HScaleToOne = HIM1;
        }
        else
        {
            if (modeshow == 3) //two graphics connected
            {
                WScaleToOne = WIM0 > WIM1 ? WIM0 : WIM1;
                HScaleToOne = HIM0 > HIM1 ? HIM0 : HIM1;
                WPBScaleToOne = _WPB / 2;
            }
            else
            {
                if (modeshow >= 4) //modeshow45 (two graphics isolated)
                {
                    WScaleToOne = WIM0>WIM1? WIM0 : WIM1;
                    HScaleToOne = HIM0>HIM1? HIM0 : HIM1;
                }
            }
        }
        //====
        decalX = ((WPBScaleToOne - WScaleToOne)) / 2;
        // Integer centring, so odd differences round toward zero. Content larger than the panel
        // gives a negative offset; for example, a 1000 px image in an 800 px panel gives -100.
        decalY = (_HPB - HScaleToOne) / 2;
        scale = 1.0;
        scaleh = 1.0;

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ComputeImageMove([MarshalAs(UnmanagedType.U1)] bool MaJ)
    {
        // Pans only while ImageMove is set. With MaJ the step vX,vY is the mouse delta since the
        // last update, and the reference point moves on. Without MaJ the previous step is applied
        // again.
        if (ImageMove)
        {
            if (MaJ)
            {
                vX = MouseX - MouseXold;
                vY = MouseY - MouseYold;
                MouseXold = MouseX;
                MouseYold = MouseY;
            }
            decalX += vX;
            decalY += vY;
            return true;
        }
        return false;
    }

    internal static double CorrectionZoom (double Scale)
    {
        // Here x = Scale-1, and the expression equals 1-9x³. For example, Scale 0.5 gives
        // 1+9*0.125=2.125, and Scale 1 gives exactly 1.
        if (Scale<=1.0)
        {
            double x = (Scale*3-3)/3;
            return (1 - x * x * ((Scale * 3 - 3) * 3));
        }
        else
        {
            // Above 1 the same form uses 0.036², so it equals 1-0.001296x³. For example, Scale 2
            // gives 0.998704, only a slight damping.
            double x = (Scale * 0.036 - 0.036) / 0.036;
            return (1 - x * x * ((Scale * 0.036 - 0.036) * 0.036));
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ComputeImageScale(int FW,int FH)
    {
        if (ImageScale)
        {
            // Converts the cursor to graphic coordinates with the current transform, so the point
            // under the cursor can be kept in place after the zoom.
            double XtoScale = ((double)MouseX - decalX - 0.5) / scale;
            double YtoScale = ((double)MouseY - decalY - 0.5) / scaleh;
            if (modeshow==3)
            {
                int xmil = FW/2;
                // In mode 3 the right half shows graphic 2, which starts at FW/2, so that origin
                // is removed first.
                if (MouseX>xmil) XtoScale = ((double)MouseX - (double)xmil - decalX - 0.5) / scale;
            }
            
            bool sameScale = false;
            double factscale = 1.0;
            // When both steps are equal, the current scale/scaleh ratio is saved before scale
            // changes, so the vertical scale can follow with that ratio preserved.
            if (vscale==vscaleh) //bis 
            { sameScale = true; factscale = scale/scaleh; }


            if (ImageScaleCorrection)
            {
                // Called with 1/scale, so zooming in (scale>1) sends an argument below 1, which
                // enlarges the step.
                vscale = CorrectionZoom(1.0/scale) * vscale;
            }
            
            // The step is a subtraction (scale -= vscale), so a positive vscale zooms out. The
            // step is cut so the result lands on scaleMIN, and it becomes 0 if scale is already
            // below the limit. The scaleMAX test mirrors this.
            if ((scale - vscale) <= scaleMIN) //new scale verif limit //bis
            {
                vscale = scale - scaleMIN;
                if (vscale<0) vscale = 0;
            }
            if ((scale - vscale) >= scaleMAX)
            {
                vscale = scale - scaleMAX;
                if (vscale > 0) vscale = 0;
            }
            scale -= vscale;
            
            if (sameScale)
            {
                // Rebuilds scaleh from the saved ratio instead of clamping it on its own.
                scaleh = scale / factscale;
                vscaleh = vscale / factscale;
            }
            else
            {
                // Unequal steps give independent axes, so scaleh goes through the same correction
                // and limits on its own.
                if (ImageScaleCorrection)
                {
                    vscaleh = CorrectionZoom(1.0 / scaleh) * vscaleh;
                }
                if ((scaleh - vscaleh) <= scaleMIN) //new scale verif limit //bis
                {
                    vscaleh = scaleh - scaleMIN;
                    if (vscaleh < 0) vscaleh = 0;
                }
                if ((scaleh - vscaleh) >= scaleMAX)
                {
                    vscaleh = scaleh - scaleMAX;
                    if (vscaleh > 0) vscaleh = 0;
                }
                scaleh -= vscaleh;
            }

            // The offset shift keeps the graphic point under the cursor fixed. For example, with
            // decalX=100, scale=2 and MouseX=300, XtoScale=99.75; a step of -0.5 makes scale 2.5
            // and decalX 50.125, and 50.125+99.75*2.5 is still 299.5.
            if ((!MemHeaderModulesStopMouseScale)||(modeshow!=2))
            {
                decalX += (vscale * XtoScale); //bis
                decalY += (vscaleh * YtoScale); //bis
            }

            return true;
        }
        return false;
    }

    //*******************************
    //************MD0********************
    //********ALG****Graphic??MouseOn******
    //*******************************

    internal static int XLimitOnGraphic1()
    {
        // Returns an x offset for graphic 1 in each display mode: 0 in mode 1, WPB in mode 2,
        // -WPB/2 in mode 3, and ∓WPB*pos12 in modes 4 and 5, or 0 if drawn like an image.
        if (modeshow==1) return 0;
        if (modeshow==2) return WPB;
        if (modeshow==3)
        {
            return (-WPB / 2);
        }
        else
        {
            if (modeshow==4)
            {
                if (Graphicmodeshow45likeimage) return 0;
                return -(int)(WPB * pos12);
            }
            else
            {
                if (modeshow==5)
                {
                    if (Graphicmodeshow45likeimage) return 0;
                    return (int)(WPB * pos12);
                }
            }
        }
        // Mode 6 gives 0; any mode outside 1..6 falls through to WPB.
        if (modeshow==6) return 0;
        return WPB;
    }
    internal static int XLimitOnGraphic2()
    {
        // Mirrors XLimitOnGraphic1 for graphic 2: the values for modes 1/2 are swapped, mode 3
        // gives +WPB/2, and the signs for modes 4 and 5 are reversed.
        if (modeshow==1) return WPB;
        if (modeshow==2) return 0;
        if (modeshow == 3) return (WPB/2);
        else
        {
            if (modeshow == 4)
            {
                if (Graphicmodeshow45likeimage) return 0;
                return (int)(WPB * pos12);
            }
            else
            {
                if (modeshow == 5)
                {
                    if (Graphicmodeshow45likeimage) return 0;
                    return -(int)(WPB * pos12);
                }
            }
        }
        if (modeshow == 6) return 0;
        return WPB;
    }

    internal static int XLimitOnGraphic()
    {
        // Chooses by which data slots hold type 0x67: both give 0, only slot 0 uses graphic 1's
        // offset, only slot 1 uses graphic 2's, and neither gives WPB.
        if (TypeData0==0x67)
        {
            if (TypeData1==0x67) return 0; //bis
            return (XLimitOnGraphic1());
        }
        if (TypeData1 == 0x67)
        {
            return (XLimitOnGraphic2());
        }
        return (WPB); //bis
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool MouseIsOnGraphic(int GraphicNb)
    {
        // m1 marks a query for graphic 1; each mode decides whether the mouse falls on that
        // graphic or on the other one.
        bool m1 = false;
        if (GraphicNb == 1) m1 = true;
        if (modeshow == 1) return m1;
        if (modeshow == 2) return !m1;
        if (modeshow == 3)
        {
            // The boundary column belongs to the left graphic. For example, with WPB=1000, MouseX
            // 500 is on graphic 1 in mode 3.
            if (MouseX<=(WPB/2)) return m1;
            return !m1;
        }
        else
        {
            if (modeshow==4)
            {
                if (Graphicmodeshow45likeimage) return true;
                // Mode 4 puts graphic 1 left of the split and mode 5 puts it right. When drawn
                // like an image, both graphics report true.
                if (MouseX<=(int)(WPB * pos12)) return m1;
                return !m1;
            }
            else
            {
                if (modeshow == 5)
                {
                    if (Graphicmodeshow45likeimage) return true;
                    if (MouseX <= (int)(WPB * pos12)) return !m1;
                    return m1;
                }
            }
        }
        // Mode 6 reports true for both graphics; unknown modes report only graphic 2.
        if (modeshow == 6) return true; //whatever now
        return !m1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool XIsOnGraphic(int posX,int GraphicNb)
    {
        // Same decision as MouseIsOnGraphic, applied to an arbitrary posX instead of the current
        // MouseX.
        bool m1 = false;
        if (GraphicNb == 1) m1 = true;
        if (modeshow == 1) return m1;
        if (modeshow == 2) return !m1;
        if (modeshow == 3)
        {
            if (posX <= (WPB / 2)) return m1;
            return !m1;
        }
        else
        {
            if (modeshow == 4)
            {
                if (Graphicmodeshow45likeimage) return true;
                if (posX <= (int)(WPB * pos12)) return m1;
                return !m1;
            }
            else
            {
                if (modeshow == 5)
                {
                    if (Graphicmodeshow45likeimage) return true;
                    if (posX <= (int)(WPB * pos12)) return !m1;
                    return m1;
                }
            }
        }
        if (modeshow == 6) return true; //whatever now
        return !m1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicData0MouseOn()
    {
        // Only a slot holding type 0x67 counts; other types always give false.
        if (TypeData0==0x67) return MouseIsOnGraphic(1); //bis
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicData1MouseOn()
    {
        if (TypeData1==0x67) return MouseIsOnGraphic(2); //bis
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicDataMouseOn()
    {
        // True if either 0x67 slot is under the mouse.
        bool b1 = false, b2 = false;
        if (TypeData0 == 0x67) b1 = MouseIsOnGraphic(1); //bis
        if (TypeData1 == 0x67) b2 = MouseIsOnGraphic(2);
        if ((!b1) && (!b2)) return false;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicData0XOn(int posX)
    {
        if (TypeData0==0x67) return XIsOnGraphic(posX,1); //bis
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicData1XOn(int posX)
    {
        if (TypeData1==0x67) return XIsOnGraphic(posX,2);//bis
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GraphicDataXOn(int posX)
    {
        // X-position variant of GraphicDataMouseOn: true if either 0x67 slot covers posX.
        bool b1 = false, b2 = false;
        if (TypeData0 == 0x67) b1 = XIsOnGraphic(posX,1); //bis
        if (TypeData1 == 0x67) b2 = XIsOnGraphic(posX,2);
        if ((!b1) && (!b2)) return false;
        return true;
    }

    
    //*******************************
    //*************MD0****************
    //********ALG****PAINT*****************
    //*******************************
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PaintMosaicINE(Bitmap bmp,int FW,int FH,ref Graphics g)
    {
        // Shrinks the frame by 16/fAcc (at least 1), then stretches it to FW x FH. For example,
        // fAcc 1 divides by 16, fAcc 4 by 4, and fAcc 16 or more leaves it unreduced.
        int accr = fAcc; //bis
        if (accr<1) accr = 1;
        int divres = 16/accr;
        if (divres<1) divres = 1;
        using Bitmap smallb = new Bitmap((Image)bmp, bmp.Width/divres, bmp.Height/divres);
        Rectangle r1 = new Rectangle(0, 0, FW, FH);
        g.DrawImage(smallb, r1);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PaintINE(Bitmap bmp, int FW, int FH, ref Graphics g)
    {
        // X1C is the right margin excluded from drawing. It starts at 0 and each later rule
        // overrides the earlier ones, so the batch-mosaic rule at the end always wins.
        X1C = 0;
    
        //note : keep graphic 1 as possible
        if ((TRGUIMODisVisible || TRGUIHEAMODisVisible))
        {
            if (MouseX>(GUIModuleLimitX0+WPB))
            {
                if (VisualizationUnderGUI)
                {
                    // With the module GUI visible, drawing under it allowed, and the mouse beyond
                    // GUIModuleLimitX0+WPB, the margin is set to -GUIModuleLimitX0, so the drawn
                    // width changes by GUIModuleLimitX0.
                    X1C = -GUIModuleLimitX0;
                }
            }
        }
        if (!TRGUIisVisible) X1C=0; //note : run menu & capture mode
        if (!IsStart) X1C = 0; //note : no module on batch 
        if (BatchMode)
        {
            X1C = 0;
        }
        // Setting X1C to the full width leaves no positive width to draw.
        if (BaMBatchModeMosaic) X1C = FW; //note: hide all only batch mosaic

        int accr = fAcc;
        if (accr<1) accr = 1;
        // The source rectangle is the destination divided by fAcc, because the buffer holds the
        // view at 1/fAcc resolution. For example, fAcc 2 and FW 1000 draw 500 source pixels across
        // 1000.
        Rectangle r1 = new Rectangle(X0C, Y0C, FW - X0C - X1C, FH - Y1C - Y0C);
        g.DrawImage(bmp, r1, X0C / accr, Y0C / accr, (FW - X0C - X1C) / accr, (FH - Y1C - Y0C) / accr, GraphicsUnit.Pixel);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PaintCursor(TRGUIText TMC, ref Graphics g)
    {
        // Offsets the text so it sits just above and left of the mouse point.
        TMC.SetX(MouseX - 4);
        TMC.SetY(MouseY - 15);
        TMC.Draw(g);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PaintHelp([MarshalAs(UnmanagedType.U1)] bool sh, Bitmap im, ref Graphics g)
    {
        // Nothing is drawn unless sh is set, and the return value tells the caller whether the
        // help overlay was painted.
        if (sh)
        {
            using SolidBrush MyBrush = new SolidBrush(Color.FromArgb(180, 30, 30, 30));
            // Dark translucent panel at x 90..865. The image below it is centred in the same span,
            // starting at y 385.
            g.FillRectangle(MyBrush, 90, 135, 775, 235);
            if (HelpImageOK)
            {
                int w = 775;
                int h = 400;
                double ratiow = (double)im.Width / 775;
                double ratioh = (double)im.Height / 400;
                // Fits the image into 775x400 using the larger ratio and never enlarges it.
                // 1550x400 gives ratios 2 and 1, so it becomes 775x200. Equal ratios take the
                // second branch.
                if (ratiow<ratioh)
                {
                    if (ratioh>1.0)
                    {
                        w = (int)((double)im.Width / ratioh);
                        h = (int)((double)im.Height / ratioh);
                    }
                    else
                    {
                        w = im.Width;
                        h = im.Height;
                    }
                }
                if (ratiow>=ratioh)
                {
                    if (ratiow>1.0)
                    {
                        w = (int)((double)im.Width / ratiow);
                        h = (int)((double)im.Height / ratiow);
                    }
                    else
                    {
                        w = im.Width;
                        h = im.Height;
                    }
                }

                // Bicubic smooths the downscaled help image, then the mode is set back to
                // NearestNeighbor for the following drawing on this Graphics.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                Rectangle rectSource = new Rectangle(0, 0, im.Width, im.Height);
                Rectangle rectDest = new Rectangle((775 - w) / 2 + 90, 385, w, h);
                g.DrawImage(im, rectDest, rectSource, GraphicsUnit.Pixel);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            }
            return true;
        }
        return false;
    }

    //*******************************
    //*************MD0****************
    //********ALG****OTHERS*****************   
    //*******************************

    internal static void InitGUIRbtFDrawOnPBSketch(DrawOnPictureBox DrawOnPB, TRGUIRoundButtonFonction GUIRbtFDrawOnPBSketch, TRGUINumericalSelection GUINudDrawOnPBSketchSize,
        TRGUIMultiStr GUIMstrDrawOnPBSketch, TRGUIBool GUIBooDrawOnPBSketchHide)
    {
        // Copies the hide flag and pen size from the GUI controls into the drawing surface before
        // the colour is chosen.
        DrawOnPB.hidesketch = GUIBooDrawOnPBSketchHide.GetValue();
        DrawOnPB.tMark = (int)GUINudDrawOnPBSketchSize.GetValue();

        // "M" selects OrangeRed with mark type 1 and "M'" selects Indigo with type 2; any other
        // value keeps black with type 3.
        DrawOnPB.TypeMark = 3; //black
        Color mc = Color.Black;
        if (GUIMstrDrawOnPBSketch.GetValue() == "M") //red
        {
            mc = Color.OrangeRed;
            DrawOnPB.TypeMark = 1;
        }
        if (GUIMstrDrawOnPBSketch.GetValue() == "M'") //indigo
        {
            mc = Color.Indigo;
            DrawOnPB.TypeMark = 2;
        }
        // The button shows the pen colour at alpha 150 and uses the mark size as its label.
        Color c1 = Color.FromArgb(150, mc.R, mc.G, mc.B);
        GUIRbtFDrawOnPBSketch.Init(DrawOnPB.tMark.ToString(), "Pen", "Draw on image.", c1);
    }
    internal static void DrawOnPBInitandStartDrawSketch(DrawOnPictureBox DrawOnPB, TRGUIRoundButtonFonction GUIRbtFDrawOnPBSketch, 
        TRGUINumericalSelection GUINudDrawOnPBSketchSize,
        TRGUIMultiStr GUIMstrDrawOnPBSketch, TRGUIBool GUIBooDrawOnPBSketchHide)
    {
        // The sketch is reset first, then the settings are read, and drawing is enabled only after
        // the button is ready.
        DrawOnPB.InitDrawSketch();
        InitGUIRbtFDrawOnPBSketch(DrawOnPB,GUIRbtFDrawOnPBSketch,GUINudDrawOnPBSketchSize,GUIMstrDrawOnPBSketch,GUIBooDrawOnPBSketchHide);
        GUIRbtFDrawOnPBSketch.SetVisible(true);
        DrawOnPB.EnableDraw = true;
    }
    
    internal static void DrawOnPBInitandStartDrawCircle(DrawOnPictureBox DrawOnPB)
    {
        // The single-shape tools turn sketching off and select a DrawMode code: 1 line, 2 circle,
        // 3 box, 4 horizontal line, 5 vertical line, 6 point, as set by the methods below.
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 2;
        DrawOnPB.EnableDraw = true;
    }
    internal static void DrawOnPBInitandStartDrawBox(DrawOnPictureBox DrawOnPB)
    {
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 3;
        DrawOnPB.EnableDraw = true;
    }
    internal static void DrawOnPBInitandStartDrawLine(DrawOnPictureBox DrawOnPB)
    {
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 1;
        DrawOnPB.EnableDraw = true;
    }
    internal static void DrawOnPBInitandStartDrawLineHor(DrawOnPictureBox DrawOnPB)
    {
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 4;
        DrawOnPB.EnableDraw = true;
    }
    internal static void DrawOnPBInitandStartDrawLineVer(DrawOnPictureBox DrawOnPB)
    {
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 5;
        DrawOnPB.EnableDraw = true;
    }
    internal static void DrawOnPBInitandStartDrawPoint(DrawOnPictureBox DrawOnPB)
    {
        DrawOnPB.DoSketch = false;
        DrawOnPB.DrawMode = 6;
        DrawOnPB.EnableDraw = true;
    }

    internal static void DrawOnPBStop(DrawOnPictureBox DrawOnPB,
        TRGUIRoundButtonFonction GUIRbtFDrawOnPBSketch, TRGUINumericalSelection GUINudDrawOnPBSketchSize,
        TRGUIMultiStr GUIMstrDrawOnPBSketch, TRGUIBool GUIBooDrawOnPBSketchHide)
    {
        // Hides the four sketch controls and disables drawing. DrawMode and DoSketch keep their
        // values.
        GUIRbtFDrawOnPBSketch.SetVisible(false);
        GUINudDrawOnPBSketchSize.SetVisible(false);
        GUIMstrDrawOnPBSketch.SetVisible(false);
        GUIBooDrawOnPBSketchHide.SetVisible(false);
        DrawOnPB.EnableDraw = false;
    }
}
