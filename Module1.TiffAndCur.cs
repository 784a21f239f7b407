/*
 * Reads images and raw volumes from disk and writes or reads a line-based annotation text file. A
 * TIFF is opened with the WPF TiffBitmapDecoder. A page is re-encoded as PNG in memory to get a
 * System.Drawing Bitmap. Any file the decoder rejects as a format is loaded by System.Drawing
 * directly, and the bitmap goes to overloads of BmpToV2UC or BmpToI. The annotation file holds
 * records, each starting with a marker line (NEWTITRE, NEWLEGENDX, NEWLEGENDY, their CENTER forms,
 * NEWTEXT or NEW) followed by its value lines. Writers taking a file name open it, appending when
 * notnew is true and overwriting otherwise, and close it; writers taking a StreamWriter leave
 * closing to the caller.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Runtime.InteropServices;


    unsafe partial class Module1
    {
        /// <summary>
        /// Only the first node returned by GetTag is read, and its attribute text is converted by
        /// GetIntFromStr.
        /// </summary>
        static internal int GetIntFromTagAttribute(XmlDocument doc, string TagName, string AttributeName)
        {
            return GetIntFromStr(GetAttribute(GetTag(doc, TagName)[0], AttributeName));
        }
        /// <summary>
        /// Same lookup as GetIntFromTagAttribute, with the attribute text converted by
        /// GetDoubleFromStr instead.
        /// </summary>
        static internal double GetDoubleFromTagAttribute(XmlDocument doc, string TagName, string AttributeName)
        {
            return GetDoubleFromStr(GetAttribute(GetTag(doc, TagName)[0], AttributeName));
           
        }

       
        //**************************************
        static internal int RawType(string fnIN, int W, int H, int Z)
        {
            // Returns the byte count per voxel of a raw volume of W by H by Z voxels, or 0 for a
            // missing file or any dimension that is zero or negative; the dimension check also
            // keeps the division below from dividing by zero.
            if (!File.Exists(fnIN))
                return 0;
            if (W <= 0 || H <= 0 || Z <= 0)
                return 0;
            System.IO.BinaryReader myBinaryReaderObj = null;
            int length = 0;
               
            try
            {
                // This File.Open overload asks for read-write access without sharing, and only
                // EndOfStreamException is caught, so any other exception from opening reaches the
                // caller.
                myBinaryReaderObj = new BinaryReader(File.Open(fnIN, FileMode.Open));
                // The length and the voxel count are divided as long values, and the integer
                // division truncates. A 1,048,576-byte file with W 512, H 512 and Z 2 gives 2 bytes
                // per voxel, and any trailing bytes are ignored.
                length = (int)(myBinaryReaderObj.BaseStream.Length / ((long)W * H * Z));

            }
            catch (System.IO.EndOfStreamException)
            {
                if (myBinaryReaderObj != null)
                    myBinaryReaderObj.Close();
            }
            if (myBinaryReaderObj != null)
                myBinaryReaderObj.Close();

            // A file smaller than the voxel count gives 0 as well, e.g. 100 bytes for 10 by 10 by
            // 2 voxels is 100 / 200, which truncates to 0.
            return length;
        }

        static internal int RawType(string fnIN)
        {
            // W, H and D come from the last three '-'-separated fields of the name without
            // extension. For "scan-512-512-2" the text "-2" gives D, the name is cut to
            // "scan-512-512", then "-512" gives H and "-512" gives W.
            string fn = Path.GetFileNameWithoutExtension(fnIN);

            int W, H, D;
            // With fewer than three '-' in the name LastIndexOf returns -1, and Substring(-1) or
            // Substring(0, -1) throws ArgumentOutOfRangeException, which makes the result 0.
            try
            {
                D = GetIntFromStr(fn.Substring(fn.LastIndexOf('-')));
                fn = fn.Substring(0, fn.LastIndexOf('-'));
                H = GetIntFromStr(fn.Substring(fn.LastIndexOf('-')));
                fn = fn.Substring(0, fn.LastIndexOf('-'));
                W = GetIntFromStr(fn.Substring(fn.LastIndexOf('-')));
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return 0;
            }
            // Each parsed field still begins with its '-', so if GetIntFromStr keeps the sign the
            // value is negative; the signs are dropped here before the size check.
            if(W<0)    W=-W;
            if(H<0)    H=-H;
            if(D<0)    D=-D;
            // A value of 0 from any field then makes the overload return 0.
            return RawType(fnIN, W, H, D);
        }

        /// <summary>
        /// Returns the TIFF page count, or 0 for a missing file; an exception from the decoder is
        /// not caught here.
        /// </summary>
        static internal int TiffMPGetZ(string fn)
        {
            if (!File.Exists(fn))
                return 0;
            using FileStream fs = File.Open(fn, FileMode.Open, FileAccess.Read);
            // Only the page count is needed, and the stream is closed right after reading it, or
            // when the decoder throws.
            TiffBitmapDecoder decoder = new TiffBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            int z = decoder.Frames.Count;
            fs.Close();
            return z;
        }

        /// <summary>
        /// Writes the size of the first page and the page count through the caller's pointers and
        /// returns true; for a missing file it returns false and leaves the three targets
        /// unchanged.
        /// </summary>
        static internal bool TiffMPGetWHZ(string fn, int *W, int *H, int *Z)
        {
            if (!File.Exists(fn))
                return false;

            System.Windows.Media.Imaging.TiffBitmapDecoder decoder;

            using System.IO.FileStream fs = File.Open(fn, FileMode.Open, FileAccess.Read);
            // W and H are the first page's size in pixels, whatever its DPI. Z is the page count.
            decoder = new TiffBitmapDecoder(fs, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);

            *W = decoder.Frames[0].PixelWidth;
            *H = decoder.Frames[0].PixelHeight;
            *Z = decoder.Frames.Count;

            fs.Close();
            return true;
        }
        	
  
        /// <summary>
        /// Decodes one page of a TIFF and hands it to the bitmap overload of BmpToV2UC. Returns 0
        /// for a missing file or a TIFF without pages, -10 when the page is 16-bit gray, and the
        /// page count otherwise.
        /// </summary>
        static internal int TiffMPToV2UC(string fn, int *number, Native.CtVector* IM, Native.CtVector* IMR, Native.CtVector* IMG, Native.CtVector* IMB)
        {
             
            if (!File.Exists(fn))
                return 0;
            System.Windows.Media.Imaging.TiffBitmapDecoder decoder;

            using FileStream fs = File.Open(fn, FileMode.Open, FileAccess.Read);
            decoder = new TiffBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            if (decoder.Frames.Count < 1)
            {
                fs.Close();
                return 0;
            }
            // The page index is clamped in place so the caller sees the page actually used: with 5
            // pages, 7 becomes 4 and -3 becomes 0.
            if (*number >= decoder.Frames.Count)
                *number = decoder.Frames.Count -1;
            if(*number<0)
                *number=0;
            BitmapSource src = decoder.Frames[*number];
            
            using MemoryStream ms = new MemoryStream();
            // PNG re-encoding in memory is how the WPF frame becomes a System.Drawing Bitmap that
            // the conversion overload accepts.
            BitmapEncoder enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(src));
            enc.Save(ms);

            ms.Seek(0, SeekOrigin.Begin);
            using System.Drawing.Bitmap bi = new System.Drawing.Bitmap(ms);
            fs.Close();
            BmpToV2UC(bi, IM, IMR, IMG, IMB);
            // The check comes after the conversion, so the vectors are filled in both cases; -10
            // takes the place of the page count to mark a Gray16 source.
            if (src.Format == System.Windows.Media.PixelFormats.Gray16)
                return -10;
            return decoder.Frames.Count;
        }

     
        /// <summary>
        /// Loads the first page of a TIFF, or any other image System.Drawing can read, and passes
        /// it to the bitmap overload of BmpToV2UC. It returns false for a missing file, an empty
        /// TIFF and each exception type caught below.
        /// </summary>
        static internal bool BmpToV2UC(string fnIN, Native.CtVector* IM, Native.CtVector* IR, Native.CtVector* IG, Native.CtVector* IB)
        {
            System.Drawing.Bitmap bi = null;
            if (!File.Exists(fnIN))
                return false;
            FileStream fs=null;
            try
            {
                 // FileShare.Read lets other readers open the file at the same time.
                 fs = File.Open(fnIN, FileMode.Open, FileAccess.Read, FileShare.Read);
                 try
                 {
                     // The inner try handles data that is not TIFF; the outer catches handle
                     // failures of File.Open and of the System.Drawing fallback.
                     TiffBitmapDecoder tiff = new TiffBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                     if (tiff.Frames.Count < 1)
                     {
                         fs.Close();
                         return false;
                     }


                     BitmapSource src = tiff.Frames[0];


                     // This MemoryStream is not disposed, as a Bitmap built from a stream needs
                     // that stream kept open for its whole lifetime.
                     MemoryStream ms = new MemoryStream();
                     BitmapEncoder enc = new PngBitmapEncoder();
                     enc.Frames.Add(BitmapFrame.Create(src));
                     enc.Save(ms);

                     ms.Seek(0, SeekOrigin.Begin);
                     bi = new System.Drawing.Bitmap(ms);
                     fs.Close();
                 }
                 catch (FileFormatException)
                 {
                     // FileFormatException means the data is not a TIFF. The file is then read
                     // again from its start by System.Drawing, from a copy in memory that stays
                     // with the bitmap, so other bitmap formats still load.
                     bi = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(fnIN)));
                     fs.Close();
                 }

               
            }
            catch(ArgumentException)
            {
                // Bitmap(Stream) throws ArgumentException when the data is no image it can read;
                // fs is null only when File.Open itself threw.
                fs?.Close();
                return false;
            }
            catch (System.IO.IOException)
            {

                // IOException includes FileNotFoundException, so a file removed between the Exists
                // check and the open also ends here with false.
                return false;
            }
            catch(OutOfMemoryException)
            {
                fs.Close();
                return false;
            }
            catch (FileFormatException)
            {
                fs.Close();
                return false;
            }



            // bi is set on every path that reaches this line, since each path leaving it null has
            // already returned.
            return BmpToV2UC(bi, IM, IR, IG, IB);
        }

       
        /// <summary>
        /// Loads the image just like the file overload of BmpToV2UC, TIFF first with a
        /// System.Drawing fallback, and returns the pointer from the bitmap overload of BmpToI,
        /// which gets W and H. It returns null on the same failures.
        /// </summary>
        static internal int* BmpToI(string fnIN, int *W, int *H)
        {
            System.Drawing.Bitmap bi = null;
            if (!File.Exists(fnIN))
                return null;
            FileStream fs=null;
            try
            {
                fs = File.Open(fnIN, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    TiffBitmapDecoder tiff = new TiffBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                    if (tiff.Frames.Count < 1)
                    {
                        fs.Close();
                        return null;
                    }


                    BitmapSource src = tiff.Frames[0];


                    MemoryStream ms = new MemoryStream();
                    BitmapEncoder enc = new PngBitmapEncoder();
                    enc.Frames.Add(BitmapFrame.Create(src));
                    enc.Save(ms);

                    ms.Seek(0, SeekOrigin.Begin);
                    bi = new System.Drawing.Bitmap(ms);
                    fs.Close();
                }
                catch (FileFormatException)
                {
                    // Any file the TIFF decoder rejects as a format is read whole into memory so
                    // the Bitmap does not depend on fs.
                    bi = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(fnIN)));
                    fs.Close();
                }
               

            }
            catch (ArgumentException)
            {
                fs?.Close();
                return null;
            }
            catch (System.IO.IOException)
            {

                return null;
            }
            catch (OutOfMemoryException)
            {
                fs.Close();
                return null;
            }
            catch (FileFormatException)
            {
                fs.Close();
                return null;
            }



            // bi is non-null here for the same reason as in BmpToV2UC.
            return BmpToI(bi, W, H);
        }


        /// <summary>
        /// One vector is given for all three vector arguments of the three-vector overload.
        /// </summary>
        static internal System.Drawing.Bitmap V2UCToBmp(Native.CtVector *TR)
        {
            return V2UCToBmp(TR, TR, TR);
        }
        /// <summary>
        /// Same single-vector form for the overload that also takes an output file name.
        /// </summary>
        static internal bool V2UCToBmp(Native.CtVector *TR, string fnOUT)
        {
            return V2UCToBmp(TR, TR, TR, fnOUT);
        }


        /**************************************************/
        static internal string LectureTITRECUR(string fn)
        {
            // Returns the line after the first NEWTITRE marker, matched exactly and
            // case-sensitively. It returns "" for a missing file, a failed open or lock, or no
            // marker; a marker on the last line gives null from ReadLine.
            System.IO.StreamReader sr = null;
            if (System.IO.File.Exists(fn))
            {
                FileStream stream = null;
                try
                {
                    stream = new System.IO.FileStream(fn, System.IO.FileMode.Open);
                    sr = new System.IO.StreamReader(stream);
                    // The whole file is locked while it is read; if locking throws, the catch
                    // closes the stream and the title is "".
                    stream.Lock(0, stream.Length);
                }
                catch (System.Exception)
                {
                    if (stream != null)
                        stream.Close();
                    return "";
                }
                string tampon = sr.ReadLine();
                if (tampon != null)
                {
                    while (tampon != null)
                    {
                        if (tampon == "NEWTITRE")
                        {
                            string titre = sr.ReadLine();
                            // Unlock comes before Close on both exit paths, with the same range as
                            // the Lock.
                            stream.Unlock(0, stream.Length);
                            sr.Close();
                            return titre;
                        }
                        tampon = sr.ReadLine();
                    }
                }
                stream.Unlock(0, stream.Length);
                sr.Close();
            }
            return "";
        }
        /// <summary>
        /// Scans the whole file, so when a marker appears more than once the last value wins.
        /// Fields whose marker is absent keep the caller's values, and the result is true in every
        /// case, even for a missing file or a failed lock.
        /// </summary>
        static internal bool LectureXYLEGENDTITRECUR(string fn, ref string Titre, ref string XLegend, ref string YLegend, bool* xcenter, bool* ycenter)
        {
            System.IO.StreamReader sr = null;
            string tampon;
            
            if (System.IO.File.Exists(fn))
            {
                FileStream stream = null;
                try
                {
                    stream = new System.IO.FileStream(fn, System.IO.FileMode.Open);
                    sr = new System.IO.StreamReader(stream);
                    stream.Lock(0, stream.Length);
                }
                catch (System.Exception)
                {
                    if (stream != null)
                        stream.Close();
                    return true;
                }
                tampon = sr.ReadLine();
                if (tampon != null)
                {
                    while (tampon != null)
                    {
                        // The value line is consumed right after its marker, so the ReadLine at
                        // the end of the loop reads the next marker and a value is never taken as
                        // a marker.
                        if (tampon == "NEWTITRE")
                            Titre = sr.ReadLine();
                        if (tampon == "NEWLEGENDX")
                        {
                            XLegend = sr.ReadLine();
                            *xcenter = false;
                        }
                        if (tampon == "NEWLEGENDY")
                        {
                            YLegend = sr.ReadLine();
                            *ycenter = false;
                        }
                        // The CENTER forms set the same legend but flag it as centred; this is how
                        // the center argument of SauvegardeCURXLegend and SauvegardeCURYLegend is
                        // read back.
                        if (tampon == "NEWLEGENDXCENTER")
                        {
                            XLegend = sr.ReadLine();
                            *xcenter = true;
                        }
                        if (tampon == "NEWLEGENDYCENTER")
                        {
                            YLegend = sr.ReadLine();
                            *ycenter = true;
                        }
                        tampon = sr.ReadLine();
                    }
                }
                stream.Unlock(0, stream.Length);
                sr.Close();
                return true;
            }
            return true;
        }
        /// <summary>
        /// Writes a two-line title record, the NEWTITRE marker and the text up to the first zero
        /// byte of titre, which LectureTITRECUR and LectureXYLEGENDTITRECUR read back.
        /// </summary>
        static internal void SauvegardeCUR(string fn, sbyte* titre, bool notnew)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);
              

            sw.WriteLine("NEWTITRE");
            sw.WriteLine(new string(titre));
            
            
            sw.Close();
        }
        /// <summary>
        /// Copies titre to an unmanaged ANSI buffer ending in a zero byte; the buffer is freed only
        /// after the pointer overload has read it.
        /// </summary>
        static internal void SauvegardeCUR(string fn, string titre, bool notnew)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(titre);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCUR(fn, pt, notnew);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }

        /// <summary>
        /// Lets a caller write several records through one open writer; the caller owns sw and must
        /// close it.
        /// </summary>
        static internal void SauvegardeCUR(System.IO.StreamWriter sw, sbyte* titre)
        {

            sw.WriteLine("NEWTITRE");
            sw.WriteLine(new string(titre));
        }
        static internal void SauvegardeCUR(System.IO.StreamWriter sw, string titre)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(titre);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCUR(sw, pt);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }
        /// <summary>
        /// center picks NEWLEGENDXCENTER over NEWLEGENDX, and the reader turns that choice back
        /// into its xcenter flag.
        /// </summary>
        static internal void SauvegardeCURXLegend(string fn, sbyte* legendx, bool notnew, bool center)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);

           

            if(center)
                sw.WriteLine("NEWLEGENDXCENTER");
            else
                sw.WriteLine("NEWLEGENDX");
            sw.WriteLine(new string(legendx));


            
            sw.Close();
        }
        /// <summary>
        /// Writer form of the X legend record; sw stays open for further records.
        /// </summary>
        static internal void SauvegardeCURXLegend(System.IO.StreamWriter sw, sbyte* legendx, bool center)
        {

            if (center)
                sw.WriteLine("NEWLEGENDXCENTER");
            else
                sw.WriteLine("NEWLEGENDX");
            sw.WriteLine(new string(legendx));

        }
        /// <summary>
        /// Same ANSI buffer round trip as the string title overload, then the file form of the X
        /// legend writer.
        /// </summary>
        static internal void SauvegardeCURXLegend(string fn, string legendx, bool notnew, bool center)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(legendx);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCURXLegend(fn, pt, notnew, center);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }
        /// <summary>
        /// Same buffer round trip, writing through the caller's StreamWriter.
        /// </summary>
        static internal void SauvegardeCURXLegend(System.IO.StreamWriter sw, string legendx, bool center)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(legendx);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCURXLegend(sw, pt, center);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }
        /// <summary>
        /// Mirrors the X legend writer with NEWLEGENDY and NEWLEGENDYCENTER, which set ycenter when
        /// read.
        /// </summary>
        static internal void SauvegardeCURYLegend(string fn, sbyte* legendy, bool notnew, bool center)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);



            if (center)
                sw.WriteLine("NEWLEGENDYCENTER");
            else
                sw.WriteLine("NEWLEGENDY");
            sw.WriteLine(new string(legendy));



            sw.Close();
        }
        /// <summary>
        /// Writer form of the Y legend record.
        /// </summary>
        static internal void SauvegardeCURYLegend(System.IO.StreamWriter sw, sbyte* legendy, bool center)
        {
            if (center)
                sw.WriteLine("NEWLEGENDYCENTER");
            else
                sw.WriteLine("NEWLEGENDY");
            sw.WriteLine(new string(legendy));

        }
        /// <summary>
        /// Same buffer round trip as the other string overloads.
        /// </summary>
        static internal void SauvegardeCURYLegend(string fn, string legendy, bool notnew, bool center)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(legendy);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCURYLegend(fn, pt, notnew, center);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }
        /// <summary>
        /// Same buffer round trip, writing through the caller's StreamWriter.
        /// </summary>
        static internal void SauvegardeCURYLegend(System.IO.StreamWriter sw, string legendy, bool center)
        {
            sbyte* pt;
            System.IntPtr ansi = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(legendy);
            pt = (sbyte*)ansi.ToPointer();
            SauvegardeCURYLegend(sw, pt, center);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ansi);
        }
        /// <summary>
        /// Writes a nine-line text record: NEWTEXT, size, R, G, B, A, type, "posX posY" and the
        /// text. The doubles use the current culture, so the decimal separator in the file follows
        /// the culture that wrote it.
        /// </summary>
        static internal void SauvegardeCUR(string fn, sbyte* TX, double _tt, byte tR, byte tG, byte tB, byte tA, int type, double posX, double posY, bool notnew)
        {


            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);
            
            

                sw.WriteLine("NEWTEXT");

                double size = _tt;
                // Sizes up to 6 are raised to 6, e.g. 4.5 becomes 6 while 10 stays 10.
                if (_tt <= 6)
                    size = 6;
                sw.WriteLine(size.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());
                sw.WriteLine(type.ToString());

                sw.WriteLine((posX.ToString() + ' ' + posY.ToString()));
                sw.WriteLine(new string(TX));
                sw.Close();
            
        }
        /// <summary>
        /// Same nine-line layout as the file overload, through the caller's writer.
        /// </summary>
        static internal void SauvegardeCUR(System.IO.StreamWriter sw, sbyte* TX, double _tt, byte tR, byte tG, byte tB, byte tA, int type, double posX, double posY)
        {

                sw.WriteLine("NEWTEXT");

                double size = _tt;
                if (_tt <= 6)
                    size = 6;
                sw.WriteLine(size.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());
                sw.WriteLine(type.ToString());
                sw.WriteLine((posX.ToString() + ' ' + posY.ToString()));
                sw.WriteLine(new string(TX));
            
        }
        /// <summary>
        /// Same nine-line text record, but size and position are formatted with a culture built
        /// from the name "en-EN" in place of the current culture, so their text does not depend on
        /// the machine's settings.
        /// </summary>
        static internal void SauvegardeForceDotCUR(string fn, sbyte* TX, double _tt, byte tR, byte tG, byte tB, byte tA, int type, double posX, double posY, bool notnew)
        {


            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);
            System.Globalization.CultureInfo ci;

                ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

                

                sw.WriteLine("NEWTEXT");

                double size = _tt;
                if (_tt <= 6)
                    size = 6;
                sw.WriteLine(size.ToString(ci));
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());
                sw.WriteLine(type.ToString());

                // The size and the coordinate pair are formatted with ci.
                sw.WriteLine((posX.ToString(ci) + ' ' + posY.ToString(ci)));
                sw.WriteLine(new string(TX));
                sw.Close();

                
            
        }
        /// <summary>
        /// Writer form of the fixed-culture text record.
        /// </summary>
        static internal void SauvegardeForceDotCUR(System.IO.StreamWriter sw, sbyte* TX, double _tt, byte tR, byte tG, byte tB, byte tA, int type, double posX, double posY)
        {


            System.Globalization.CultureInfo ci;

                ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

                

                sw.WriteLine("NEWTEXT");

                double size = _tt;
                if (_tt <= 6)
                    size = 6;
                sw.WriteLine(size.ToString(ci));
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());
                sw.WriteLine(type.ToString());
                sw.WriteLine((posX.ToString(ci) + ' ' + posY.ToString(ci)));
                sw.WriteLine(new string(TX));
                
            

        }
       
        /// <summary>
        /// Writes an eleven-line cross record: NEW, thickness, R, G, B, A, then five points as "x
        /// y". For crosssize 4, Minute 10 and Intensity 3 the points are "8 3", "12 3", "10 3", "10
        /// 5" and "10 1": left end, right end, centre, top, bottom.
        /// </summary>
        static internal void SauvegardeCUR(string fn, double crosssize, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);
                
            

                sw.WriteLine("NEW");

                int thickness = _tt;
                // Only 0 is replaced, by 1; negative thicknesses are written as given.
                if (thickness == 0)
                    thickness = 1;
                sw.WriteLine(thickness.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());

                double halfcross = crosssize / 2;

                sw.WriteLine((Minute - halfcross).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine((halfcross + Minute).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (halfcross + Intensity).ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (Intensity - halfcross).ToString());
                sw.Close();
        }
        /// <summary>
        /// Like the single-size cross, but the horizontal arm uses crosssizeX and the vertical arm
        /// crosssizeY; with X 4 and Y 6 around (10, 3) the top and bottom points are "10 6" and "10
        /// 0".
        /// </summary>
        static internal void SauvegardeCUR(string fn, double crosssizeX, double crosssizeY, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);

    

                sw.WriteLine("NEW");

                int thickness = _tt;
                if (thickness == 0)
                    thickness = 1;
                sw.WriteLine(thickness.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());

                double halfcrossX = crosssizeX / 2;
                double halfcrossY = crosssizeY / 2;

                sw.WriteLine((Minute - halfcrossX).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine((halfcrossX + Minute).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (halfcrossY + Intensity).ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (Intensity - halfcrossY).ToString());
                sw.Close();
                
        }
        /// <summary>
        /// Writer form of the two-size cross; the caller closes sw.
        /// </summary>
        static internal void SauvegardeCUR(System.IO.StreamWriter sw, double crosssizeX, double crosssizeY, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA)
        {

                sw.WriteLine("NEW");

                int thickness = _tt;
                if (thickness == 0)
                    thickness = 1;
                sw.WriteLine(thickness.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());

                double halfcrossX = crosssizeX / 2;
                double halfcrossY = crosssizeY / 2;

                sw.WriteLine((Minute - halfcrossX).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine((halfcrossX + Minute).ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + Intensity.ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (halfcrossY + Intensity).ToString());
                sw.WriteLine(Minute.ToString() + ' ' + (Intensity - halfcrossY).ToString());


        }
        /// <summary>
        /// Equal arm sizes give the same five points as the single-size file overload.
        /// </summary>
        static internal void SauvegardeCUR(System.IO.StreamWriter sw, double crosssize, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA)
        {
            SauvegardeCUR(sw, crosssize, crosssize, Minute, Intensity, _tt, tR, tG, tB, tA);
        }
        /// <summary>
        /// Single-size cross with the point coordinates formatted with the "en-EN" culture, like
        /// SauvegardeForceDotCUR for text; thickness and colours are integers and use the default
        /// formatting.
        /// </summary>
        static internal void SauvegardeForceDotCUR(string fn, double crosssize, double Minute, double Intensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fn, notnew);
            System.Globalization.CultureInfo ci;

                ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-EN");

                

                sw.WriteLine("NEW");

                int thickness = _tt;
                if (thickness == 0)
                    thickness = 1;
                sw.WriteLine(thickness.ToString());
                sw.WriteLine(tR.ToString());
                sw.WriteLine(tG.ToString());
                sw.WriteLine(tB.ToString());
                sw.WriteLine(tA.ToString());

                double halfcross = crosssize / 2;

                sw.WriteLine((Minute - halfcross).ToString(ci) + ' ' + Intensity.ToString(ci));
                sw.WriteLine((halfcross + Minute).ToString(ci) + ' ' + Intensity.ToString(ci));
                sw.WriteLine(Minute.ToString(ci) + ' ' + Intensity.ToString(ci));
                sw.WriteLine(Minute.ToString(ci) + ' ' + (halfcross + Intensity).ToString(ci));
                sw.WriteLine(Minute.ToString(ci) + ' ' + (Intensity - halfcross).ToString(ci));
                sw.Close();
               
        }
    }
