/*
 * Keeps a full path as the value and shows only its last part. Txt is the caption and sits 10 px
 * above Y. Lab is the chosen name and sits 10 px below Y. A press and release on Lab, while
 * enabled, runs Choose. Choose opens a modal dialog, and an OK result passes the path to
 * SetStringValue, which stores it, updates Lab and raises the callback. The constructor does not
 * call SetStringValue, so Lab stays empty rather than showing "..." until a value is first set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// File or folder picker: a caption over the chosen name. A click on the name opens the dialog that
/// the dialog type names ("OpenFile", "SaveFile", "OpenDir" or "OpenDirOld"); a choice becomes the
/// value and raises ACTIONVALCHANGED.
/// </summary>
class TRGUIDirFileSelect : TRGUI
{
    TRGUIText Txt;
    TRGUIText Lab;
    bool centerscreenX;
    bool centerscreenY;
    /// <summary>
    /// This is armed only by a press on Lab; a press on the caption does not count.
    /// </summary>
    bool MouseIsPress;
    String Value;
    /// <summary>
    /// Any value other than "SaveFile", "OpenDir" or "OpenDirOld" gets an OpenFileDialog.
    /// </summary>
    String FileDialogType;
    String filter;

    public ActionValueChanged ACTIONVALCHANGED;

    public TRGUIDirFileSelect()
    {
        Txt = new TRGUIText();
        Lab = new TRGUIText();

        GUIType = "DFSelect";
        Txt.SetEdit(false); Txt.SetEditNum(false);
        Txt.centertext = true;
        Txt.SetStr("");
        Txt.SetFt(new Font("TRGUIDEFAULTFONTNAME", 12, FontStyle.Regular, GraphicsUnit.Pixel));
        Txt.SetAlpha(150);
        Lab.SetEdit(false); Lab.SetEditNum(false);
        Lab.centertext = true;
        Lab.SetStr("");
        Setlengthmax(100);
        Value = "";
        FileDialogType = "OpenFile";
        filter = "";
        SetVisible(true);
        DoACTIONVALCHANGED = true;
    }

    /// <summary>
    /// The centerscreenX flag is copied on every call, so the two children only learn of a changed
    /// flag when SetX runs again.
    /// </summary>
    public override void SetX(int _X)
    {
        X = _X;
        Txt.X = _X; Txt.centerscreenX = centerscreenX;
        Lab.X = _X; Lab.centerscreenX = centerscreenX;
    }

    /// <summary>
    /// With Y = 200, the caption is placed at 190 and the name at 210.
    /// </summary>
    public override void SetY(int _Y)
    {
        Y = _Y;
        Txt.Y = _Y - 10; Txt.centerscreenY = centerscreenY;
        Lab.Y = _Y + 10; Lab.centerscreenY = centerscreenY;
    }

    public void SetcenterscreenX(bool val) { centerscreenX = val; SetX(X); }
    public void SetcenterscreenY(bool val) { centerscreenY = val; SetY(Y); }

    public void Setlengthmax(int val)
    {
        Txt.Setlengthmax(val);
        Lab.Setlengthmax(val);
    }

    public void SetText(String _txt)
    {
        Txt.SetStr(_txt);
    }

    public void SetFileDialogType(String val) { FileDialogType = val; }

    public void Setfilter(String val) { filter = val; }

    /// <summary>
    /// Opens the dialog of FileDialogType; OK takes the chosen path.
    /// </summary>
    void Choose()
    {
        if (FileDialogType == "OpenDir" || FileDialogType == "OpenDirOld")
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.SelectedPath = Value;
            // Cancel leaves both the value and the callback untouched.
            if (fb.ShowDialog() == DialogResult.OK) SetStringValue(fb.SelectedPath);
            return;
        }
        FileDialog fd;
        if (FileDialogType == "SaveFile") fd = new SaveFileDialog();
        else fd = new OpenFileDialog();
        if (filter != null && filter != "") fd.Filter = filter;
        // Only the name is pre-filled; for example, a value of "C:\data\a.png" gives "a.png".
        fd.FileName = Path.GetFileName(Value);
        if (fd.ShowDialog() == DialogResult.OK) SetStringValue(fd.FileName);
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

    public override bool DoMouseDown(bool isrightbutton)
    {
        if (!visible) return false;
        MouseIsPress = Lab.GetIsMouseOn();
        return false;
    }

    public override bool DoMouseUp()
    {
        if (!visible) return false;
        // The flag is cleared before the modal dialog opens, so it is reset even if Choose throws.
        bool click = MouseIsPress && Lab.GetIsMouseOn() && enabled;
        MouseIsPress = false;
        if (click) Choose();
        return false;
    }

    public override bool GetIsMouseOn()
    {
        if (!visible) return false;
        return Txt.GetIsMouseOn() || Lab.GetIsMouseOn();
    }

    /// <summary>
    /// The full path is the value; the name alone is shown ("..." while empty).
    /// </summary>
    public override void SetStringValue(String _StringValue)
    {
        Value = _StringValue;
        // Trailing separators are trimmed first, so "C:\data\" shows "data" rather than an empty
        // name. _StringValue must not be null, because TrimEnd is called on it.
        String shown = Path.GetFileName(Value.TrimEnd('\\', '/'));
        Lab.SetStr(shown == "" ? "..." : shown);
        try
        {
            if (DoACTIONVALCHANGED)
            {
                ActionValueChanged f = ACTIONVALCHANGED; if (f != null) f(0);
            }
        }
        catch { }
    }

    public override String GetStringValue()
    {
        return Value;
    }

    public override bool SetDoACTIONVALCHANGED(bool val)
    {
        DoACTIONVALCHANGED = val;
        return true;
    }

    public override void SetAlpha(int _alpha)
    {
        Txt.SetAlpha(_alpha);
        Lab.SetAlpha(_alpha);
    }

    /// <summary>
    /// This reports the caption's alpha, which is 150 until SetAlpha sets both children.
    /// </summary>
    public override int GetAlpha()
    {
        return Txt.GetAlpha();
    }
}
