using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/// <summary>
/// Bouton Rond du Tr
/// </summary>
internal class TRGUIRoundButton : TRGUI
{ //exemple Ok 
    public int tBord;
    public int Id;
    public bool centerscreenX;
    public bool centerscreenY;
    public ActionRoundButtonClick ACTIONROUNDBUTTONCLICK;
    public bool DoACTIONROUNDBUTTONCLICK;
    private int XX;
    private int YY;
    private string Str;
    private Font Ft;
    private int alphastr;
    private int R;
    private int Rmin;
    private int Rmax;
    private bool MouseIsOn;
    private bool MouseIsPress;
    private string SpecialDraw;
    private Color ColorButton;


    /// <summary>
    /// Same edge-relative and centring rules as TRGUIText. The bottom-edge test reads YY, which
    /// here has just been set to Y.
    /// </summary>
    private void MaJXXYY(Graphics g)
    {
        this.XX = this.X;
        this.YY = this.Y;
        if (this.X < 0)
            if (!this.centerscreenX)
                this.XX = (int)(this.XX + (double)g.VisibleClipBounds.Size.Width);
        if (this.YY < 0)
            if (!this.centerscreenY)
                this.YY = (int)(this.YY + (double)g.VisibleClipBounds.Size.Height);
        if (this.centerscreenX)
        {
            double width = g.VisibleClipBounds.Size.Width;
            width = width * 0.5;
            this.XX = (int)((double)this.XX + width);
        }
        if (this.centerscreenY)
        {
            double height = g.VisibleClipBounds.Size.Height;
            height = height * 0.5;
            this.YY = (int)((double)this.YY + height);
        }
    }

    public TRGUIRoundButton()
    {
        alphastr = 255;
        SetVisible(true);
        this.DoACTIONROUNDBUTTONCLICK = true;
    }


