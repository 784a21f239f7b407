/*
 * Draws one line of text, optionally cut to a maximum width with a trailing ellipsis, and lets it
 * be edited from the keyboard. Draw works out the position into XX and YY, DoMouseMove hit-tests
 * the text box there, and DoMouseUp over it turns keyboard input on for an editable field.
 * DoKeyPress then appends characters and DoKeyUp handles deletion and Return, while a 500 ms timer
 * blinks the text alpha between 255 and 150.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

internal class TRGUIText : TRGUI
{	//Ecriture
    public int Id;
    public bool centertext;
    public bool centerscreenX;
    public bool centerscreenY;
    private int XX;
    private int YY;
    private string Str;
    private Font Ft;
    private bool isEditNum;
    private bool isEdit;
    private bool MouseIsOn;
    private bool ClavierIsOn;
    private bool FirstClavier;
    private int alpha;
    private int lengthmax;
    private Timer TimeClavier;
    private PictureBox Aff;

    /// <summary>
    /// Each tick swaps the alpha while input is on; once input is off, the next tick restores full
    /// opacity and stops the timer, which is why ending an edit still enables the timer.
    /// </summary>
    private void OnTimeClavier(object sender, EventArgs e)
    {

        if (ClavierIsOn)
        {
            if (alpha == 255)
            {
                alpha = 150;
            }
            else
            {
                alpha = 255;
            }
            MaJAff();
        }
        else
        {
            alpha = 255;
            TimeClavier.Enabled = false;
        }
    }

    /// <summary>
    /// Positioning matches the round button: negative coordinates count back from the right or
    /// bottom edge unless that axis is centred, and a centred axis adds half the visible size.
    /// </summary>
    private void MaJXXYY(Graphics g)
    {
        Size size = TextRenderer.MeasureText(Str, Ft);
        int W = size.Width;
        int H = size.Height;
        //on ecrit au max pour lengthmax
        // A lengthmax of 0 or less means no width limit.
        if (lengthmax > 0)
        {
            if (lengthmax < W)
            {
                W = lengthmax;
            }
        }
        XX = X;
        YY = Y;
        if (X < 0)
            if (!centerscreenX)
                XX = (int)(XX + g.VisibleClipBounds.Size.Width);
        if (Y < 0)
            if (!centerscreenY)
                YY = (int)(YY + g.VisibleClipBounds.Size.Height);
        if (centerscreenX)
        {
            XX = (int)(XX + g.VisibleClipBounds.Size.Width * 0.5);
        }
        if (centerscreenY)
        {
            YY = (int)(YY + g.VisibleClipBounds.Size.Height * 0.5);
        }
        // Centring the text on XX happens only with a width limit, and uses the clamped width:
        // lengthmax 200 and text 300 wide move XX left by 100.
        if (centertext)
        {
            if (lengthmax > 0)
            {
                XX = XX - W / 2;
            }
        }
    }



    private void DoTimer([MarshalAs(UnmanagedType.U1)]bool enable)
    {
        TimeClavier.Enabled = enable;
    }

    /// <summary>
    /// A lengthmax of -1 means no width limit, and the blink timer stays off until a click on an
    /// editable field.
    /// </summary>
    public TRGUIText()
    {
        GUIType = "Text";
        SetVisible(true);
        alpha = 255;
        lengthmax = -1;
        isEditNum = false;
        isEdit = false;
        centertext = false;
        centerscreenX = false;
        centerscreenY = false;
        TimeClavier = new Timer();
        TimeClavier.Interval = 500;
        TimeClavier.Tick += new EventHandler(OnTimeClavier);
    }

    public override int Draw(Graphics g)
    {
        if (visible == false) return -1;
        if (Str == "") return -1;
        MaJXXYY(g);
        if (lengthmax <= 0)
        {
            Module1.DrawTextWithShadowAlpha(g, Str, Ft, alpha, XX, YY);
        }
        else
        {
            Size si = TextRenderer.MeasureText(Str, Ft);
            int H = si.Height;
            int W = si.Width;
            // Text narrower than the limit is drawn whole; otherwise it is clipped to the limit
            // minus the width of "...", and "..." fills the rest: limit 200 and an ellipsis 20
            // wide give a 180-pixel text box with "..." at XX + 180.
            if (W < lengthmax)
            {
                Module1.DrawTextWithShadowAlpha(g, Str, Ft, alpha, XX, YY);
            }
            else
            {
                Size ellipsisSize = TextRenderer.MeasureText("...", Ft);
                int ellipsisWidth = ellipsisSize.Width;
                Module1.DrawTextRectWithShadow(g, Str, Ft, alpha, XX, YY, lengthmax - ellipsisWidth, H);
                Module1.DrawTextRectWithShadow(g, "...", Ft, alpha, XX - ellipsisWidth + lengthmax, YY, ellipsisWidth, H);
            }
        }
        return 0;
    }

    public void SetStr(string _str)
    {
        Str = _str;
        if (Ft == null)
        {
            Ft = new Font("Segoe UI", 18, FontStyle.Regular, GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Nothing is measured here; the size is measured each time the text is drawn or hit-tested.
    /// </summary>
    public void SetFt(Font _ft)
    {
        Ft = _ft;
    }

    public void SetEdit([MarshalAs(UnmanagedType.U1)]bool val)
    {
        isEdit = val;
    }

    public void SetEditNum([MarshalAs(UnmanagedType.U1)]bool val)
    {
        isEditNum = val;
    }

    public void SetAff(PictureBox pb)
    {
        Aff = pb;
    }

    public void Setlengthmax(int val)
    {
        lengthmax = val;
    }

    /// <summary>
    /// Parses Str with the current culture; text that does not parse, such as the "..."
    /// placeholder, yields 0.
    /// </summary>
    public double GetNum()
    {
        double d;
        try
        {
            d = Convert.ToDouble(Str);
        }
        catch (FormatException)
        {
            d = 0;
        }
        return d;
    }

    public string GetStr()
    {
        return Str;
    }

    public Font GetFt()
    {
        return Ft;
    }

    public void SetNum(double val)
    {
        double v = val;
        Str = v.ToString();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseMove(int MX, int MY)
    {
        // The hit box is the full measured text at the last drawn XX and YY, not clamped to
        // lengthmax.
        if (visible == false) return true;
        Size s = TextRenderer.MeasureText(Str, Ft);
        if (MX >= XX && MY >= YY && MX <= s.Width + XX && MY <= s.Height + YY)
        {
            MouseIsOn = true;
        }
        else
        {
            MouseIsOn = false;
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseDown([MarshalAs(UnmanagedType.U1)]bool isrightbutton)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoMouseUp()
    {
        if (visible == false) return false;
        // A click on the field starts input and sets FirstClavier; a click elsewhere ends it, puts
        // "..." in an empty field and runs the timer so its next tick restores the alpha.
        if (isEdit || isEditNum)
        {
            if (MouseIsOn)
            {
                ClavierIsOn = true;
                FirstClavier = true;
                TimeClavier.Enabled = true;
            }
            else
            {
                ClavierIsOn = false;
                TimeClavier.Enabled = true;
                if (Str == "")
                {
                    Str = "...";
                }
            }
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoKeyPress(KeyPressEventArgs e)
    {
        if (visible == false) return false;
        if (ClavierIsOn)
        {
            // In numeric mode the first key after the click clears the old value, digits append, a
            // point or comma is added only if none is present, and each minus puts another sign in
            // front.
            if (isEditNum)
            {
                //Me permet d'ecraser la valeur lors du premier tapper et non d'ecrirre avec les chiffres en plus
                if (FirstClavier)
                {
                    Str = "";
                    FirstClavier = false;
                }
                if (char.IsDigit(e.KeyChar))
                    Str = Str + e.KeyChar;
                if (e.KeyChar == '.')
                    if (!Str.Contains(".")) Str = Str + e.KeyChar;
                if (e.KeyChar == ',')
                    if (!Str.Contains(",")) Str = Str + e.KeyChar;
                if (e.KeyChar == '-')
                    Str = "-" + Str;
            }
            // Text mode appends any character except Return and Backspace, which DoKeyUp handles;
            // if both modes are set, both branches run.
            if (isEdit)
            {
                if (e.KeyChar != Convert.ToChar(Keys.Return) && e.KeyChar != Convert.ToChar(Keys.Back))
                {
                    Str = Str + e.KeyChar;
                }
            }
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool DoKeyUp(KeyEventArgs e)
    {
        if (visible == false) return false;
        if (ClavierIsOn)
        {
            // Backspace and Delete both remove the last character, not one at a cursor, and do
            // nothing on empty text.
            if ((e.KeyCode == Keys.Back) && (Str.Length > 0))
                Str = Str.Substring(0, Str.Length - 1);
            if ((e.KeyCode == Keys.Delete) && (Str.Length > 0))
                Str = Str.Substring(0, Str.Length - 1);
            // Return ends input; empty text becomes the "..." placeholder, and the timer restores
            // the alpha on its next tick.
            if (e.KeyCode == Keys.Return)
            {
                if (Str == "")
                {
                    Str = "...";
                }
                ClavierIsOn = false;
            }
            MaJAff();
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetIsMouseOn()
    {
        if (visible == false) return false;
        return MouseIsOn;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool GetClavierIsOn()
    {
        return ClavierIsOn;
    }

    public void MaJAff()
    {
        try
        {
        }
        catch (Exception) { }
    }

    public override void SetAlpha(int _alpha)
    {
        // Editable fields keep their own alpha, which the blink timer controls.
        if (isEditNum || isEdit) return;
        alpha = _alpha;
    }

    public override int GetAlpha()
    {
        return alpha;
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

    public override void SetStringValue(string _StringValue)
    {
        SetStr(_StringValue);
    }

    public override string GetStringValue()
    {
        return Str;
    }
}
