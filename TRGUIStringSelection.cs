/*
 * Txt is a fixed caption. Lab holds the editable value and shows "..." while that value is empty.
 * Mouse and key events are forwarded to Lab, and Lab decides whether its keyboard mode starts or
 * ends. Each handler compares GetClavierIsOn before and after the call: when editing has just
 * ended, MajAff raises the callback. Init and SetStringValue also raise the callback.
 * GetStringValue maps "..." back to "", so a typed "..." reads back as empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Text entry: a caption over an editable value. A click on the value starts typing; Enter, or a
/// click elsewhere, ends it and raises ACTIONVALCHANGED.
/// </summary>
class TRGUIStringSelection : TRGUI
{
    TRGUIText Txt;
    TRGUIText Lab;
    bool centerscreenX;
    bool centerscreenY;
    int lengthmax;
    /// <summary>
    /// When this is on, MajAff also makes Lab refresh its display before the callback, but only
    /// while the callback is enabled.
    /// </summary>
    bool ForceMaJAff;

    public ActionValueChanged ACTIONVALCHANGED;
    public bool TOUCHMODE;

    public TRGUIStringSelection()
    {
        Txt = new TRGUIText();
        Lab = new TRGUIText();

        GUIType = "Str";
        Txt.SetEdit(false); Txt.SetEditNum(false);
        Txt.centertext = true;
        Txt.SetStr("");
        Txt.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));
        Txt.SetAlpha(150);
        // Only the value is editable; the caption never takes keys.
        Lab.SetEdit(true);
        Lab.centertext = true;
        Lab.SetStr("");
        lengthmax = 100;
        Setlengthmax(lengthmax);
        SetVisible(true);
        DoACTIONVALCHANGED = true;
        TOUCHMODE = false;
        ForceMaJAff = false;
    }

    public override void SetX(int _X)
    {
        X = _X;
        Txt.X = _X; Txt.centerscreenX = centerscreenX;
        Lab.X = _X; Lab.centerscreenX = centerscreenX;
    }

    /// <summary>
    /// With a caption, the value sits 10 px under Y and the caption 10 px above it.
    /// </summary>
    public override void SetY(int _Y)
    {
        Y = _Y;
        Txt.Y = _Y - 10; Txt.centerscreenY = centerscreenY;
        // With caption "Name" and Y = 100, the caption sits at 90 and the value at 110. With no
        // caption, the value sits at 100. SetText calls SetY again so the layout follows the
        // caption.
        Lab.Y = Txt.GetStr() != "" ? _Y + 10 : _Y; Lab.centerscreenY = centerscreenY;
    }

    public void SetcenterscreenX(bool val) { centerscreenX = val; SetX(X); }
    public void SetcenterscreenY(bool val) { centerscreenY = val; SetY(Y); }

    public void Setlengthmax(int val)
    {
        lengthmax = val;
        Txt.Setlengthmax(val);
        Lab.Setlengthmax(val);
    }

    public void SetText(String _txt)
    {
        // The caption also becomes the control's name.
        SetName(_txt);
        Txt.SetStr(_txt);
        SetY(Y);
    }

    public void SetForceMaJAff(bool val) { ForceMaJAff = val; }

    public void SetAff(PictureBox pb) { Lab.SetAff(pb); }

    public void Init(String _Value)
    {
        Lab.SetStr(_Value == "" ? "..." : _Value);
        MajAff();
    }

    /// <summary>
    /// Raises the value-changed callback; a failing handler is swallowed.
    /// </summary>
    void MajAff()
    {
        try
        {
            // ForceMaJAff alone does nothing while the callback is off.
            if (ForceMaJAff && DoACTIONVALCHANGED) Lab.MaJAff();
            if (DoACTIONVALCHANGED)
            {
                ActionValueChanged f = ACTIONVALCHANGED; if (f != null) f(0);
            }
        }
        catch { }
    }

    public override bool SetVisible(bool val)
    {
        Txt.visible = val; Lab.visible = val; visible = val;
        return val;
    }

    public override int Draw(Graphics g)
    {
        if (!visible) return -1;
        Txt.Draw(g);
        Lab.Draw(g);
        return 1;
    }

    public override bool DoMouseMove(int MX, int MY)
    {
        if (!visible) return false;
        Txt.DoMouseMove(MX, MY);
        Lab.DoMouseMove(MX, MY);
        return false;
    }

    public override bool DoMouseUp()
    {
        if (!visible) return false;
        // This is taken before Lab handles the release, so the end of an edit can be detected
        // afterwards.
        bool wasEditing = Lab.GetClavierIsOn();
        Lab.DoMouseUp();
        // Lab shows an empty text as "...": typing starts from an empty text, not from "...".
        if (!wasEditing && Lab.GetClavierIsOn() && Lab.GetStr() == "...") Lab.SetStr("");
        if (wasEditing && !Lab.GetClavierIsOn()) MajAff();
        return false;
    }

    public override bool DoKeyPress(KeyPressEventArgs e)
    {
        if (!visible) return false;
        Lab.DoKeyPress(e);
        return false;
    }

    public override bool DoKeyUp(KeyEventArgs e)
    {
        if (!visible) return false;
        bool wasEditing = Lab.GetClavierIsOn();
        // Lab's own return value is passed back, unlike the other handlers, which return false.
        bool r = Lab.DoKeyUp(e);
        if (wasEditing && !Lab.GetClavierIsOn()) MajAff();
        return r;
    }

    public override bool GetIsMouseOn()
    {
        if (!visible) return false;
        return Txt.GetIsMouseOn() || Lab.GetIsMouseOn();
    }

    public bool GetClavierIsOn() { return Lab.GetClavierIsOn(); }

    public override void SetStringValue(String _StringValue)
    {
        Init(_StringValue);
    }

    public override String GetStringValue()
    {
        return Lab.GetStr() == "..." ? "" : Lab.GetStr();
    }

    public override bool SetDoACTIONVALCHANGED(bool val)
    {
        DoACTIONVALCHANGED = val;
        return true;
    }

    public override void SetAlpha(int _alpha)
    {
        // Only the caption fades; the value keeps its own alpha.
        Txt.SetAlpha(_alpha);
    }

    public override int GetAlpha()
    {
        return Txt.GetAlpha();
    }
}
