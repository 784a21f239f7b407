// Stands in for a processing module, the outside program that the window starts with the path of
// its PAR.xml. It reads the parameters and the header of that file, loads IN (a white
// square of Size when there is no data), turns the chosen channels towards their negative by Amount
// percent, inside the mask when one is given (the Mask parameter when UseMask is on, else the
// header's MaskPNG), writes Title on it, and saves the result as OUT (execute) or OUTPREV (preview),
// with a copy in CopyDir when that names a folder.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

static class Negative
{
    static XmlDocument par = new XmlDocument();

    static string Value(string id)
    {
        XmlNodeList n = par.GetElementsByTagName(id);
        return n.Count > 0 && n[0].Attributes["Value"] != null ? n[0].Attributes["Value"].Value : "";
    }

    static double Number(string id)
    {
        double d;
        if (!double.TryParse(Value(id), out d)) double.TryParse(Value(id), NumberStyles.Any, CultureInfo.InvariantCulture, out d);
        return d;
    }

    // Streams, not file names, so that Mono's mapping of '\' paths applies.
    static Bitmap Load(string fn)
    {
        using (FileStream fs = File.OpenRead(fn)) return new Bitmap(new Bitmap(fs));
    }

    static int Main(string[] args)
    {
        par.Load(args[0]);
        bool execute = Value("procExecute") == "true";
        string output = execute ? Value("OUT") : Value("OUTPREV");
        int size = (int)Number("Size");
        Bitmap bmp;
        if (File.Exists(Value("IN"))) bmp = Load(Value("IN"));
        else
        {
            bmp = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
        }
        string maskFile = Value("UseMask") == "true" ? Value("Mask") : Value("MaskPNG");
        Bitmap mask = maskFile != "" && File.Exists(maskFile) ? Load(maskFile) : null;
        double amount = Number("Amount") / 100.0;
        string channels = Value("Channels");
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
            {
                if (mask != null)
                {
                    Color m = mask.GetPixel(x * mask.Width / bmp.Width, y * mask.Height / bmp.Height);
                    if (m.A == 0 || (m.R == 0 && m.G == 0 && m.B == 0)) continue;
                }
                Color c = bmp.GetPixel(x, y);
                bmp.SetPixel(x, y, Color.FromArgb(c.A,
                    channels.Contains("R") ? Invert(c.R, amount) : c.R,
                    channels.Contains("G") ? Invert(c.G, amount) : c.G,
                    channels.Contains("B") ? Invert(c.B, amount) : c.B));
            }
        if (Value("Title") != "")
            using (Graphics g = Graphics.FromImage(bmp))
                g.DrawString(Value("Title"), new Font(FontFamily.GenericSansSerif, 12), Brushes.Red, 2, 2);
        using (FileStream fs = File.Create(output)) bmp.Save(fs, ImageFormat.Png);
        if (Value("CopyDir") != "" && Directory.Exists(Value("CopyDir")))
            using (FileStream fs = File.Create(Path.Combine(Value("CopyDir"), "Negative.png"))) bmp.Save(fs, ImageFormat.Png);
        return 0;
    }

    static int Invert(byte v, double amount)
    {
        return (int)Math.Round(v + (255 - 2 * v) * amount);
    }
}
