/*
 * Holds four text fields describing a module: a name, an id, an input type and a more specific
 * input type. The constructors and Init overloads fill the same fields the same way, so an
 * existing object can be refilled without creating a new one; forms given fewer arguments default
 * the specific type to an empty string.
 */
using System.Resources;
using System.Runtime.CompilerServices;


internal class MODULEOBJ
{
    public MODULEOBJ(string _Name, string _Id, string _TypeIN, string _TypeINSpecific)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = _TypeIN;
        TypeINSpecific = _TypeINSpecific;
    }

    public MODULEOBJ(string _Name, string _Id, string _TypeIN)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = _TypeIN;
        TypeINSpecific = "";
    }

    /// <summary>
    /// With only a name and id, the input type defaults to the text "Vide"; the parameterless
    /// constructor instead leaves every field empty.
    /// </summary>
    public MODULEOBJ(string _Name, string _Id)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = "Vide";
        TypeINSpecific = "";
    }

    public MODULEOBJ()
    {
        Name = "";
        Id = "";
        TypeIN = "";
        TypeINSpecific = "";
    }

    public void Init(string _Name, string _Id, string _TypeIN, string _TypeINSpecific)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = _TypeIN;
        TypeINSpecific = _TypeINSpecific;
    }

    public void Init(string _Name, string _Id, string _TypeIN)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = _TypeIN;
        TypeINSpecific = "";
    }

    public void Init(string _Name, string _Id)
    {
        Name = _Name;
        Id = _Id;
        TypeIN = "Vide";
        TypeINSpecific = "";
    }

    public string Name;
    public string Id;
    public string TypeIN;
    public string TypeINSpecific;
}
