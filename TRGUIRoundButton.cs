/*
 * Draws a circular button sized from its caption, with an optional symbol drawn over it, and calls
 * a callback on click. SetStr measures the caption and sets the diameter R. Draw works out the
 * on-screen corner into XX and YY each time it runs, and DoMouseMove hit-tests against those
 * stored values, so hover and clicks follow the position of the last Draw. A click needs
 * DoMouseDown while the cursor is inside, then DoMouseUp while still inside, after which
 * ACTIONROUNDBUTTONCLICK is called with 0.
 */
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
    /// Turns X and Y into the drawing corner. A negative coordinate counts back from the right or
    /// bottom edge of the visible area unless that axis is centred: X -50 on an 800-pixel width
    /// gives XX 750. A centred axis adds half the size instead, so X -40 becomes 360.
    /// </summary>
    private void MaJXXYY(Graphics g)
    {
        this.XX = this.X;
        this.YY = this.Y;
        if (this.X < 0)
            if (!this.centerscreenX)
                this.XX = (int)(this.XX + g.VisibleClipBounds.Size.Width);
        if (this.YY < 0)
            if (!this.centerscreenY)
                this.YY = (int)(this.YY + g.VisibleClipBounds.Size.Height);
        if (this.centerscreenX)
        {
            this.XX = (int)(this.XX + g.VisibleClipBounds.Size.Width * 0.5);
        }
        if (this.centerscreenY)
        {
            this.YY = (int)(this.YY + g.VisibleClipBounds.Size.Height * 0.5);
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
        // Offsets that centre the caption in the R-by-R square: R 60 and a caption 30 wide give DX
        // 15.
        int DX = (R - Siz.Width) / 2;
        int DY = (R - Siz.Height) / 2;
        int DALPHA = 50;
        // A hovered button gets a more opaque ring and fill, alpha 100 instead of 50.
        if (MouseIsOn)
            DALPHA = 100;
        Color CC = Color.FromArgb(DALPHA, 30, 30, 30);
        // The Fonction style shifts the caption 10 pixels right and fills with the colour from
        // SetColor at an alpha 50 higher.
        if (SpecialDraw == "Fonction")
        {
            DX = DX + 10;
            CC = Color.FromArgb(DALPHA + 50, ColorButton.R, ColorButton.G, ColorButton.B);
        }
        //Les Contours
        MaJXXYY(g);
        // A pale ring 2 pixels wider on each side is painted first, then the fill over it, then
        // the caption on top.
        using (SolidBrush ring = new SolidBrush(Color.FromArgb(DALPHA, 235, 235, 235))) g.FillEllipse(ring, XX - 2, YY - 2, R + 4, R + 4);
        using (SolidBrush fill = new SolidBrush(CC)) g.FillEllipse(fill, XX, YY, R, R);
        Module1.DrawTextWithShadowAlpha(g, Str, Ft, alphastr, XX + DX, YY + DY);
        // Both Plus and Moins draw the horizontal bar; Plus adds the vertical bar below to make a
        // cross.
        if (SpecialDraw == "Plus" || SpecialDraw == "Moins")
        {
            int y = YY + R / 2;
            Module1.DrawLineWithShadow(g, XX + 3, y, XX + R - 2, y, 2);
        }
        if (SpecialDraw == "Plus")
        {
            int x = XX + R / 2;
            Module1.DrawLineWithShadow(g, x, YY + 3, x, YY + R - 2, 2);
        }
        // Croix draws two diagonals running from 15% to 85% of the diameter, leaving a margin
        // inside the circle.
        if (SpecialDraw == "Croix")
        {
            double outer = R * 0.85;
            double inner = R * 0.15;
            Module1.DrawLineWithShadow(g, (float)(inner + XX), (float)(inner + YY), (float)(XX + outer), (float)(YY + outer), 2);
            Module1.DrawLineWithShadow(g, (float)(XX + outer), (float)(inner + YY), (float)(inner + XX), (float)(YY + outer), 2);

        }
        // Rond adds a solid dot half the diameter wide, inset by a quarter so it sits in the
        // centre.
        if (SpecialDraw == "Rond")
        {
            Color CRond = Color.FromArgb(255, 235, 235, 235);
            int diameter = R / 2;
            int offset = R / 4;
            using (SolidBrush rond = new SolidBrush(CRond)) g.FillEllipse(rond, XX + offset, YY + offset, diameter, diameter);
        }

        // Each arrow style draws a chevron of two lines meeting near the centre, offset 8 or 9
        // pixels toward the pointing direction.
        if (SpecialDraw == "Haut")
        {
            int half = R / 2;
            Module1.DrawLineWithShadow(g, XX + 3, half + YY + 8, half + XX, half + YY - 9, 2);
            Module1.DrawLineWithShadow(g, half + XX, half + YY - 9, XX + R - 3, half + YY + 8, 2);

        }
        if (SpecialDraw == "Bas")
        {

            int half = R / 2;
            Module1.DrawLineWithShadow(g, XX + 3, half + YY - 8, half + XX, half + YY + 9, 2);
            Module1.DrawLineWithShadow(g, half + XX, half + YY + 9, XX + R - 3, half + YY - 8, 2);

        }
        if (SpecialDraw == "Droite")
        {
            int half = R / 2;
            Module1.DrawLineWithShadow(g, half + XX - 8, YY + 3, half + XX + 9, half + YY, 2);
            Module1.DrawLineWithShadow(g, half + XX + 9, half + YY, half + XX - 8, YY + R - 3, 2);
        }
        if (SpecialDraw == "Gauche")
        {
            int half = R / 2;
            Module1.DrawLineWithShadow(g, half + XX + 8, YY + 3, half + XX - 9, half + YY, 2);
            Module1.DrawLineWithShadow(g, half + XX - 9, half + YY, half + XX + 8, YY + R - 3, 2);
        }

        // A disabled button keeps its look but gets the same diagonal cross as Croix drawn over
        // it.
        if (enabled == false)
        {
            int inner = (int)(R * 0.15);
            int outer = (int)(R * 0.85);
            Module1.DrawLineWithShadow(g, XX + inner, YY + inner, XX + outer, YY + outer, 2);
            Module1.DrawLineWithShadow(g, XX + outer, YY + inner, XX + inner, YY + outer, 2);
        }
        return 0;
    }


    /// <summary>
    /// Same as SetStr, but the diameter never falls below Rmin, so short captions can share one
    /// size.
    /// </summary>
    public void SetStr(string _str, int Rmin)
    {
        SetStr(_str);
        if (R < Rmin) R = Rmin;
    }
    /// <summary>
    /// The caption also becomes the name, and any earlier press is dropped.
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
        int widthSquared = s.Width * s.Width;
        int heightSquared = s.Height * s.Height;
        // The diameter is the diagonal of the caption box plus twice tBord, so the text box fits
        // inside the circle: a 30 by 40 caption gives a diagonal of 50, and tBord 5 makes R 60.
        // Set tBord before calling this.
        int diagonal = (int)Math.Sqrt(heightSquared + widthSquared);

        R = tBord * 2 + diagonal;

        MouseIsPress = false;

    }
    /// <summary>
    /// Remeasures the current caption with the new font, so R follows the font size.
    /// </summary>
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
        int half = R / 2;
        int dx = MX - (XX + half);
        int dy = MY - (YY + half);
        // The cursor is inside when its squared distance to the centre is at most the squared
        // radius: with R 60, half is 30 and the limit is 3600 / 4 = 900.
        if (dx * dx + dy * dy <= (R * R) / 4)
        {
            MouseIsOn = true;
        }
        else
        {
            MouseIsOn = false;
        }
        return false;
    }


    /// <summary>
    /// Only records that the press began over the button; either mouse button counts, and nothing
    /// is called yet.
    /// </summary>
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
        // A NullReferenceException thrown inside the callback is caught here, so the press state
        // below is still reset.
        try
        {
            // The callback runs only when the press started over the button and the release is
            // still over it, and only while DoACTIONROUNDBUTTONCLICK is true; the null check and
            // the call use the same copy of the delegate.
            if (MouseIsPress && MouseIsOn && this.DoACTIONROUNDBUTTONCLICK)
            {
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
    /// The caption is not a value for this control: SetStringValue ignores its input and
    /// GetStringValue returns an empty string, so use SetStr and GetStr.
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
    /// The alpha set here applies only to the caption text, not to the ring or fill.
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
