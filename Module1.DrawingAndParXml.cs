/*
 * Draws a picture box's editing overlay, tracks the mouse during a sketch, and reads and writes
 * module parameters as XML. The mouse-down, mouse-move and mouse-up handlers fill the sketch
 * state: P0, the point list and P1. They convert screen pixels to image pixels through the shared
 * decalX/decalY offsets and the scale/scaleh factors. PaintDrawOnPB then converts that state back
 * to the screen for the active DrawMode. When modeshow is 3 the control width WPB is split into
 * two halves that show the same image coordinates, so x values move by WPB/2 between halves. The
 * XML code builds a document from parameter objects plus header elements and writes it to disk,
 * and loads INI or PAR files back into PARAMMODULEOBJ lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Globalization;
using System.Threading;

    partial class Module1
    {
        /// <summary>
        /// Paints in a fixed order: first the overlay bitmap, then the sketch section whose
        /// DrawMode matches. DrawMode holds one value, so at most one sketch section runs. Each
        /// section has its own try block, so an exception there stops only that section and the
        /// method still returns true. It returns false when the bitmap step throws, or when modes 5
        /// and 6 find GraphicDataXOn true for the marker's x.
        /// </summary>
        internal static bool PaintDrawOnPB (DrawOnPictureBox DrawOnPB, int FW, int FH, ref Graphics g)
        {
            Point[] pts;

            // The overlay bitmap is skipped when the sketch is hidden or drawing is disabled, but
            // the sketch sections below still run.
            if (!DrawOnPB.hidesketch && DrawOnPB.EnableDraw)
            {
                try
                {
                    // The destination area starts at the top-left margins X0C and Y0C of the
                    // control.
                    int dX = X0C;
                    int dY = Y0C;

                    // The width is the frame width minus the left and right margins. For example,
                    // FW 800 with X0C 10 and X1C 20 gives W 770.
                    int W = FW - X1C - X0C;
                    int H = FH - Y1C - Y0C;

                    // In split view each half gets its own copy of the overlay, so the destination
                    // width is half the control width.
                    if (modeshow == 3)
                    {
                        W = WPB / 2;
                    }

                    // The source rectangle in bitmap pixels comes from inverting screen = image *
                    // scale + decal. For example, X0C 10, decalX -90 and scale 2 give dpx 50. W
                    // 400 then covers ddx 200 bitmap pixels.
                    double dpx = ((X0C - decalX) / scale);
                    double dpy = ((Y0C - decalY) / scaleh);
                    double ddx = (W / scale);
                    double ddy = (H / scaleh);

                    // TypeData0 governs the left copy and TypeData1 the right copy. A value of 103
                    // suppresses the copy on that side.
                    if (!((modeshow == 3 && TypeData0 == 103)))
                    {
                        if (DrawOnPB.BMPOver != null)
                        {
                            Rectangle rr = new Rectangle(dX, dY, W, H);
                            g.DrawImage(DrawOnPB.BMPOver, rr, (float)dpx, (float)dpy, (float)ddx, (float)ddy, GraphicsUnit.Pixel);
                        }
                    }

                    if (modeshow == 3)
                    {
                        if (TypeData1 != 103)
                        {
                            if (DrawOnPB.BMPOver != null)
                            {
                                // The right copy uses the same source rectangle as the left one
                                // and is moved only by WPB/2, so both halves show the same image
                                // region.
                                Rectangle rr = new Rectangle((WPB / 2), dY, W, H);
                                g.DrawImage(DrawOnPB.BMPOver, rr, (float)dpx, (float)dpy, (float)ddx, (float)ddy, GraphicsUnit.Pixel);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while drawing the bitmap ends painting before any sketch is drawn.
                    return (false);
                }
            }

            try
            {
                // Free-hand mode draws the stored points as a live polyline. Once mouse-up sets
                // Final, this section stops drawing them.
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 0)
                {
                    if (DrawOnPB.TabPoint != null && !DrawOnPB.Final)
                    {
                        int pw;
                        // The stroke width tMark is in image pixels and is scaled to screen
                        // pixels, truncated, and held at a minimum of 1. For example, tMark 3 at
                        // scale 0.25 gives 0, which becomes 1.
                        pw = (int)(DrawOnPB.tMark * scale);
                        if (pw < 1)
                        {
                            pw = 1;
                        }

                        using Pen p = new Pen(DrawOnPB.ColorInUse(), pw);
                        // Round caps and joins keep thick strokes free of square ends and spiky
                        // corners at sharp turns.
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        p.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        // The stored points are in image coordinates. They are converted below
                        // into screen coordinates in pts.
                        if (DrawOnPB.TabPointScreen != null)
                        {
                            pts = DrawOnPB.TabPoint.ToArray();
                            for (int i = 0; i < pts.Length; i++)
                            {
                                double x = (double)pts[i].X;
                                double y = (double)pts[i].Y;
                                // This maps to the centre of the image pixel: image * scale +
                                // decal + 0.5 + scale/2, then truncated. For example, x 10, scale
                                // 2 and decalX 5 give 20 + 5 + 0.5 + 1 = 26.5, so 26.
                                x = x * scale + decalX + 0.5;
                                pts[i].X = (int)(scale * 0.5 + x);
                                y = y * scaleh + decalY + 0.5;
                                pts[i].Y = (int)(scaleh * 0.5 + y);
                            }

                            if (!((modeshow == 3 && TypeData0 == 103)))
                            {
                                // DrawLines needs at least two points, so a single point is drawn
                                // as a dot of the pen's width.
                                if (pts.Length > 1)
                                {
                                    g.DrawLines(p, pts);
                                }
                                else if (pts.Length == 1)
                                {
                                    using SolidBrush b = new SolidBrush(DrawOnPB.ColorInUse());
                                    if (pw > 1)
                                    {
                                        // Subtracting half the width centres the dot on the point.
                                        // For example, pw 4 gives a 4x4 ellipse from x-2 to x+2.
                                        int ppw = pw / 2;
                                        g.FillEllipse(b, pts[0].X - ppw, pts[0].Y - ppw, pw, pw);
                                    }
                                    else
                                    {
                                        g.FillRectangle(b, pts[0].X, pts[0].Y, 1, 1);
                                    }
                                }
                            }


                            // In split view the same stroke is repeated in the other half, unless
                            // TypeData1 is 103.
                            if (modeshow == 3)
                            {
                                if (pts.Length > 0)
                                {
                                    if (TypeData1 != 103)
                                    {
                                        // The first point decides the direction of the shift. For
                                        // example, with WPB 1000 and pts[0].X 300 every point
                                        // moves +500 into the right half. A first point at 600
                                        // moves every point -500.
                                        if (pts[0].X < (int)(WPB / 2))
                                        {
                                            for (int i = 0; i < pts.Length; i++)
                                            {
                                                pts[i].X = pts[i].X + (int)(WPB / 2);
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 0; i < pts.Length; i++)
                                            {
                                                pts[i].X = pts[i].X - (int)(WPB / 2);

                                            }
                                        }
                                        // A single point is mirrored as the same dot as above.
                                        if (pts.Length > 1) g.DrawLines(p, pts);
                                        else using (SolidBrush b = new SolidBrush(DrawOnPB.ColorInUse()))
                                            if (pw > 1) g.FillEllipse(b, pts[0].X - pw / 2, pts[0].Y - pw / 2, pw, pw);
                                            else g.FillRectangle(b, pts[0].X, pts[0].Y, 1, 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Line mode previews a segment from P0 to the mouse. It is drawn dark and 3 pixels
                // wide, then white and 1 pixel wide on top, so it stays visible on both light and
                // dark images.
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 1)
                {
                    if (DrawOnPB.DoSketch)
                    {
                        using Pen p2 = new Pen(System.Drawing.Color.White, 1);
                        p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p2.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        p2.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        using Pen pd = new Pen(System.Drawing.Color.DarkGray, 3);
                        pd.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        pd.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        pd.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        // P0 is stored in image coordinates and is converted to the screen. The
                        // mouse position is already in screen pixels.
                        int pxis = DrawOnPB.XImageToScreen(DrawOnPB.P0.X);
                        int pyis = DrawOnPB.YImageToScreen(DrawOnPB.P0.Y);

                        int mx = MouseX;
                        int my = MouseY;

                        Point p0 = new Point(pxis, pyis);
                        Point pm = new Point(mx, my);

                        g.DrawLine(pd, p0, pm);
                        int yc1, xc1;
                        // Each 20-pixel circle is centred on its point.
                        yc1 = pyis - 10;
                        xc1 = pxis - 10;
                        g.DrawEllipse(pd, xc1, yc1, 20, 20);
                        int yc2, xc2;
                        yc2 = my - 10;
                        xc2 = mx - 10;
                        g.DrawEllipse(pd, xc2, yc2, 20, 20);

                        // The white strokes come after the dark ones so they sit in the middle of
                        // the dark outline.
                        g.DrawLine(p2, p0, pm);
                        g.DrawEllipse(p2, xc1, yc1, 20, 20);
                        g.DrawEllipse(p2, xc2, yc2, 20, 20);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Circle mode centres the circle on P0, with its radius equal to the distance to
                // the mouse. For example, P0 (100,100) and mouse (103,104) give distance 5,
                // diameter 10 and a bounding box at (95,95).
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 2)
                {
                    if (DrawOnPB.DoSketch)
                    {
                        using Pen p2 = new Pen(System.Drawing.Color.White, 1);
                        p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p2.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        p2.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        using Pen pd = new Pen(System.Drawing.Color.DarkGray, 3);
                        pd.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        pd.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        pd.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        int pxis = DrawOnPB.XImageToScreen(DrawOnPB.P0.X);
                        int pyis = DrawOnPB.YImageToScreen(DrawOnPB.P0.Y);

                        int mx = MouseX;
                        int my = MouseY;

                        Point p0 = new Point(pxis, pyis);
                        Point pm = new Point(mx, my);

                        double distance = Math.Sqrt((double)((mx - pxis) * (mx - pxis) + (my - pyis) * (my - pyis)));
                        // The radius is truncated to whole pixels. A distance of 5.9 draws a
                        // radius of 5.
                        int radius = (int)distance;

                        int diameter = radius * 2;
                        int yr = pyis - radius;
                        int xr = pxis - radius;

                        g.DrawEllipse(pd, xr, yr, diameter, diameter);
                        g.DrawEllipse(p2, xr, yr, diameter, diameter);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Rectangle mode drags a box between P0 and the mouse in any direction.
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 3)
                {
                    if (DrawOnPB.DoSketch)
                    {
                        using Pen p2 = new Pen(System.Drawing.Color.White, 1);
                        p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p2.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        p2.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        p2.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        using Pen pd = new Pen(System.Drawing.Color.DarkGray, 3);
                        pd.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        pd.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        pd.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        pd.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        int pxis = DrawOnPB.XImageToScreen(DrawOnPB.P0.X);
                        int pyis = DrawOnPB.YImageToScreen(DrawOnPB.P0.Y);

                        int mx = MouseX;
                        int my = MouseY;

                        // DrawRectangle expects a top-left corner and a positive size, so the
                        // smaller coordinate and the absolute difference are used. For example, P0
                        // (50,80) and mouse (20,100) give x1 20, y1 80 and a size of 30x20.
                        int x1 = pxis;
                        if (mx < pxis)
                        {
                            x1 = mx;
                        }

                        int y1 = pyis;
                        if (my < pyis)
                        {
                            y1 = my;
                        }


                        int fw = Math.Abs(mx - pxis);
                        int fh = Math.Abs(my - pyis);

                        g.DrawRectangle(pd, x1, y1, fw, fh);
                        g.DrawRectangle(p2, x1, y1, fw, fh);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Horizontal-line mode places the line at P1.Y. During a drag it follows the mouse
            // instead.
            try
            {
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 4)
                {
                    int vp0 = (int)(DrawOnPB.P1.Y);
                    // This image-to-screen step omits the half-pixel term used for free-hand
                    // points, so the line sits at the pixel's top edge plus 0.5 screen pixels.
                    int pyis = (int)(vp0 * scaleh + decalY + 0.5);

                    if (DrawOnPB.DoSketch)
                    {
                        pyis = MouseY;
                    }

                    // The sign of breakx sets the span. A positive value draws from 0 to breakx, a
                    // negative value draws from -breakx to FW, and zero draws nothing. When both
                    // TypeData values are 103 it stays 0, and when neither is 103 it is the full
                    // width WPB.
                    int breakx = 0;

                    if (TypeData0 == 103)
                    {
                        if (TypeData1 == 103)
                        {
                            breakx = 0;
                        }
                        else
                        {
                            breakx = XLimitOnGraphic1();
                        }
                    }
                    else if (TypeData1 == 103)
                    {
                        breakx = XLimitOnGraphic2();
                    }
                    else
                    {
                        breakx = WPB;
                    }

                    if (breakx > 0)
                    {
                        // The line is dashed while dragging and gets a shadow once the mouse is
                        // released.
                        if (DrawOnPB.DoSketch)
                        {
                            DrawDashedLine(g, 0f, pyis, breakx, pyis, 1);
                        }
                        else
                        {
                            DrawLineWithShadow(g, 0f, pyis, breakx, pyis, 1);
                        }
                    }

                    if (breakx < 0)
                    {
                        if (DrawOnPB.DoSketch)
                        {
                            DrawDashedLine(g, -breakx, pyis, FW, pyis, 1);
                        }
                        else
                        {
                            DrawLineWithShadow(g, -breakx, pyis, FW, pyis, 1);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Vertical-line mode places the line at P1.X, or at the mouse x during a drag. It
                // spans the full frame height.
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 5)
                {
                    int vp0 = (int)(DrawOnPB.P1.X);
                    int pxis = (int)(vp0 * scale + decalX + 0.5);

                    if (DrawOnPB.DoSketch)
                    {
                        pxis = MouseX;
                    }

                    // When GraphicDataXOn is true for this x, nothing is drawn and painting ends
                    // with false. Any section after this one is skipped.
                    if (GraphicDataXOn(pxis))
                    {
                        return (false);
                    }

                    if (DrawOnPB.DoSketch)
                    {
                        DrawDashedLine(g, pxis, 0f, pxis, FH, 1);
                    }
                    else
                    {
                        DrawLineWithShadow(g, pxis, 0f, pxis, FH, 1);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Point mode draws a cross at P1 (or at the mouse during a drag), with arms
                // reaching 10 pixels on each side of the centre.
                if (DrawOnPB.EnableDraw && DrawOnPB.DrawMode == 6)
                {
                    int vp0x = (int)(DrawOnPB.P1.X);
                    int vp0y = (int)(DrawOnPB.P1.Y);

                    int pxis = (int)(vp0x * scale + decalX + 0.5);
                    int pyis = (int)(vp0y * scaleh + decalY + 0.5);

                    if (DrawOnPB.DoSketch)
                    {
                        pxis = MouseX;
                        pyis = MouseY;
                    }

                    if (GraphicDataXOn(pxis))
                    {
                        return (false);
                    }

                    if (DrawOnPB.DoSketch)
                    {
                        DrawDashedLine(g, pxis - 10, pyis, pxis + 10, pyis, 1);
                        DrawDashedLine(g, pxis, pyis - 10, pxis, pyis + 10, 1);
                    }
                    else
                    {
                        DrawLineWithShadow(g, pxis - 10, pyis, pxis + 10, pyis, 1);
                        DrawLineWithShadow(g, pxis, pyis - 10, pxis, pyis + 10, 1);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return (true);
        }

        /// <summary>
        /// Records whether later x values must be shifted left by WPB/2. This happens only in
        /// free-hand mode in split view when the press lands right of the centre. For example, WPB
        /// 1000 and MX 600 set the flag, while MX 500 leaves it clear.
        /// </summary>
        internal static void InitCorrectMouseX(DrawOnPictureBox DPB, int MX)
        {
            DoCorrectMouseX = false;

            if (DPB.DrawMode == 0 && modeshow == 3)
            {
                DoCorrectMouseX = DoCorrectMouseX || (MX > WPB / 2);
            }
        }

        /// <summary>
        /// Maps a right-half x back into left-half coordinates when the flag is set. For example,
        /// 600 becomes 100 with WPB 1000.
        /// </summary>
        internal static int CorrectMouseX(int MX)
        {
            if (DoCorrectMouseX)
            {
                return MX - WPB / 2;
            }

            return MX;
        }

        /// <summary>
        /// Starts a sketch. When update is false the method only clears DoSketch and still returns
        /// true. Otherwise it resets the point list and Final, and records P0 in image coordinates
        /// through InitP0.
        /// </summary>
        internal static bool DrawOnPBMouseDown(DrawOnPictureBox DrawOnPB, int MX, int MY, bool update)
        {
            if (!DrawOnPB.EnableDraw)
                return (false);

            try
            {
                DrawOnPB.DoSketch = false;
                if (update)
                {
                    DrawOnPB.DoSketch = true;
                    DrawOnPB.Final = false;
                    DrawOnPB.ClearTabPoint();
                    DoCorrectMouseX = false;

                    // Only free-hand mode in split view remaps the press. In every other case the
                    // raw MX goes to InitP0.
                    if (!(DrawOnPB.DrawMode == 0 && modeshow == 3))
                    {
                        DrawOnPB.InitP0(MX, MY, (int)decalX, (int)decalY, scale, scaleh);
                    }
                    else
                    {
                        int wb = WPB / 2;
                        // A press exactly on the centre line counts as the left half, the same
                        // rule InitCorrectMouseX uses with its strict greater-than test.
                        if (MX <= wb)
                        {
                            DrawOnPB.InitP0(MX, MY, (int)decalX, (int)decalY, scale, scaleh);
                        }
                        else
                        {
                            // The flag set here is read by mouse-move and mouse-up, so every later
                            // point is shifted into the same left-half frame as P0.
                            DoCorrectMouseX = true;
                            int smx = MX - wb;
                            DrawOnPB.InitP0(smx, MY, (int)decalX, (int)decalY, scale, scaleh);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Ends a sketch. It acts only while DoSketch is set, records P1 and sets Final. It returns
        /// true when it finished a sketch and false otherwise or on failure.
        /// </summary>
        internal static bool DrawOnPBMouseUp(DrawOnPictureBox DrawOnPB, int MX, int MY)
        {
            if (DrawOnPB.EnableDraw && DrawOnPB.DoSketch)
            {
                try
                {
                    DrawOnPB.DoSketch = false;
                    DrawOnPB.Final = true;

                    int mx;

                    // The same WPB/2 shift as at mouse-down keeps P1 in the same frame as P0.
                    if (DoCorrectMouseX)
                    {
                        mx = MX - WPB / 2;
                    }
                    else
                    {
                        mx = MX;
                    }

                    DrawOnPB.UpdateP1(mx, MY, (int)decalX, (int)decalY, scale, scaleh);
                    // In free-hand mode the collected points are passed to DrawOnOverTabPoint
                    // after P1 is set. From then on PaintDrawOnPB no longer draws them, because
                    // Final is set.
                    if (DrawOnPB.DrawMode == 0)
                    {
                        DrawOnPB.DrawOnOverTabPoint();
                    }
                }
                catch (Exception ex)
                {
                    return (false);
                }
                return (true);
            }
            return (false);
        }

        internal static bool DrawOnPBMouseMove(DrawOnPictureBox DrawOnPB, int MX, int MY)
        {
            if (!DrawOnPB.EnableDraw)
                return (false);

            try
            {
                // Points are added only while a free-hand sketch is in progress. The position
                // comes from the shared MouseX and MouseY, shifted by WPB/2 when mouse-down set
                // the correction flag.
                if (DrawOnPB.DoSketch && DrawOnPB.DrawMode == 0)
                {
                    int mx;

                    if (DoCorrectMouseX)
                    {
                        mx = MouseX - WPB / 2;
                    }
                    else
                    {
                        mx = MouseX;
                    }

                    DrawOnPB.UpdateTabPoint(mx, MouseY, (int)decalX, (int)decalY, scale, scaleh);
                }
            }
            catch (Exception ex)
            {
                return (false);
            }

            return (false);
        }


        /// <summary>
        /// Converts a screen position to image coordinates by inverting the paint transform:
        /// (screen - decal - 0.5) / scale, truncated toward zero. For example, mouse x 26, decalX 5
        /// and scale 2 give 10.25, so 10. The results are written through the two pointers, which
        /// must point to writable ints.
        /// </summary>
        internal static unsafe bool GetXYPosition2D3D(int _MouseX, int _MouseY, int* posretX, int* posretY)
        {
            int posX;
            int posY;

            posX = (int)((_MouseX - decalX - 0.5) / scale);
            posY = (int)((_MouseY - decalY - 0.5) / scaleh);

            // In split view a right-half x is first moved into the left half, so both halves
            // report the same image column. The y value is the same in both halves.
            if (modeshow == 3)
            {
                int wb = WPB / 2;
                if (_MouseX > wb)
                {
                    _MouseX = _MouseX - wb;
                    posX = (int)((_MouseX - decalX - 0.5) / scale);
                }
            }

            *posretX = posX;
            *posretY = posY;

            return true;
        }


        /// <summary>
        /// Writes one parameter into the document, passing the flag that forces a dot as the
        /// decimal separator.
        /// </summary>
        internal static bool SaveToPARXML(PARAMMODULEOBJ POBJ, ref XmlDocument doc)
        {
            return (POBJ.SaveToPARXML(ref doc, MemHeaderModulesForceDecimalDotPAR));
        }

        /// <summary>
        /// Expects an empty document. The declaration is inserted while no root exists yet, so it
        /// ends up first, and the root is appended after it. Each parameter object then writes
        /// itself into the document.
        /// </summary>
        internal static bool SaveToPARXML(List<PARAMMODULEOBJ> tPOBJ, ref XmlDocument doc)
        {
            XmlElement root;
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", "");
            root = doc.CreateElement("Root");
            doc.InsertBefore(xmldecl, doc.DocumentElement);
            doc.AppendChild(root);

            for (int i = 0; i < tPOBJ.Count; i++)
            {
                tPOBJ[i].SaveToPARXML(ref doc, MemHeaderModulesForceDecimalDotPAR);
            }

            return (true);
        }

        /// <summary>
        /// Header values are prepended to the root one by one, so they end up in reverse order
        /// ahead of the parameter elements. BatchMode, added last, becomes the first child, which
        /// UpdateBatchModeToPARXML relies on.
        /// </summary>
        internal static bool SaveToPARXML(HEADERMODULEOBJ head, ref XmlDocument doc)
        {
            //save data in params header
            XmlElement vartmp;
            string name;

            try
            {
                name = "IN";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.IN);
                doc.DocumentElement.PrependChild(vartmp);
                name = "OUT";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.OUT);
                doc.DocumentElement.PrependChild(vartmp);
                name = "OUTPREV";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.PREV);
                doc.DocumentElement.PrependChild(vartmp);

                name = "Time";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.Time);
                doc.DocumentElement.PrependChild(vartmp);

                name = "Axe3D";
                vartmp = doc.CreateElement(name);
                // Integers are written with their default ToString. Only the Scale value below
                // chooses its culture explicitly.
                int axe = head.Axe3D;
                vartmp.SetAttribute("Value", axe.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "Plan3D";
                vartmp = doc.CreateElement(name);
                int p3 = head.Plan3D;
                vartmp.SetAttribute("Value", p3.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "FileDir";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.FileDir);
                doc.DocumentElement.PrependChild(vartmp);

                name = "FileName";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.FileName);
                doc.DocumentElement.PrependChild(vartmp);

                name = "FileNameFull";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.FileNameFull);
                doc.DocumentElement.PrependChild(vartmp);

                name = "LUT";
                vartmp = doc.CreateElement(name);
                int LUT = head.LUT;
                vartmp.SetAttribute("Value", LUT.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "LUTmin";
                vartmp = doc.CreateElement(name);
                int LUTmin = head.LUTmin;
                vartmp.SetAttribute("Value", LUTmin.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "LUTmax";
                vartmp = doc.CreateElement(name);
                int LUTmax = head.LUTmax;
                vartmp.SetAttribute("Value", LUTmax.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "Export";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.FileExport);
                doc.DocumentElement.PrependChild(vartmp);

                name = "MaskTXT";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.MASKTXT);
                doc.DocumentElement.PrependChild(vartmp);

                name = "MaskFDA";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.MASKFDA);
                doc.DocumentElement.PrependChild(vartmp);

                name = "MaskPNG";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.MASKPNG);
                doc.DocumentElement.PrependChild(vartmp);

                name = "MaskBMP";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", head.MASKBMP);
                doc.DocumentElement.PrependChild(vartmp);

                name = "Xoffset";
                vartmp = doc.CreateElement(name);
                int decX = head.decalX;
                vartmp.SetAttribute("Value", decX.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "Yoffset";
                vartmp = doc.CreateElement(name);
                int decY = head.decalY;
                vartmp.SetAttribute("Value", decY.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "Scale";
                vartmp = doc.CreateElement(name);
                double zo = head.scale;
                // The number takes a dot when the module forces it for its parameters, and the
                // current culture's separator otherwise.
                vartmp.SetAttribute("Value", zo.ToString(MemHeaderModulesForceDecimalDotPAR ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
                doc.DocumentElement.PrependChild(vartmp);

                name = "ScreenW";
                vartmp = doc.CreateElement(name);
                int sw = head.WPB;
                vartmp.SetAttribute("Value", sw.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "ScreenH";
                vartmp = doc.CreateElement(name);
                int sh = head.HPB;
                vartmp.SetAttribute("Value", sh.ToString());
                doc.DocumentElement.PrependChild(vartmp);

                name = "procExecute";
                vartmp = doc.CreateElement(name);
                // Booleans are written as lowercase literals rather than bool.ToString, which
                // would give "True". This lowercase form is the one INIBool accepts.
                string valb = "false";
                if (head.procExecute) { valb = "true"; }
                vartmp.SetAttribute("Value", valb);
                doc.DocumentElement.PrependChild(vartmp);

                name = "BatchMode";
                vartmp = doc.CreateElement(name);
                valb = "false";
                if (head.BatchMode) { valb = "true"; }
                vartmp.SetAttribute("Value", valb);
                doc.DocumentElement.PrependChild(vartmp);
            }
            catch (Exception ex)
            {
                // On failure the elements already prepended stay in the document.
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Builds the whole document in memory first: the parameters, then the header prepended in
        /// front of them. Only then does it replace the file on disk, so the file is written in one
        /// pass. It returns false if anything from deletion to saving throws.
        /// </summary>
        internal static bool SaveToPARXML(List<PARAMMODULEOBJ> tPOBJ, HEADERMODULEOBJ head, string fn)
        {
            FileStream fs = null;
            XmlWriterSettings settings;

            XmlDocument doc = null;
            doc = new XmlDocument();

            SaveToPARXML(tPOBJ, ref doc);
            SaveToPARXML(head, ref doc);
            fs = null;

            try
            {
                if (File.Exists(fn))
                {
                    File.Delete(fn);
                }

                fs = new FileStream(fn, FileMode.Create);
                fs.Lock(0, fs.Length);
                settings = new XmlWriterSettings();
                // The false argument means UTF-8 without a byte-order mark, matching the utf-8
                // declaration.
                settings.Encoding = new UTF8Encoding(false);
                settings.Indent = true;
                XmlWriter xwrite = XmlWriter.Create(fs, settings);
                doc.Save(xwrite);

                fs.Unlock(0, fs.Length);
                fs.Close();
            }
            catch (Exception ex)
            {

                // The stream is closed on failure only if it was opened.
                if (fs != null)
                {
                    fs.Close();
                }
                return (false);
            }
            return (true);
        }

        internal static bool UpdateFromPARXML(PARAMMODULEOBJ POBJ, XmlDocument doc)
        {
            bool ok = POBJ.UpdateFromPARXML(doc);
            return ok;
        }


        /// <summary>
        /// Applies the document to every parameter except those typed "Hide". The method returns
        /// false only when an exception escapes, and by then the objects before it have already
        /// been updated.
        /// </summary>
        internal static bool UpdateFromPARXML(ref List<PARAMMODULEOBJ> tPOBJ, XmlDocument doc)
        {
            try
            {
                for (int i = 0; i < tPOBJ.Count; i++)
                {
                    if (tPOBJ[i].Type != "Hide")
                    {
                        tPOBJ[i].UpdateFromPARXML(doc);
                    }
                }

                return (true);
            }
            catch (Exception ex)
            {
            }
            return (false);
        }

        internal static bool UpdateFromPARXML(ref List<PARAMMODULEOBJ> tPOBJ, string fn)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the file.
            doc.XmlResolver = null;
            try
            {
                doc.Load(fn);
            }
            catch (Exception ex)
            {
                // A missing or malformed file returns false before any parameter is touched.
                return (false);
            }
            return UpdateFromPARXML(ref tPOBJ, doc);
        }

        /// <summary>
        /// Edits an existing PAR file in place. It sets BatchMode to true and rewrites FileName,
        /// FileDir and FileNameFull from the shared buffers. The file is saved only after all four
        /// replacements succeed, and any failure returns false.
        /// </summary>
        internal static unsafe bool UpdateBatchModeToPARXML(string fn)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlElement vartmp;
            XmlNodeList nl;

            try
            {
                doc.Load(fn);

                vartmp = null;
                string name;
                name = "BatchMode";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", "true");
                // BatchMode is found by position rather than by name: it must be the root's first
                // child, as SaveToPARXML(head) leaves it.
                doc.DocumentElement.ReplaceChild(vartmp, doc.DocumentElement.FirstChild);

                name = "FileName";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", new string(MemFileNameData0));
                nl = GetTag(doc, name);
                // Only the first element with each tag name is replaced.
                doc.DocumentElement.ReplaceChild(vartmp, nl[0]);

                name = "FileDir";
                vartmp = doc.CreateElement(name);
                vartmp.SetAttribute("Value", new string(MemDirData0));
                nl = GetTag(doc, name);
                doc.DocumentElement.ReplaceChild(vartmp, nl[0]);

                name = "FileNameFull";
                vartmp = doc.CreateElement(name);
                // FileNameFull keeps only the file name part of the stored path. For example, a
                // path ending in a folder and "a.txt" is stored as "a.txt".
                vartmp.SetAttribute("Value", Path.GetFileName(new string(MemFileNameFullData0)));
                nl = GetTag(doc, name);
                doc.DocumentElement.ReplaceChild(vartmp, nl[0]);

                doc.Save(fn);
            }
            catch (Exception ex)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Loads the file, then builds the parameter list from it. A load failure returns false and
        /// leaves the list as it was.
        /// </summary>
        internal static bool InitFromINIXML(string fn, ref List<PARAMMODULEOBJ> tPobj)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fn);
            }
            catch (Exception ex)
            {
                return (false);
            }

            return InitFromINIXML(doc, ref tPobj);
        }

        /// <summary>
        /// One PARAMMODULEOBJ per Param element of a module's INI.xml, in document order. An absent
        /// attribute leaves what the constructor set.
        /// </summary>
        internal static bool InitFromINIXML(XmlDocument doc, ref List<PARAMMODULEOBJ> tPobj)
        {
            try
            {
                // The list is cleared before parsing, so an exception midway leaves only the
                // parameters read so far.
                tPobj.Clear();
                XmlNodeList tag = GetTag(doc, "Param");
                for (int i = 0; i < tag.Count; i++)
                {
                    XmlNode n = tag[i];
                    PARAMMODULEOBJ p = new PARAMMODULEOBJ();
                    // Init receives the constructor's Value. The Value attribute is applied
                    // afterwards by InitValue.
                    p.Init(INIAttribute(n, "Id", p.Id), INIAttribute(n, "Name", p.Name), p.Value, INIAttribute(n, "Desc", p.Desc), INIAttribute(n, "Expert", p.Expert));
                    p.InitValue(INIAttribute(n, "Value", p.Value));
                    // Type selects the setup call. An unrecognised type string is stored as it is,
                    // with no type-specific setup. "LStr" is handled by InitTypeMStr.
                    string type = INIAttribute(n, "Type", p.Type);
                    if (type == "Nud")
                    {
                        p.InitTypeNud(INIDouble(n, "NUDmin", p.NUDmin), INIDouble(n, "NUDmax", p.NUDmax), INIBool(n, "NUDautomin", p.NUDautomin), INIBool(n, "NUDautomax", p.NUDautomax),
                            INIDouble(n, "NUDincr", p.NUDincr), INIInt(n, "NUDnbdec", p.NUDnbdec), INIBool(n, "NUDperiodic", p.NUDperiodic), INIBool(n, "NUDlineaire", p.NUDlineaire),
                            INIBool(n, "NUDmouseupdown", p.NUDmouseupdown), INIBool(n, "NUDmouserightleft", p.NUDmouserightleft), INIInt(n, "NUDlimitnextgui", p.NUDlimitnextgui),
                            INIInt(n, "NUDdecallimitnextgui", p.NUDdecallimitnextgui), INIInt(n, "NUDmaxlimitnextgui", p.NUDmaxlimitnextgui), INIBool(n, "NUDXpos", p.NUDXpos));
                    }
                    else if (type == "Str") p.InitTypeStr();
                    else if (type == "Bool") p.InitTypeBool();
                    else if (type == "LStr") p.InitTypeMStr(INIAttribute(n, "MSTRliste", ""), INIAttribute(n, "MSTRlistegui", ""), INIBool(n, "MSTRForceNoSortOrder", p.MSTRForceNoSortOrder));
                    else if (type == "FSelect") p.InitTypeFSelect(INIAttribute(n, "SELECTfilter", p.SELECTfilter));
                    else if (type == "SSelect") p.InitTypeSSelect(INIAttribute(n, "SELECTfilter", p.SELECTfilter));
                    else if (type == "DSelect") p.InitTypeDSelect(INIAttribute(n, "OldStyle", ""));
                    else p.Type = type;
                    // The visibility attributes are read for every type, each falling back to the
                    // object's current value.
                    p.VisibleIfBoolId = INIAttribute(n, "VisibleIfBoolId", p.VisibleIfBoolId);
                    p.NoVisibleIfBoolId = INIAttribute(n, "NoVisibleIfBoolId", p.NoVisibleIfBoolId);
                    p.VisibleIfLStrId = INIAttribute(n, "VisibleIfLStrId", p.VisibleIfLStrId);
                    p.NoVisibleIfLStrId = INIAttribute(n, "NoVisibleIfLStrId", p.NoVisibleIfLStrId);
                    p.VisibleIfLStrValue = INIAttribute(n, "VisibleIfLStrValue", p.VisibleIfLStrValue);
                    tPobj.Add(p);
                }
            }
            catch (Exception ex)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Uses the fallback only when the attribute is missing. A present but empty attribute
        /// returns its empty text.
        /// </summary>
        static string INIAttribute(XmlNode n, string name, string absent)
        {
            return n.Attributes[name] == null ? absent : GetAttribute(n, name);
        }

        /// <summary>
        /// Present text is parsed by GetDoubleFromStr, and a missing attribute returns the
        /// fallback.
        /// </summary>
        static double INIDouble(XmlNode n, string name, double absent)
        {
            return n.Attributes[name] == null ? absent : GetDoubleFromStr(GetAttribute(n, name));
        }

        static int INIInt(XmlNode n, string name, int absent)
        {
            return n.Attributes[name] == null ? absent : GetIntFromStr(GetAttribute(n, name));
        }

        static bool INIBool(XmlNode n, string name, bool absent)
        {
            // Only the exact text "true" gives true. "True" or "1" give false, not the fallback.
            return n.Attributes[name] == null ? absent : GetAttribute(n, name) == "true";
        }

        /// <summary>
        /// Copies the control's string value into the parameter whose Id matches, and returns
        /// whether it matched.
        /// </summary>
        internal static bool UpdateFromGUI(PARAMMODULEOBJ POBJ, TRGUI gui)
        {
            if (gui.GetId() == POBJ.Id)
            {
                POBJ.Value = gui.GetStringValue();
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Every object with the control's Id is updated, not just the first, so duplicate Ids all
        /// receive the same value. The result is true if any matched.
        /// </summary>
        internal static bool UpdateFromGUI(List<PARAMMODULEOBJ> tabPOBJ, TRGUI gui)
        {
            bool ba = false;
            for (int i = 0; i < tabPOBJ.Count; i++)
            {
                if (UpdateFromGUI(tabPOBJ[i], gui))
                {
                    ba = true;
                }
            }
            return (ba);
        }

        /// <summary>
        /// An empty parameter list returns false at once. Otherwise every control is applied, and
        /// the result is true if at least one control found a matching Id.
        /// </summary>
        internal static bool UpdateFromGUI(List<PARAMMODULEOBJ> tabPOBJ, List<TRGUI> tabgui)
        {
            if (tabPOBJ.Count <= 0)
            {
                return false;
            }

            bool ba = false;
            for (int i = 0; i < tabgui.Count; i++)
            {
                if (UpdateFromGUI(tabPOBJ, tabgui[i]))
                {
                    ba = true;
                }
            }
            return (ba);
        }

        internal static double ConvertToDouble(string A)
        {
            double res = 0.0;
            CultureInfo ci;

            CultureInfo uk;
            uk = CultureInfo.CreateSpecificCulture("en-EN");

            ci = CultureInfo.CreateSpecificCulture("fr-FR");

            // Under the current culture "1.5" may be read differently than under French. The first
            // culture that parses the text wins, even if another culture would read it another
            // way. The current culture takes no thousands separators, so "1,5" is not read as 15.
            if (Double.TryParse(A, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out res))
            {
                return (res);
            }
            else if (Double.TryParse(A, System.Globalization.NumberStyles.Any, ci, out res))
            {
                return (res);
            }

            // In the final attempt a failed TryParse sets res to 0, so text no culture can parse
            // gives 0.
            Double.TryParse(A, System.Globalization.NumberStyles.Any, uk, out res);
            return (res);
        }
    }
