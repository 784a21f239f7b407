using System;
using System.Drawing;

/// <summary>
/// Check box: a round button, with a dot while the value is true, and its caption on the right. A
/// click on either toggles the value and raises ACTIONVALCHANGED.
/// </summary>
class TRGUIBool : TRGUI
{
    TRGUIRoundButton Bt;
    TRGUIText Lab;
    bool Value;
    bool MouseIsPress;
    bool centerscreenX;
    bool centerscreenY;

    public ActionValueChanged ACTIONVALCHANGED;

    public TRGUIBool()
    {
        Bt = new TRGUIRoundButton();
        Lab = new TRGUIText();

        GUIType = "Bool";
        Bt.SetStr(" ", 30);
        Bt.DoACTIONROUNDBUTTONCLICK = false;
        Lab.SetEdit(false); Lab.SetEditNum(false);
        Lab.SetStr("");
        SetVisible(true);
        DoACTIONVALCHANGED = true;
        Update();
    }

    public override void SetX(int _X)
    {
        X = _X;
        Bt.X = _X; Bt.centerscreenX = centerscreenX;
        Lab.X = _X + 40; Lab.centerscreenX = centerscreenX;
    }

    public override void SetY(int _Y)
    {
        Y = _Y;
        Bt.Y = _Y - 5; Bt.centerscreenY = centerscreenY;
        Lab.Y = _Y; Lab.centerscreenY = centerscreenY;
    }

    public void SetcenterscreenX(bool val) { centerscreenX = val; SetX(X); }
    public void SetcenterscreenY(bool val) { centerscreenY = val; SetY(Y); }

    public void SetStr(String _str)
    {
        Lab.SetStr(_str);
    }

    public bool GetValue() { return Value; }

    public void SetValue(bool val)
    {
        Value = val;
        Update();
    }

    /// <summary>
    /// Shows the value and raises the value-changed callback; a failing handler is swallowed.
    /// </summary>
    void Update()
    {
        Bt.SetSpecialDraw(Value ? "Rond" : "");
        try
        {
            if (DoACTIONVALCHANGED)
            {
                ActionValueChanged f = ACTIONVALCHANGED; if (f != null) f(0);
            }
        }
        catch { }
    }

    public override bool SetVisible(bool val)
    {
        Bt.visible = val; Lab.visible = val; visible = val;
        return val;
    }

    public override int Draw(Graphics g)
    {
        if (!visible) return -1;
        Bt.Draw(g);
        Lab.Draw(g);
        return 1;
    }

    public override bool DoMouseMove(int MX, int MY)
    {
        if (!visible) return false;
        Bt.DoMouseMove(MX, MY);
        Lab.DoMouseMove(MX, MY);
        return false;
    }

    public override bool DoMouseDown(bool isrightbutton)
    {
        if (!visible) return false;
        MouseIsPress = GetIsMouseOn();
        return false;
    }

    /// <summary>
    /// A click counts only when it both starts and ends on the control.
    /// </summary>
    public override bool DoMouseUp()
    {
        if (!visible) return false;
        if (MouseIsPress && GetIsMouseOn() && enabled)
        {
            SetValue(!Value);
        }
        MouseIsPress = false;
        return false;
    }

    public override bool GetIsMouseOn()
    {
        if (!visible) return false;
        return Bt.GetIsMouseOn() || Lab.GetIsMouseOn();
    }

    /// <summary>
    /// Only "true" and "false" change the value.
    /// </summary>
    public override void SetStringValue(String _StringValue)
    {
        if (_StringValue == "true") SetValue(true);
        if (_StringValue == "false") SetValue(false);
    }

    public override String GetStringValue()
    {
        return Value ? "true" : "false";
    }

    public override bool SetDoACTIONVALCHANGED(bool val)
    {
        DoACTIONVALCHANGED = val;
        return true;
    }

    public override void SetAlpha(int _alpha)
    {
        Bt.SetAlpha(_alpha);
        Lab.SetAlpha(_alpha);
    }

    public override int GetAlpha()
    {
        return Lab.GetAlpha();
    }
}
