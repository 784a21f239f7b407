/*
 * A round function button with a two-line caption beside it. Init splits the function name so its
 * first two characters go on the button and the rest into the first caption line. It also puts the
 * extra text on the second, smaller line and colors the button. SetX and SetY place the button
 * left of the caption column. Mouse presses and the click callback go straight to the button, and
 * GetStringValue reports the full function name.
 */
using System;
using System.Drawing;

class TRGUIRoundButtonFonction : TRGUI
{
    TRGUIRoundButton BtF;
    TRGUIText LabStr;
    TRGUIText LabStr2;

    String FunctionName;
    int pos;
    bool centerscreenX;
    bool centerscreenY;
    int lengthmax;

    String SpecialDraw;

    int XX;
    int YY;
    Color ColorButton;


    public ActionRoundButtonClick ACTIONROUNDBUTTONCLICK;
    public bool DoACTIONROUNDBUTTONCLICK;


    void MaJXXYY(Graphics g)
    {
        XX = X; YY = Y;

        if ((X < 0) && (!centerscreenX)) XX = (int)(XX + g.VisibleClipBounds.Size.Width);
        if ((YY < 0) && (!centerscreenY)) YY = (int)(YY + g.VisibleClipBounds.Size.Height);

        if (centerscreenX) XX = (int)(XX + g.VisibleClipBounds.Size.Width * 0.5);
        if (centerscreenY) YY = (int)(YY + g.VisibleClipBounds.Size.Height * 0.5);




    }

    public TRGUIRoundButtonFonction()
    {

        BtF = new TRGUIRoundButton();
        LabStr = new TRGUIText();
        LabStr2 = new TRGUIText();

        pos = 0;
        SetVisible(true);
        lengthmax = 100;
        LabStr.Setlengthmax(220);
        LabStr.SetEdit(false); LabStr.SetEditNum(false);
        LabStr.SetStr("");

        // The second line is dimmed and uses a 12-pixel font, smaller than the button's 25.
        LabStr2.SetAlpha(150);
        LabStr2.Setlengthmax(220);
        LabStr2.SetEdit(false); LabStr2.SetEditNum(false);
        LabStr2.SetStr("");
        LabStr2.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));

        BtF.SetSpecialDraw("Fonction"); BtF.SetStr(" ", 50);
        BtF.SetFt(new Font("TRGUIDEFAULTFONTNAME", 25, FontStyle.Regular, GraphicsUnit.Pixel));


        ColorButton = Color.FromArgb(150, 100, 100, 100);

        DoACTIONROUNDBUTTONCLICK = true;

    }


    public override void SetX(int _X)
    {
        X = _X;

        // With X = 300 and lengthmax 100, the button sits at 200 and both caption lines at 252.
        // Center flags are copied on each call, which is why SetcenterscreenX reruns this.
        BtF.X = _X - (lengthmax / 2) - 50;

        BtF.centerscreenX = centerscreenX;

        LabStr.X = _X - (lengthmax / 2) + 2; LabStr.centerscreenX = centerscreenX;
        LabStr2.X = _X - (lengthmax / 2) + 2; LabStr2.centerscreenX = centerscreenX;

    }

    public override void SetY(int _Y)
    {
        Y = _Y;

        BtF.Y = _Y;

        BtF.centerscreenY = centerscreenY;

        // The caption lines sit 15 and 37 pixels below the button's top.
        LabStr.Y = _Y + 15; LabStr.centerscreenY = centerscreenY;
        LabStr2.Y = _Y + 37; LabStr2.centerscreenY = centerscreenY;

    }


    public void SetcenterscreenX(bool val) { centerscreenX = val; SetX(X); }
    public void SetcenterscreenY(bool val) { centerscreenY = val; SetY(Y); }



    public void Init(String Name, String Plus, String Desc, Color C)
    {
        FunctionName = Name;

        LabStr2.SetStr(Plus);
        ColorButton = C;
        BtF.SetColor(ColorButton);

        SetDesc(Desc);
        String a, b;


        // A name shorter than two characters goes wholly on the button with an empty caption,
        // while "Ab12" shows "Ab" on the button and "12" in LabStr.
        b = FunctionName; a = "";
        if (FunctionName.Length >= 2)
        {
            b = FunctionName.Substring(0, 2);
            a = FunctionName.Substring(2);
        }

        LabStr.SetStr(a);
        BtF.SetStr(b, 50);

    }

    public void SetColor(Color C)
    {
        BtF.SetColor(C);
    }

    public override bool SetVisible(bool val)
    {
        visible = val;
        BtF.visible = val;
        LabStr.visible = val;
        LabStr2.visible = val;

        return val;
    }

    /// <summary>
    /// Resizes the caption lines but moves nothing; call SetX afterwards to update the button
    /// position.
    /// </summary>
    public void Setlengthmax(int val)

    {
        lengthmax = val;
        LabStr.Setlengthmax(val);
        LabStr2.Setlengthmax(val);

    }



    public void SetStr(String _str)
    {
        LabStr.SetStr(_str);
    }


    public override int Draw(Graphics g)
    {

        BtF.Draw(g);

        LabStr.Draw(g);
        LabStr2.Draw(g);


        return 1;
    }

    public override bool DoMouseMove(int MX, int MY)
    {
        if (!visible) return false;

        BtF.DoMouseMove(MX, MY);

        LabStr.DoMouseMove(MX, MY);
        LabStr2.DoMouseMove(MX, MY);


        return false;
    }

    public override bool DoMouseDown(bool isrightbutton)
    {
        if (!visible) return false;
        // Press and release go only to the button, which holds the click callback installed
        // through SetACTIONROUNDBUTTONCLICK.
        return BtF.DoMouseDown(isrightbutton);
    }

    public override bool DoMouseUp()
    {
        if (!visible) return false;
        return BtF.DoMouseUp();
    }



    public override bool GetIsMouseOn()
    {
        bool mouseon;

        mouseon = false;

        if (!visible) return mouseon;

        if (BtF.GetIsMouseOn()) mouseon = true;


        if (LabStr.GetIsMouseOn()) mouseon = true;
        if (LabStr2.GetIsMouseOn()) mouseon = true;

        return mouseon;
    }



    /// <summary>
    /// Installs the handler on the inner button, where clicks are detected.
    /// </summary>
    public virtual bool SetACTIONROUNDBUTTONCLICK(ActionRoundButtonClick ACT)
    {
        BtF.ACTIONROUNDBUTTONCLICK = ACT;
        return true;
    }

    public bool GetIsMouseIsPress()
    {
        if (!visible) return false;
        if (BtF.GetIsMouseIsPress()) return true;
        return false;
    }

    public void SetFt(Font _ft)
    {
        BtF.SetFt(_ft);
        LabStr.SetFt(_ft);
        LabStr2.SetFt(_ft);
    }


    /// <summary>
    /// Null until Init has run.
    /// </summary>
    public override String GetStringValue()
    {

        return FunctionName;
    }


    /// <summary>
    /// LabStr2 keeps the alpha of 150 set in the constructor.
    /// </summary>
    public override void SetAlpha(int _alpha)
    {
        BtF.SetAlpha(_alpha);
        LabStr.SetAlpha(_alpha);
    }
    public override int GetAlpha()
    {
        return BtF.GetAlpha();
    }

}
