using System.Drawing;
using System.Windows.Forms;

class HELPOBJ
{
    public string Title; //titre e la boite
    public string LoadDefault;
    public string GUIId; //id du gui que l'on veut mettre en evidence
    public string GUIName; // nom du champ a mettre en surbrillance 
    public string GUIDesc; // description du champ a mettre en surbrillance     
    public string Line1; //texte d'accompagement lines
    public string Line2;
    public string Line3;
    public string Line4;
    public string Line5;
    public bool GoNextIfClick; //passe e l etape suivantre si on clique sur le bouton
    public string Image;
    public bool FlashGUIId; //fait clignoter le champ visé

    /// <summary>
    /// All text fields start empty rather than null so callers can compare or concatenate without
    /// null checks; FlashGUIId defaults to true, so the target field flashes unless a step turns it
    /// off.
    /// </summary>
    public HELPOBJ()
    {
        Title = "";
        LoadDefault = "";
        GUIId = "";
        GUIName = "";
        GUIDesc = "";
        Line1 = "";
        Line2 = "";
        Line3 = "";
        Line4 = "";
        Line5 = "";
        GoNextIfClick = false;
        FlashGUIId = true;
        Image = "";
    }
}