    public override int Draw(Graphics g)
    {
        if (visible == false) return -1;
        if (Str == "")
            return -1;
        Size Siz = TextRenderer.MeasureText(Str, Ft);
        // DX and DY centre the text inside the circle of diameter R.
        int DX = (R - Siz.Width) / 2;
        int DY = (R - Siz.Height) / 2;
        int DALPHA = 50;
        // The button is darker under the mouse: alpha 100 against 50.
        if (!MouseIsOn)
            DALPHA = 50; else DALPHA = 100;
        Color CC = Color.FromArgb(DALPHA, 30, 30, 30);
        // "Fonction" buttons shift their label 10 px right and use ColorButton at 50 more alpha.
        if (SpecialDraw == "Fonction")
        {
            DX = DX + 10;
            CC = Color.FromArgb(DALPHA + 50, ColorButton.R, ColorButton.G, ColorButton.B);
        }
        //Les Contours
        MaJXXYY(g);
        // Light ring 2 px wider on each side, drawn before the fill so the fill covers its centre.
        using (SolidBrush ring = new SolidBrush(Color.FromArgb(DALPHA, 235, 235, 235))) g.FillEllipse(ring, XX - 2, YY - 2, R + 4, R + 4);
        using (SolidBrush fill = new SolidBrush(CC)) g.FillEllipse(fill, XX, YY, R, R);
        Module1.DrawTextWithShadowAlpha(g, Str, Ft, alphastr, XX + DX, YY + DY);
        if (SpecialDraw == "Plus" || SpecialDraw == "Moins")
        {
            // The horizontal bar is shared by Plus and Moins; Plus adds the vertical bar below.
            float yyyk = YY + R / 2;
            int Xcr = this.XX;
            Module1.DrawLineWithShadow(g, Xcr + 3, yyyk, Xcr + R - 2, yyyk, 2);
        }
        if (SpecialDraw == "Plus")
        {
            int aa = this.YY;
            float yy = this.XX + R / 2;
            Module1.DrawLineWithShadow(g, yy, aa + 3, yy, aa + R - 2, 2);
        }
        if (SpecialDraw == "Croix")
        {
            // Cross lines run from 15% to 85% of R, e.g. R = 40 gives a diagonal from +6 to +34.
            double XckR = R;
            double CkR = XckR * 0.85;
            double YcR = YY;
            double XcR = XX;
            double DcR = XckR * 0.15;
            Module1.DrawLineWithShadow(g, (float)(DcR + XcR), (float)(DcR + YcR), (float)(XcR + CkR), (float)(YcR + CkR), 2);
            double XckRr = R;
            double CkRr = XckRr * 0.85;
            double YcRr = YY;
            double DcRr = XckRr * 0.15;
            double XcRr = XX;
            Module1.DrawLineWithShadow(g, (float)(XcRr + CkRr), (float)(DcRr + YcRr), (float)(DcRr + XcRr), (float)(YcRr + CkRr), 2);

        }
        if (SpecialDraw == "Rond")
        {
            Color CRond = Color.FromArgb(255, 235, 235, 235);
            // Centred dot of diameter R/2, offset R/4 from the corner.
            int Rond = R / 2;
            int Rond2 = R / 4;
            using (SolidBrush rond = new SolidBrush(CRond)) g.FillEllipse(rond, XX + Rond2, YY + Rond2, Rond, Rond);
        }

        if (SpecialDraw == "Haut")
        {
            // Chevron pointing up: two strokes meet at the centre, 9 px above it, with their ends
            // 8 px below.
            int Rondy7 = R / 2;
            int YR7 = YY;
            int XR7 = XX;
            Module1.DrawLineWithShadow(g, XR7 + 3, Rondy7 + YR7 + 8, Rondy7 + XR7, Rondy7 + YR7 - 9, 2);
            int Rondy8 = R;
            int Rondy7r8 = Rondy8 / 2;
            int YR7r8 = YY;
            int XR7r8 = XX;
            Module1.DrawLineWithShadow(g, Rondy7r8 + XR7r8, Rondy7r8 + YR7r8 - 9, XR7r8 + Rondy8 - 3, Rondy7r8 + YR7r8 + 8, 2);

        }
        if (SpecialDraw == "Bas")
        {

            int Rockk = R / 2;
            int YYhh = YY;
            int XXhh = XX;
            Module1.DrawLineWithShadow(g, XXhh + 3, Rockk + YYhh - 8, Rockk + XXhh, Rockk + YYhh + 9, 2);
            int Rzer = R;
            int Rockrr = Rzer / 2;
            int YYhhr = YY;
            int XXhhr = XX;
            Module1.DrawLineWithShadow(g, Rockrr + XXhhr, Rockrr + YYhhr + 9, XXhhr + Rzer - 3, Rockrr + YYhhr - 8, 2);

        }
        if (SpecialDraw == "Droite")
        {
            int Ron77 = R / 2;
            int YY7 = YY;
            int XX7 = XX;
            Module1.DrawLineWithShadow(g, Ron77 + XX7 - 8, YY7 + 3, Ron77 + XX7 + 9, Ron77 + YY7, 2);
            int YYy7 = YY;
            int Rzeral7 = R;
            int Rl7 = Rzeral7 / 2;
            int XXl7 = XX;
            Module1.DrawLineWithShadow(g, Rl7 + XXl7 + 9, Rl7 + YYy7, Rl7 + XXl7 - 8, YYy7 + Rzeral7 - 3, 2);
        }
        if (SpecialDraw == "Gauche")
        {
            int Ron778 = R / 2;
            int YY7r8 = YY;
            int XX7r8 = XX;
            Module1.DrawLineWithShadow(g, Ron778 + XX7r8 + 8, YY7r8 + 3, Ron778 + XX7r8 - 9, Ron778 + YY7r8, 2);
            int YYy7r8 = YY;
            int Rzeral7r8 = R;
            int Rl7r8 = Rzeral7r8 / 2;
            int XXl7r8 = XX;
            Module1.DrawLineWithShadow(g, Rl7r8 + XXl7r8 - 9, Rl7r8 + YYy7r8, Rl7r8 + XXl7r8 + 8, YYy7r8 + Rzeral7r8 - 3, 2);
        }

        // A disabled button gets the same 15%–85% cross drawn over whatever it shows.
        if (enabled == false)
        {
            double rrez = R;
            int off = (int)(rrez * 0.15);
            int off2 = (int)(rrez * 0.85);
            int XXb = XX;
            int YYb = YY;
            Module1.DrawLineWithShadow(g, XXb + off, YYb + off, XXb + off2, YYb + off2, 2);
            Module1.DrawLineWithShadow(g, XXb + off2, YYb + off, XXb + off, YYb + off2, 2);
        }
        return 0;
    }


