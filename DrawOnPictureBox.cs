/*
 * Keeps an overlay bitmap and the pointer positions needed to draw marks on it over a zoomed,
 * offset picture. Mouse positions arrive in screen pixels with an offset and a scale; the InitP0,
 * UpdateP1, UpdateTabPoint and DoMouseDown methods store these and convert each position into
 * image pixels, filling P0, P1 or the TabPoint list. DrawOnOverTabPoint then strokes the collected
 * image points onto BMPOver in the color picked by TypeMark, but only between Start and Stop. All
 * conversions read the shared MouseX, MouseY, DX, DY, scale and scaleh fields, so whichever method
 * last set them decides the result.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;

class DrawOnPictureBox
{
    /// <summary>
    /// Target of all drawing; set by the one-argument constructor, InitBMP or InitDrawSketch(W, H),
    /// and must be non-null before DrawOnOverTabPoint draws.
    /// </summary>
    public System.Drawing.Bitmap BMPOver;

    public int WBMP;
    public int HBMP;

    /// <summary>
    /// Screen offset of image pixel 0: screen x = image x * scale + DX, and screen y = image y *
    /// scaleh + DY.
    /// </summary>
    public int DX;
    public int DY;
    public double scale;
    public double scaleh;

    public System.Drawing.Point P0;
    public System.Drawing.Point P1;
    public Color cMark1;
    public Color cMark2;
    public Color cMark3;
    /// <summary>
    /// Pen width and dot diameter in image pixels; 20 by default, 5 after either InitDrawSketch.
    /// </summary>
    public int tMark;

    public bool DoSketch;
    public bool EnableDraw;

    /// <summary>
    /// Chooses the color: 2 gives cMark2, 3 gives cMark3, any other value cMark1.
    /// </summary>
    public int TypeMark;

    public int MouseX;
    public int MouseY;

    /// <summary>
    /// Image-pixel points, built alongside TabPointScreen, which holds the same clicks in raw
    /// screen pixels; each UpdateTabPoint call adds one entry to each list.
    /// </summary>
    public List<Point> TabPoint;
    public List<Point> TabPointScreen;

    public bool Final;
    public string memfn;
    public string Idfn;

    public int DrawMode;

    public bool hidesketch;

    /// <summary>
    /// Chains to the parameterless constructor first, so the lists and default colors exist before
    /// the bitmap is stored.
    /// </summary>
    public DrawOnPictureBox(Bitmap _BMPOver) : this()
    {
        BMPOver = _BMPOver;
    }

    public DrawOnPictureBox()
    {
        TabPoint = new List<Point>();
        TabPointScreen = new List<Point>();

        EnableDraw = false;

        DrawMode = 0; // egal rien
        DoSketch = false;
        TypeMark = 0; // 0 1 2 3
        cMark1 = Color.Red;
        cMark2 = Color.Blue;
        cMark3 = Color.Black;
        tMark = 20;
        Final = false;
        hidesketch = true;
    }

    public bool InitBMP(Bitmap _BMPOver)
    {
        BMPOver = _BMPOver;
        return true;
    }

    public bool InitDrawSketch()
    {
        cMark1 = Color.FromArgb(255, Color.OrangeRed.R, Color.OrangeRed.G, Color.OrangeRed.B);
        cMark2 = Color.FromArgb(255, Color.Indigo.R, Color.Indigo.G, Color.Indigo.B);
        // Adds one to each channel, so the third mark color is RGB 1,1,1 rather than pure black.
        cMark3 = Color.FromArgb(255, Color.Black.R + 1, Color.Black.G + 1, Color.Black.B + 1);
        TypeMark = 1;
        tMark = 5;
        DoSketch = false;
        DrawMode = 0;
        hidesketch = false;
        return true;
    }

    /// <summary>
    /// Returns false without touching any field when either size is zero or negative; otherwise
    /// replaces BMPOver with a fresh 32-bit ARGB bitmap of that size. Unlike the parameterless
    /// form, it leaves hidesketch as it was.
    /// </summary>
    public bool InitDrawSketch(int W, int H)
    {
        if (W <= 0)
        {
            return false;
        }
        if (H <= 0)
        {
            return false;
        }
        BMPOver = new Bitmap(W, H, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        cMark1 = Color.FromArgb(255, Color.OrangeRed.R, Color.OrangeRed.G, Color.OrangeRed.B);
        cMark2 = Color.FromArgb(255, Color.Indigo.R, Color.Indigo.G, Color.Indigo.B);
        cMark3 = Color.FromArgb(255, Color.Black.R + 1, Color.Black.G + 1, Color.Black.B + 1);
        TypeMark = 1;
        tMark = 5;
        DoSketch = false;
        DrawMode = 0;

        return true;
    }

    /// <summary>
    /// Each of these selectors only clears DoSketch and stores a DrawMode code from 1 to 6.
    /// </summary>
    public bool InitDrawLine()
    {
        DoSketch = false;
        DrawMode = 1;
        return true;
    }

    public bool InitDrawCircle()
    {
        DoSketch = false;
        DrawMode = 2;
        return true;
    }

    public bool InitDrawBox()
    {
        DoSketch = false;
        DrawMode = 3;
        return true;
    }

    public bool InitDrawLineHor()
    {
        DoSketch = false;
        DrawMode = 4;
        return true;
    }
    public bool InitDrawLineVer()
    {
        DoSketch = false;
        DrawMode = 5;
        return true;
    }

    public bool InitDrawPoint()
    {
        DoSketch = false;
        DrawMode = 6;
        return true;
    }

    public bool Start()
    {
        EnableDraw = true;
        return true;
    }

    public bool Stop()
    {
        EnableDraw = false;

        return true;
    }

    /// <summary>
    /// Returns 0 and draws nothing when drawing is disabled or no point has been collected;
    /// otherwise it draws and returns 1.
    /// </summary>
    public int DrawOnOverTabPoint()
    {
        if (!EnableDraw)
            return 0;

        if (TabPoint.Count <= 0)
            return 0;

        Point[] aP = TabPoint.ToArray();

        Color dcolor = cMark1;

        if (TypeMark == 2)
        {
            dcolor = cMark2;
        }

        if (TypeMark == 3)
        {
            dcolor = cMark3;
        }

        {
            using Graphics g = System.Drawing.Graphics.FromImage(BMPOver);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
            using Pen p = new Pen(dcolor, (float)tMark);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            p.StartCap = LineCap.Round;
            p.EndCap = LineCap.Round;
            p.DashCap = DashCap.Round;
            p.LineJoin = LineJoin.Round;

            // A single point cannot make a polyline, so it becomes a filled dot: with tMark 5 and
            // a point at 10,10, the circle's box starts at 8,8 (5/2 is 2 in integer math) and is 5
            // wide; widths of 1 or less draw one pixel.
            if (aP.Length == 1)
            {
                using SolidBrush brush = new SolidBrush(dcolor);

                int markSize = tMark;
                if (markSize > 1)
                {
                    g.FillEllipse(brush, aP[0].X - tMark / 2, aP[0].Y - tMark / 2, markSize, markSize);
                }
                else
                {
                    g.FillRectangle(brush, aP[0].X, aP[0].Y, 1, 1);
                }
            }
            else
            {
                // Two or more points are joined in list order; round caps and joins keep corners
                // and ends smooth at wide pen sizes.
                g.DrawLines(p, aP);
            }
        }

        // Runs after the inner block has disposed the Graphics and brush, so the bitmap is handed
        // over by ref only once drawing on it is finished.
        Module1.AlphaChangeAndBlackZeroBMP32ARGB(ref BMPOver, 128);

        return 1;
    }

    public void InitP0(int mx, int my, int decalx, int decaly, double s, double sh)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;
        scaleh = sh;

        // Converts from the values just stored, so P0 is the image pixel under the pointer at this
        // offset and zoom.
        P0.X = XScreenToImage();
        P0.Y = YScreenToImage();
    }

    /// <summary>
    /// Does not touch scaleh, so YScreenToImage divides by whatever vertical scale an earlier call
    /// left.
    /// </summary>
    public void InitP0(int mx, int my, int decalx, int decaly, double s)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;

        P0.X = XScreenToImage();
        P0.Y = YScreenToImage();
    }

    /// <summary>
    /// Only records the pointer, offset and scales; no point is computed or stored.
    /// </summary>
    public void UpdatePosition(int mx, int my, int decalx, int decaly, double s, double sh)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;
        scaleh = sh;
    }

    public void UpdatePosition(int mx, int my, int decalx, int decaly, double s)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;
    }

    public void UpdateP1(int mx, int my, int decalx, int decaly, double s, double sh)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;
        scaleh = sh;

        P1.X = XScreenToImage();
        P1.Y = YScreenToImage();
    }

    public void UpdateP1(int mx, int my, int decalx, int decaly, double s)
    {
        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;

        P1.X = XScreenToImage();
        P1.Y = YScreenToImage();
    }

    public void UpdateTabPoint(int mx, int my, int decalx, int decaly, double s, double sh)
    {
        Point p = new Point();

        p.X = mx;
        p.Y = my;

        // Added before the fields are updated, since this list keeps the raw screen coordinates.
        TabPointScreen.Add(p);

        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;
        scaleh = sh;

        // Point is a struct, so the copy already added to TabPointScreen keeps the screen values
        // while p is reused for the image values.
        p.X = XScreenToImage();
        p.Y = YScreenToImage();

        TabPoint.Add(p);
    }

    public void UpdateTabPoint(int mx, int my, int decalx, int decaly, double s)
    {
        Point p = new Point();

        p.X = mx;
        p.Y = my;

        TabPointScreen.Add(p);

        MouseX = mx;
        MouseY = my;
        DX = decalx;
        DY = decaly;
        scale = s;

        p.X = XScreenToImage();
        p.Y = YScreenToImage();

        TabPoint.Add(p);
    }

    /// <summary>
    /// Empties the old lists and then swaps in new ones, so any other holder of the old lists sees
    /// them emptied rather than keeping the points.
    /// </summary>
    public void ClearTabPoint()
    {
        if (TabPoint != null)
            TabPoint.Clear();

        if (TabPointScreen != null)
            TabPointScreen.Clear();

        TabPoint = new List<Point>();
        TabPointScreen = new List<Point>();
    }



    public int XImageToScreen(int val)
    {
        // Inverse of the screen-to-image conversion: with scale 2 and DX 50, image x 100 gives
        // 250.
        int temp = (int)(scale * val + DX);
        return temp;
    }

    public int YImageToScreen(int val)
    {
        int temp = (int)(scaleh * val + DY);
        return temp;
    }

    public int XScreenToImage()
    {
        // Subtracts the offset, then divides by the zoom, truncating toward zero: MouseX 251, DX
        // 50 and scale 2 give 100.5, stored as 100.
        int temp = (int)(((double)MouseX - DX) / scale);
        return temp;
    }

    public int XScreenToImage(int val)
    {
        int temp = (int)(((double)val - DX) / scale);
        return temp;
    }

    public int YScreenToImage()
    {
        // Uses scaleh for the vertical axis, so the two axes may be zoomed differently.
        int temp = (int)(((double)MouseY - DY) / scaleh);
        return temp;
    }

    public int YScreenToImage(int val)
    {
        int temp = (int)(((double)val - DY) / scaleh);
        return temp;
    }

    public Color ColorInUse()
    {
        // Same choice as in DrawOnOverTabPoint: TypeMark 2 or 3 picks the second or third color,
        // anything else the first.
        Color temp = cMark1;

        if (TypeMark == 2)
            temp = cMark2;

        if (TypeMark == 3)
            temp = cMark3;

        return temp;
    }

    //DoMouseDown
    public bool DoMouseDown(int MouseX, int MouseY, int decalX, int decalY, int scale, int scaleh)
    {

        // Each press starts a new stroke: earlier points are dropped before P0 is set from the
        // press position.
        ClearTabPoint();

        InitP0(MouseX, MouseY, decalX, decalY, scale, scaleh );

        return true;
    }

    /// <summary>
    /// The integer scale widens to double in the call; the parameters hide the fields of the same
    /// names, and InitP0 copies them into those fields.
    /// </summary>
    public bool DoMouseDown(int MouseX, int MouseY, int decalX, int decalY, int scale)
    {

        ClearTabPoint();

        InitP0(MouseX, MouseY, decalX, decalY, scale);

        return true;
    }
}
