/*
 * Describes one parameter: an id, a value held as text, a name, a description and an expert flag,
 * plus a type tag and settings for how it is shown and edited. The InitType methods set the Type
 * tag and the settings belonging to that tag. SaveToPARXML writes the value into an XML document
 * as an element named after Id with a Value attribute, optionally rewriting numbers to dot-decimal
 * form first, and UpdateFromPARXML reads it back by looking up elements with that same name. Both
 * report failure by returning false instead of throwing.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml;

internal class PARAMMODULEOBJ
{
    /// <summary>
    /// Unlike the parameterless constructor, leaves Type and the visibility strings null and
    /// enabled false.
    /// </summary>
    public PARAMMODULEOBJ(string _Id, string _Name, string _Value, string _Desc, string _Expert)
    {
        Id = _Id;
        Name = _Name;
        Value = _Value;
        Desc = _Desc;
        Expert = _Expert;
    }

    public PARAMMODULEOBJ()
    {
        Id = "";
        // Placeholder text kept until a value is loaded or set.
        Value = "_empty_";
        Type = "";
        Desc = "";
        enabled = true;
        xposenabledexpert = false;
        VisibleIfBoolId = "";
        NoVisibleIfBoolId = "";
        VisibleIfLStrId = "";
        NoVisibleIfLStrId = "";
        VisibleIfLStrValue = "";
    }

    public string Id;
    public string Value;
    public string Name;
    public string Type;
    public string Desc;
    public string Expert;
    public bool enabled;
    public bool xposenabledexpert;

    // TypeBool
    public string VisibleIfBoolId;

    public string NoVisibleIfBoolId;
    public string VisibleIfLStrId;
    public string NoVisibleIfLStrId;

    // TypeLStr
    public string VisibleIfLStrValue;

    // TypeNud
    public bool NUDperiodic;

    public bool NUDlineaire;
    public double NUDmin;
    public double NUDmax;
    public bool NUDautomin;
    public bool NUDautomax;
    public double NUDincr;
    public int NUDnbdec;
    public int NUDlimitnextgui;
    public int NUDdecallimitnextgui;
    public int NUDmaxlimitnextgui;
    public bool NUDmouseupdown;
    public bool NUDmouserightleft;
    public bool NUDXpos;

    public string MSTRliste;
    public string MSTRlistegui;
    public bool MSTRForceNoSortOrder;

    public string SELECTdialog;
    public string SELECTfilter;

    public void Init(string _Id, string _Name, string _Value, string _Desc, string _Expert)
    {
        Id = _Id;
        Name = _Name;
        Value = _Value;
        Desc = _Desc;
        Expert = _Expert;
    }

    public void InitValue(string val)
    {
        Value = val;
    }

    public void InitTypeBool()
    {
        Type = "Bool";
    }

    public void InitTypeStr()
    {
        Type = "Str";
    }

    /// <summary>
    /// Stores each argument in its NUD field unchanged; nothing checks min, max or incr against
    /// each other.
    /// </summary>
    public void InitTypeNud(double min, double max, bool automin, bool automax, double incr, int nbdec, bool periodic, bool lineaire, bool mouseupdown, bool mouserightleft, int limitnextgui, int decallimitnextgui, int maxlimitnextgui, bool Xpos)
    {
        Type = "Nud";
        NUDperiodic = periodic;
        NUDlineaire = lineaire;
        NUDmin = min;
        NUDmax = max;
        NUDautomin = automin;
        NUDautomax = automax;
        NUDincr = incr;
        NUDnbdec = nbdec;
        NUDmouseupdown = mouseupdown;
        NUDmouserightleft = mouserightleft;
        NUDlimitnextgui = limitnextgui;
        NUDdecallimitnextgui = decallimitnextgui;
        NUDmaxlimitnextgui = maxlimitnextgui;
        NUDXpos = Xpos;
    }

    /// <summary>
    /// An empty listegui makes the shown list the same as the value list.
    /// </summary>
    public void InitTypeMStr(string liste, string listegui, bool _ForceNoSortOrder)
    {
        MSTRForceNoSortOrder = _ForceNoSortOrder;
        Type = "LStr";
        MSTRliste = liste;
        if (listegui != "")
        {
            MSTRlistegui = listegui;
        }
        else
        {
            MSTRlistegui = liste;
        }
    }

    public void InitTypeFSelect(string filter)
    {
        Type = "DFSelect";
        SELECTdialog = "OpenFile";
        SELECTfilter = filter;
    }

    public void InitTypeSSelect(string filter)
    {
        Type = "DFSelect";
        SELECTdialog = "SaveFile";
        SELECTfilter = filter;
    }

    /// <summary>
    /// Only the exact lowercase text "true" selects OpenDirOld; any other text, including "True",
    /// selects OpenDir. No filter is stored for folders.
    /// </summary>
    public void InitTypeDSelect(string oldStyle)
    {
        Type = "DFSelect";
        if (oldStyle == "true")
        {
            SELECTdialog = "OpenDirOld";
        }
        else
        {
            SELECTdialog = "OpenDir";
        }
    }

    /// <summary>
    /// Id becomes the element name, so an Id that is not a valid XML name makes CreateElement throw
    /// and the method returns false; the same happens if the document has no root element.
    /// </summary>
    public bool SaveToPARXML(ref XmlDocument doc, bool forcedot)
    {
        try
        {
            XmlElement elem = doc.CreateElement(Id);
            if (forcedot)
            {
                CultureInfo myICfr = CultureInfo.CreateSpecificCulture("fr-FR");
                CultureInfo myICen = CultureInfo.CreateSpecificCulture("en-EN");
                double a;
                // First tries the current culture, without thousands separators; if that fails,
                // tries French and then English, each turning a parsed number into the dot form.
                // Text that is not a number is kept as it is.
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.CurrentCulture, out a))
                {
                    // For example, with current culture fr-FR, Value "2,5" parses as 2.5 and is
                    // rewritten as "2.5". The field itself is changed, so the object keeps the dot
                    // form after saving.
                    Value = a.ToString(myICen);
                }
                else
                {
                    if (double.TryParse(Value, NumberStyles.Any, myICfr, out a))
                    {
                        Value = a.ToString(myICen);
                    }
                    // Runs whether or not the French parse succeeded; after a success it reparses
                    // the already rewritten dot text and gets the same number back.
                    if (double.TryParse(Value, NumberStyles.Any, myICen, out a))
                    {
                        Value = a.ToString(myICen);
                    }
                }
            }
            elem.SetAttribute("Value", Value);
            // Prepends, so saving several parameters one after another leaves them in the root in
            // reverse order of saving.
            doc.DocumentElement.PrependChild(elem);
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes Value exactly as held, with no number rewriting.
    /// </summary>
    public bool SaveToPARXML(ref XmlDocument doc)
    {
        try
        {
            XmlElement elem = doc.CreateElement(Id);
            elem.SetAttribute("Value", Value);
            doc.DocumentElement.PrependChild(elem);
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public bool UpdateFromPARXML(System.Xml.XmlDocument doc)
    {
        try
        {
            // Matches elements with that name anywhere in the document, not only directly under
            // the root.
            XmlNodeList nl = doc.GetElementsByTagName(Id);

            XmlAttributeCollection at;

            int xc = 0;
            // Every matching element with a Value attribute overwrites Value, so the last one in
            // document order wins; if none matches, Value is unchanged and the method still
            // returns true.
            while (xc < nl.Count)
            {
                // A failure on one element is ignored, and the loop moves on to the next.
                try{
                    at = nl[xc].Attributes;
                    if (at["Value"] != null)
                    {
                        Value = at["Value"].Value.ToString();
                    }
                }
                catch (Exception)
                { }
                xc++;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
}