    /// <summary>
    /// Parameter Rmin hides the field of the same name; the given value is a lower bound on the
    /// diameter.
    /// </summary>
    public void SetStr(string _str, int Rmin)
    {
        SetStr(_str);
        if (R < Rmin) R = Rmin;
    }
    /// <summary>
    /// Diameter is the text diagonal plus 2*tBord; for example, 30x40 text with tBord 5 gives 50 +
    /// 10 = 60. Setting text also clears any pending press and renames the widget.
    /// </summary>
    public void SetStr(string _str)
    {
        SetName(_str);
        Str = _str;
        if (Ft == null)
        {
            Ft = new Font("Segoe UI", 18, FontStyle.Regular, GraphicsUnit.Pixel);
        }
        Size s = TextRenderer.MeasureText(Str, Ft);
        int s2 = s.Width * s.Width;
        int s1 = s.Height * s.Height;
        int ssss = (int)Math.Sqrt(s1 + s2);

        R = tBord * 2 + ssss;

        MouseIsPress = false;

    }
    public void SetFt(Font _ft)
    {
        Ft = _ft;
        SetStr(Str);
    }

    public void SetSpecialDraw(string val)
    {
        SpecialDraw = val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseMove(int MX, int MY)
    {
        if (visible == false) return false;
        int r = R;
        int RR = r / 2;
        int mxx = XX + RR;
        int myy = YY + RR;
        int X2 = MX - mxx;
        int Y2 = MY - myy;
        // Point-in-circle test against radius R/2, with the centre taken from the last Draw
        // position.
        if (X2 * X2 + Y2 * Y2 <= (r * r) / 4)
        {
            MouseIsOn = true;
        }
        else
        {
            MouseIsOn = false;
        }
        return false;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseDown([MarshalAs(UnmanagedType.U1)]bool isrightbutton)
    {
        if (visible == false || enabled == false) return false;
        if (MouseIsOn)
        {
            MouseIsPress = true;
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseUp()
    {
        // A disabled or hidden button does not clear MouseIsPress here; it records no press
        // either, so a press made while disabled never triggers.
        if (visible == false || enabled == false)
            return false;
        try
        {
            if (MouseIsPress && MouseIsOn && this.DoACTIONROUNDBUTTONCLICK)
            {
                // Copying the delegate to a local before the null check means a concurrent
                // unsubscribe cannot null it between the check and the call.
                ActionRoundButtonClick a = ACTIONROUNDBUTTONCLICK;
                if (a != null)
                    a(0);
            }
        }
        catch (NullReferenceException) { }
        MouseIsPress = false;
        return false;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetIsMouseOn()
    {
        if (visible == false) return false;
        return MouseIsOn;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool GetIsMouseIsPress()
    {
        if (visible == false) return false;
        return MouseIsPress;
    }

    public string GetStr()
    {
        return Str;
    }

    public void SetcenterscreenX([MarshalAs(UnmanagedType.U1)]bool val)
    {
        centerscreenX = val;
        SetX(X);
    }

    public void SetcenterscreenY([MarshalAs(UnmanagedType.U1)]bool val)
    {
        centerscreenY = val;
        SetY(Y);
    }

    public override void SetX(int _X)
    {
        X = _X;
    }

    public override void SetY(int _Y)
    {
        Y = _Y;
    }

    /// <summary>
    /// Round buttons ignore string values; their text changes only through SetStr.
    /// </summary>
    public override void SetStringValue(string _StringValue)
    {
        return;
    }

    public override string GetStringValue()
    {
        return "";
    }

    public void SetColor(Color C)
    {
        ColorButton = C;
    }

    public void SetAlphaStr(int _alpha)
    {
        alphastr = _alpha;
    }

    public int GetAlphaStr()
    {
        return alphastr;
    }

    /// <summary>
    /// Alpha here applies only to the label text, not to the circle.
    /// </summary>
    public override void SetAlpha(int _alpha)
    {
        alphastr = _alpha;
    }

    public override int GetAlpha()
    {
        return alphastr;
    }
}
