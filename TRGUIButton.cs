/*
 * Draws a caption inside a rectangle framed by a white 3-pixel line under a black 1-pixel one.
 * SetStr sizes the frame as the text size plus tBord, so set tBord first.
 */
using System.Drawing;
using System.Windows.Forms;

internal class TRGUIButton
{ //exemple Ok || Ecrire sans bouger, 
    public int X;
    public int Y;
    public int tBord;
    private string Str;
    private Font Ft;
    private int W;
    private int H;


    public int Draw(Graphics g)
    {
        if (Str == "")
            return -1;
        using Pen p = new Pen(Color.Black, 1);
        // Insetting by half of tBord centres the caption in the frame: tBord 10 puts it 5 pixels
        // in from the corner.
        int r = tBord / 2;
        Module1.DrawTextWithShadow(g, Str, Ft, X + r, Y + r);
        using Pen pf = new Pen(Color.White, 3);
        g.DrawRectangle(pf, X, Y, W, H);
        g.DrawRectangle(p, X, Y, W, H);
        return 0;
    }

    public void SetStr(string _str)
    {
        Str = _str;
        if (Ft == null)
        {
            Ft = new Font("Segoe UI", 18, FontStyle.Regular, GraphicsUnit.Pixel);
        }
        Size s = TextRenderer.MeasureText(Str, Ft);
        W = s.Width + tBord;
        H = s.Height + tBord;
    }

    public void SetFt(Font _ft)
    {
        Ft = _ft;
        SetStr(Str);
    }

    public Font GetFt()
    {
        return Ft;
    }
}
