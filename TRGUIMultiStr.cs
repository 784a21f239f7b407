/*
 * A spinner-style selector that steps through a list of strings. The two round buttons, or a click
 * on the neighbour labels, move an index through the list with wrap-around, and the current, next
 * and previous display strings are shown around it. Init stores parallel value and display arrays,
 * sorts them together and builds a column of popup rows. Update then refreshes every label from
 * the index and raises ACTIONVALCHANGED. Positions given to SetX and SetY are pushed down to each
 * child, so geometry settings such as lengthmax and SetSpecialDraw interact with the order of
 * those calls. The mouse handlers forward to the children first and then read their hover state,
 * which drives both stepping and the popup list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

class TRGUIMultiStr : TRGUI
{
    TRGUIRoundButton BtM;
    TRGUIRoundButton BtP;
    TRGUIText Lab;
    TRGUIText LabM;
    TRGUIText LabP;
    TRGUIText LabStr;
    TRGUIText LabStr2;
    /// <summary>
    /// Values returned to callers. TabStrgui holds the matching display strings at the same indexes
    /// and, after Init, has the same length.
    /// </summary>
    String[] TabStr;
    String[] TabStrgui;
    /// <summary>
    /// Index of the current entry in both arrays. Stepping keeps it in range, while SetPos stores
    /// any value unchecked.
    /// </summary>
    int pos;
    bool centerscreenX;
    bool centerscreenY;
    int lengthmax;

    /// <summary>
    /// Whether the press began over LabM or LabP, so a neighbour-label click only steps when both
    /// press and release land on it.
    /// </summary>
    bool MouseOnLabM;
    bool MouseOnLabP;

    String SpecialDraw;
    bool EnableMouseRightButton;
    bool MouseRightButton;
    /// <summary>
    /// Pixel position that MaJXXYY resolves from X and Y against the drawing surface; used by the
    /// LUT strip.
    /// </summary>
    int XX;
    int YY;
    /// <summary>
    /// Color ramp for the "LUT" drawing mode. Draw indexes it from 0 to 255, so it needs at least
    /// 256 entries.
    /// </summary>
    Color[] tabLUT;
    bool showlistdoubleclick;
    bool ForceNolisttext;

    bool ForceNoSortOrder;

    /// <summary>
    /// Popup column with one row per display string, shown while hovering when showlistdoubleclick
    /// is set; null until Init.
    /// </summary>
    TRGUIText[] tabText;


    /// <summary>
    /// Raised with 0 by Update after every index change while DoACTIONVALCHANGED is set. Any
    /// exceptions it throws are swallowed.
    /// </summary>
    public ActionValueChanged ACTIONVALCHANGED;
    /// <summary>
    /// Raised by DoMouseUp instead of stepping when right-button mode is on. This one fires for a
    /// right-click released over BtP, the next one for BtM.
    /// </summary>
    public ActionValueChanged ACTIONBTLEFTrightbutton;
    public ActionValueChanged ACTIONBTRIGHTrightbutton;



    /// <summary>
    /// Shows or hides every popup row; returns false when the rows do not exist yet.
    /// </summary>
    bool SetVisibletabText(bool val)
    {
        int i;

        if (tabText == null) return false;

        for (i = 0; i < tabText.Length; i++)
            tabText[i].visible = val;
        return true;
    }

    void InittabText()
    {
        TRGUIText text;
        int i;
        int PY;
        int PX;


        // Rows start 20 pixels below Y and sit 20 apart. Init recomputes both coordinates right
        // after through UpdatePosXtabText and UpdatePosYtabText.
        tabText = new TRGUIText[TabStrgui.Length];

        PY = 20;
        PX = -50 - lengthmax / 2 + X;

        for (i = 0; i < TabStrgui.Length; i++)
        {

            text = new TRGUIText();

            text.centerscreenX = centerscreenX;
            text.centerscreenY = centerscreenY;

            text.X = PX;
            text.Y = Y + PY;

            text.SetStr(TabStrgui[i]);
            text.visible = false;

            tabText[i] = text; PY += 20;
        }
    }


    /// <summary>
    /// Resolves X and Y to pixels. A negative coordinate counts back from the right or bottom edge
    /// unless centered, and a centered one is an offset from the middle. On an 800-pixel-wide
    /// surface, X = -100 gives XX = 700, or 300 when centerscreenX is set.
    /// </summary>
    void MaJXXYY(Graphics g)
    {
        XX = X; YY = Y;

        if ((X < 0) && (!centerscreenX)) XX = (int)(XX + g.VisibleClipBounds.Size.Width);
        if ((YY < 0) && (!centerscreenY)) YY = (int)(YY + g.VisibleClipBounds.Size.Height);

        if (centerscreenX) XX = (int)(XX + g.VisibleClipBounds.Size.Width * 0.5);
        if (centerscreenY) YY = (int)(YY + g.VisibleClipBounds.Size.Height * 0.5);




    }

    bool UpdatePosXtabText()
    {
        int i;
        int PX;

        if (tabText == null) return false;

        // Right-aligns every row so it ends 50 pixels left of the control's left edge. With X =
        // 400 and lengthmax 100, PX = 300, so a 60-pixel-wide string starts at 240. Widths are
        // measured with Lab's font.
        PX = -50 - lengthmax / 2 + X;
        for (i = 0; i < tabText.Length; i++)
        {
            tabText[i].centerscreenX = centerscreenX;

            tabText[i].X = PX - TextRenderer.MeasureText(TabStrgui[i], Lab.GetFt()).Width;
        }
        return true;
    }

    bool UpdatePosYtabText()
    {
        int i;
        int PY;

        if (tabText == null) return false;

        // Shifts the column so the selected row sits at Y. With Y = 200 and pos = 3, row 0 lands
        // at 140 and row 3 at 200. The selected row is opaque and the rest are dimmed to alpha
        // 100.
        PY = Y - ((pos) * 20);
        for (i = 0; i < tabText.Length; i++)
        {

            tabText[i].centerscreenY = centerscreenY;

            tabText[i].Y = PY;
            tabText[i].SetAlpha(100);
            if (i == pos) tabText[i].SetAlpha(255);

            // Rows that would start above zero are parked at Y 100000, far outside the drawing
            // area.
            if (PY < 0) tabText[i].Y = 100000;

            PY += 20;
        }
        return true;
    }

    public TRGUIMultiStr()
    {

        BtM = new TRGUIRoundButton();
        BtP = new TRGUIRoundButton();
        Lab = new TRGUIText();
        LabM = new TRGUIText();
        LabP = new TRGUIText();
        LabStr = new TRGUIText();
        LabStr2 = new TRGUIText();


        GUIType = "LStr";
        pos = 0;
        SetVisible(true);

        Lab.centertext = true;
        lengthmax = 100;
        Lab.Setlengthmax(lengthmax);
        Lab.SetEdit(false); Lab.SetEditNum(false);
        Lab.SetStr("");


        LabStr.Setlengthmax(lengthmax);
        LabStr.SetEdit(false); LabStr.SetEditNum(false);
        LabStr.SetStr("");

        LabStr2.Setlengthmax(lengthmax);
        LabStr2.SetEdit(false); LabStr2.SetEditNum(false);
        LabStr2.SetStr("");


        BtM.SetStr(" ", 40); BtM.SetSpecialDraw("Haut");
        BtP.SetStr(" ", 40); BtP.SetSpecialDraw("Bas");

        LabM.centertext = true;
        LabM.Setlengthmax(100);
        LabM.SetEdit(false); LabM.SetEditNum(false);
        LabM.SetStr("");
        // Both neighbour labels use a 12-pixel font at alpha 150, so they appear smaller and
        // fainter beside Lab.
        LabM.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));
        LabM.SetAlpha(150);

        LabP.centertext = true;
        LabP.Setlengthmax(100);
        LabP.SetEdit(false); LabP.SetEditNum(false);
        LabP.SetStr("");
        LabP.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));
        LabP.SetAlpha(150);

        DoACTIONVALCHANGED = true;

        EnableMouseRightButton = false;
        showlistdoubleclick = false;

        ForceNolisttext = false; ForceNoSortOrder = false;

    }


    /// <summary>
    /// Lays the parts out around X: BtP sits just left of the lengthmax-wide label area and BtM
    /// just right of it. With X = 300 and lengthmax 100, BtP.X = 210 and BtM.X = 350. Center flags
    /// are copied on every call, which is why SetcenterscreenX reruns this.
    /// </summary>
    public override void SetX(int _X)
    {
        X = _X;

        Lab.X = _X;
        BtP.X = _X - (lengthmax / 2) - 40;
        BtM.X = (lengthmax / 2) + _X;

        BtM.centerscreenX = centerscreenX; 
        Lab.centerscreenX = centerscreenX; 
        BtP.centerscreenX = centerscreenX;

        LabM.X = _X; LabM.centerscreenX = centerscreenX;
        LabP.X = _X; LabP.centerscreenX = centerscreenX;

        LabStr.X = _X - (lengthmax / 2) + 10; LabStr.centerscreenX = centerscreenX;
        LabStr2.X = _X - (lengthmax / 2) + 10; LabStr2.centerscreenX = centerscreenX;

        UpdatePosXtabText();

    }

    public override void SetY(int _Y)
    {
        int _Bt;

        Y = _Y;

        // Lab sits 3 pixels below Y, the buttons 5 above, the next-entry label LabM 25 below and
        // the previous-entry label LabP 8 above. LabStr and LabStr2 form a two-line caption 10
        // above and 10 below.
        Lab.Y = _Y + 3;

        _Bt = _Y - 5;
        BtM.Y = _Bt; BtP.Y = _Bt;

        Lab.centerscreenY = centerscreenY; 
        BtM.centerscreenY = centerscreenY; 
        BtP.centerscreenY = centerscreenY;

        LabM.Y = _Y + 25; LabM.centerscreenY = centerscreenY;
        LabP.Y = _Y - 8; LabP.centerscreenY = centerscreenY;

        LabStr.Y = _Y - 10; LabStr.centerscreenY = centerscreenY;
        LabStr2.Y = _Y + 10; LabStr2.centerscreenY = centerscreenY;

        UpdatePosYtabText();
    }

    public void SetcenterscreenX(bool val) { centerscreenX = val; SetX(X); }
    public void SetcenterscreenY(bool val) { centerscreenY = val; SetY(Y); }



    /// <summary>
    /// Uses the values as their own display strings.
    /// </summary>
    public void Init(String[] _TabStr)
    {
        Init(_TabStr, _TabStr);
    }

    public void Init(String[] _TabStr, String[] _TabStrgui)
    {

        TabStr = _TabStr;

        // Mismatched lengths fall back to the values as display strings, so both arrays always
        // have equal length. This lets stepping wrap on TabStr.Length while Update reads
        // TabStrgui.
        if (_TabStrgui.Length != _TabStr.Length) TabStrgui = _TabStr;
        else TabStrgui = _TabStrgui;

        // Array.Sort reorders the display strings in place and carries the values along by index,
        // so the caller's arrays are reordered too.
        if (!ForceNoSortOrder)
            Array.Sort(TabStrgui, _TabStr);

        // The rows must be created before they are positioned, and they start hidden until the
        // pointer hovers.
        pos = 0;
        Update();
        InittabText();
        UpdatePosXtabText();
        UpdatePosYtabText();

        SetVisibletabText(false);

        showlistdoubleclick = false;
        // The hover popup is enabled only for more than three entries and when not forced off.
        // This overrides any earlier Setshowlistdoubleclick.
        if ((TabStr.Length > 3) && (!ForceNolisttext))
            showlistdoubleclick = true;

    }

    /// <summary>
    /// Popup rows are not touched here; DoMouseMove shows and hides them.
    /// </summary>
    public override bool SetVisible(bool val)
    {
        BtM.visible = val; BtP.visible = val; Lab.visible = val;
        LabM.visible = val; LabP.visible = val; visible = val;
        LabStr.visible = val; LabStr2.visible = val;

        return val;
    }

    /// <summary>
    /// Stores the width but moves nothing. Call SetX afterwards to reposition the buttons and
    /// caption.
    /// </summary>
    public void Setlengthmax(int val)
    {
        lengthmax = val;
        Lab.Setlengthmax(val);
        LabP.Setlengthmax(val); LabM.Setlengthmax(val);
        LabStr.Setlengthmax(val);
        LabStr2.Setlengthmax(val);
    }

    public void SetSpecialDraw(String val)
    {
        SpecialDraw = val;
        // Stacks both buttons in the left caption column, BtM 25 pixels up and BtP 25 down, and
        // left-aligns the labels there. It adjusts current positions, so it must follow SetX and
        // SetY, and a later SetX or SetY undoes it. Any other value is only stored for Draw to
        // compare.
        if (val == "Gauche")
        {
            BtM.X = BtP.X; BtP.Y += 25; BtM.Y -= 25;
            LabM.centertext = false;
            LabP.centertext = false; Lab.centertext = false;
            LabM.X = LabStr.X; LabP.X = LabStr.X; Lab.X = LabStr.X;
            LabStr.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));
            LabStr.SetAlpha(150);
            LabStr2.Y -= 5;
            LabStr2.SetFt(new Font("TRGUIDEFAULTFONTNAME", 18, FontStyle.Regular, GraphicsUnit.Pixel));
        }
    }


    public String GetValue()
    {
        // An out-of-range pos, which SetPos can set, yields an empty string.
        if ((pos < TabStr.Length) && (pos >= 0)) return TabStr[pos];
        return "";
    }
    public int GetPos() { return pos; }
    public void SetPos(int _pos) { pos = _pos; Update(); }


    public void SetStr(String _str)
    {
        LabStr.SetStr(_str);
    }
    public void Update()
    {
        int previous, next;
        ActionValueChanged f;
        int count;


        // Lab keeps its old text when pos is out of range.
        if ((pos < TabStrgui.Length) && (pos >= 0)) Lab.SetStr(TabStrgui[pos]);


        // Next and previous wrap around. With 3 entries, pos 2 gives next 0 and previous 1, and
        // pos 0 gives previous 2. With no entries, neither neighbour label is set.
        next = pos + 1;

        count = TabStrgui.Length;
        if (next >= count) next = 0;
        else
            if (next < 0) next = count - 1;

        if ((next < count) && (next >= 0))
            LabM.SetStr(TabStrgui[next]);



        previous = pos - 1;

        if (previous >= count) previous = 0;
        else
            if (previous < 0) previous = count - 1;


        if ((previous < count) && (previous >= 0))
            LabP.SetStr(TabStrgui[previous]);

        // LabStr2 mirrors the current entry, so the caption view in Draw still shows the value.
        LabStr2.SetStr(Lab.GetStr());
        UpdatePosYtabText();

        // Any exception from the handler is caught and ignored; the labels have already been
        // updated by then.
        try
        {
            if (DoACTIONVALCHANGED)
            {
                f = ACTIONVALCHANGED; if (f != null) f(0);

            }
        }
        catch { }

    }

    public override int Draw(Graphics g)
    {
        Pen pen;
        int x;
        int i;


        if (!visible) return -1;



        BtM.Draw(g);
        BtP.Draw(g);



        // Paints a horizontal color strip across the label area, 4 pixels inside each end and 30
        // pixels tall, one vertical line per pixel.
        if (SpecialDraw == "LUT")
        {
            int t1, t2;
            int y1, y2;
            int W;
            double FAC;

            MaJXXYY(g);

            W = lengthmax / 2;

            t1 = XX - W + 4;
            t2 = XX + W - 4;

            y1 = YY;

            if (t1 <= t2)
            {
                FAC = t2 - t1;
                y2 = y1 + 30;
                for (x = t1; x <= t2; x++)
                {


                    // Maps x linearly onto 0..255. With lengthmax 100, t1 = XX - 46, t2 = XX + 46
                    // and FAC = 92, so the left pixel uses entry 0, the middle one entry 127 and
                    // the right one entry 255.
                    pen = new Pen(tabLUT[(int)((x - t1) * 255.0 / FAC)], 1); 
                    pen.DashStyle = DashStyle.Solid;

                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    pen.DashCap = DashCap.Round;
                    pen.LineJoin = LineJoin.Round;



                    g.DrawLine(pen, x, y1, x, y2);
                    pen.Dispose();
                }
            }




        }



        // When the control is not hovered and a caption is set, the caption and mirrored value
        // replace the spinner labels. Neighbour labels are only drawn for more than one entry.
        if ((!GetIsMouseOn()) && (LabStr.GetStr() != ""))
        {
            LabStr.Draw(g);
            LabStr2.Draw(g);
        }
        else
        {
            if (TabStr.Length > 1)
            {
                LabM.Draw(g);
                LabP.Draw(g);
            }
            Lab.Draw(g);
        }


        if (tabText != null)
        {
            for (i = 0; i < tabText.Length; i++) tabText[i].Draw(g);
        }


        return 1;
    }

    public override bool DoMouseMove(int MX, int MY)
    {
        if (!visible) return false;

        BtM.DoMouseMove(MX, MY);
        BtP.DoMouseMove(MX, MY);
        Lab.DoMouseMove(MX, MY);
        LabStr.DoMouseMove(MX, MY);
        LabStr2.DoMouseMove(MX, MY);
        LabM.DoMouseMove(MX, MY);
        LabP.DoMouseMove(MX, MY);

        // Hovering any part shows the whole popup column, and leaving hides it.
        if (showlistdoubleclick)
        {
            if (!GetIsMouseOn()) SetVisibletabText(false);
            else SetVisibletabText(true);
        }

        return false;
    }

    public override bool DoMouseDown(bool isrightbutton)
    {
        if (!visible) return false;

        // Hover state is sampled at press time; DoMouseUp compares it with the hover state at
        // release.
        MouseOnLabM = LabM.GetIsMouseOn();
        MouseOnLabP = LabP.GetIsMouseOn();

        BtM.DoMouseDown(isrightbutton);
        BtP.DoMouseDown(isrightbutton);

        MouseRightButton = isrightbutton;

        return false;
    }

    public override bool DoMouseUp()
    {
        if (!visible) return false;

        BtM.DoMouseUp();
        BtP.DoMouseUp();


        // In right-button mode, a right-click on either button fires that button's callback when
        // DoACTIONVALCHANGED is set and returns true without stepping.
        if (EnableMouseRightButton)
        {
            if ((BtP.GetIsMouseOn()) && (MouseRightButton))
            {
                if (DoACTIONVALCHANGED)
                {
                    ActionValueChanged f;

                    f = ACTIONBTLEFTrightbutton; if (f != null) f(0);
                }

                return true;

            }

            if ((BtM.GetIsMouseOn()) && (MouseRightButton))
            {
                if (DoACTIONVALCHANGED)
                {
                    ActionValueChanged f;

                    f = ACTIONBTRIGHTrightbutton; if (f != null) f(0);
                }

                return true;

            }

        }




        // BtP, or a full click on the next-entry label, steps forward. BtM, or the previous-entry
        // label, steps back. Both wrap: with 4 entries, forward from 3 gives 0 and back from 0
        // gives 3.
        if ((BtP.GetIsMouseOn()) || ((MouseOnLabM) && (LabM.GetIsMouseOn())))
        {

            pos++;
            if (pos >= TabStr.Length) pos = 0;
            Update();
        }

        if ((BtM.GetIsMouseOn()) || ((MouseOnLabP) && (LabP.GetIsMouseOn())))
        {
            pos--;
            if (pos < 0) pos = TabStr.Length - 1;
            Update();

        }


        return false;
    }

    /// <summary>
    /// Resets to the first entry on a double-click on the body but not on the buttons, and only
    /// while the popup list is off. Always returns true.
    /// </summary>
    public override bool DoMouseDoubleClick()
    {

        if ((GetIsMouseOn()) && (!BtM.GetIsMouseOn()) && (!BtP.GetIsMouseOn()) && (!showlistdoubleclick))
        {
            pos = 0;
            Update();
        }
        return true;
    }

    public override bool GetIsMouseOn()
    {
        bool mouseon;

        mouseon = false;

        if (!visible) return mouseon;

        if (BtM.GetIsMouseOn()) mouseon = true;
        if (BtP.GetIsMouseOn()) mouseon = true;

        if (Lab.GetIsMouseOn()) mouseon = true;
        if (LabStr.GetIsMouseOn()) mouseon = true;
        if (LabStr2.GetIsMouseOn()) mouseon = true;


        if (LabM.GetIsMouseOn()) mouseon = true;
        if (LabP.GetIsMouseOn()) mouseon = true;



        return mouseon;
    }

    public bool GetIsMouseIsPress()
    {
        if (!visible) return false;
        if ((BtP.GetIsMouseIsPress()) || (BtM.GetIsMouseIsPress())) return true;
        return false;
    }

    public void SetFt(Font _ft, Font _ftMP)
    {
        Lab.SetFt(_ft);
        LabM.SetFt(_ftMP);
        LabP.SetFt(_ftMP);
        LabStr.SetFt(_ftMP);
        LabStr2.SetFt(_ftMP);
    }


    /// <summary>
    /// Matches against display strings. Every match sets pos and runs Update, so with duplicates
    /// the last match wins and the callback fires once per match. No match leaves pos unchanged.
    /// </summary>
    public override void SetStringValue(String _StringValue)
    {
        int i;

        for (i = 0; i < TabStrgui.Length; i++)
        {
            if ((TabStrgui[i] == _StringValue))
            {
                pos = i;
                Update();
            }
        }
    }

    /// <summary>
    /// Same as SetStringValue, but matches against the values instead.
    /// </summary>
    public void SetStringValueInternal(String _StringValue)
    {
        int i;

        for (i = 0; i < TabStr.Length; i++)
        {
            if ((TabStr[i] == _StringValue))
            {
                pos = i; Update();
            }

        }
    }


    public override bool SetDoACTIONVALCHANGED(bool val)
    {
        DoACTIONVALCHANGED = val;
        return true;
    }

    /// <summary>
    /// Falls back to Lab's text when pos is out of range, unlike GetValue, which returns an empty
    /// string.
    /// </summary>
    public override String GetStringValue()
    {


        if (pos >= 0)
        {
            if (pos < TabStr.Length) return TabStr[pos];
        }


        return Lab.GetStr();

    }

    public void SetMouseRightButton(bool val)
    {
        EnableMouseRightButton = val;
    }

    public bool UpdateLUT(Color[] _tab)
    {
        tabLUT = _tab;
        return true;
    }

    public void SetText(String _txt)
    {
        LabStr.SetStr(_txt);
    }

    public void Setshowlistdoubleclick(bool val)
    {
        showlistdoubleclick = val;
    }

    public bool Getshowlistdoubleclick()
    {
        return showlistdoubleclick;
    }

    /// <summary>
    /// Forcing the list off also clears the popup flag now, and Init keeps it off later.
    /// </summary>
    public void SetForceNolisttext(bool val)
    {
        ForceNolisttext = val;
        if (val) showlistdoubleclick = false;
    }

    public bool GetForceNolisttext()
    {
        return ForceNolisttext;

    }

    public void SetForceNoSortOrder(bool val)
    {
        ForceNoSortOrder = val;
    }

    public bool GetForceNoSortOrder()
    {
        return ForceNoSortOrder;

    }

    /// <summary>
    /// Only the current-value label and the caption change; buttons, neighbour labels and popup
    /// rows keep their alpha.
    /// </summary>
    public override void SetAlpha(int _alpha)
    {
        Lab.SetAlpha(_alpha);
        LabStr.SetAlpha(_alpha);
        LabStr2.SetAlpha(_alpha);
    }
    public override int GetAlpha()
    {
        return Lab.GetAlpha();
    }


}
