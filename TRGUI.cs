using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

// The callbacks the controls hold and call with f(0) (or the display option).
internal delegate void ActionValueChanged(int option);
internal delegate void ActionRoundButtonClick(int option);
internal delegate void FonctionActionTimer();

/// <summary>
/// Base overlay widget: every handler is a no-op returning false or 0, and subclasses override only
/// the events they react to.
/// </summary>
internal class TRGUI
{ //objet de base il ne craint rien, il est par defaut visible
    private string Name; //chaere de rechrche du gui
    private string StringValue; //valeur du gui en texte
    private string Desc; //description pour ImageReader
    private string Id; //id du champ
    public int X;
    public int Y;
    public bool visible;
    public bool enabled;
    public string GUIType;
    public bool DoACTIONVALCHANGED;

    /// <summary>
    /// Id is not set here, so GetId returns null until SetId is called.
    /// </summary>
    public TRGUI()
    {
        Name = "";
        StringValue = "";
        Desc = "";
        visible = true;
        enabled = true;
        GUIType = "";

    }

    public void SetName(string _Name)
    {
        Name = _Name;
    }

    public string GetName()
    {
        return Name;
    }

    public virtual void SetStringValue(string _StringValue)
    {
        StringValue = _StringValue;
    }

    public virtual string GetStringValue()
    {
        return StringValue;
    }
    /// <summary>
    /// l'incrustaiton
    /// </summary>
    /// <param name="g"></param>
    /// <returns></returns>
    public virtual int Draw(Graphics g)
    {//evenement appelee lors de l'Dessin
        return 0;
    }
    /// <summary>
    /// le mouvement de la souris
    /// </summary>
    /// <param name="MX"></param>
    /// <param name="MY"></param>
    /// <returns></returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoMouseMove(int MX, int MY)
    {
        return false;
    }
    /// <summary>
    /// souris qu click dowm
    /// </summary>
    /// <param name="isrightbutton">true si c'est le bouton droit</param>
    /// <returns></returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoMouseDown([MarshalAs(UnmanagedType.U1)]bool isrightbutton)
    {
        return false;
    }
    /// <summary>
    /// souris qu click up
    /// </summary>
    /// <returns></returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoMouseUp()
    {
        return false;
    }
    /// <summary>
    /// souris à double clic
    /// </summary>
    /// <returns></returns>


    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoMouseDoubleClick()
    {//evenement appele lors d'un double click de souris

        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoKeyPress(KeyPressEventArgs e)
    {//evenement appele clavier
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoKeyUp(KeyEventArgs e)
    {//evenement appele clavier
        return false;
    }
    /// <summary>
    /// savoir si l'on a le curseur qui est sur le gui
    /// </summary>
    /// <returns></returns>




    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetIsMouseOn()
    {
        return false;
    }
    /// <summary>
    /// savoir si la souris est appuyee sur le bouton plus
    /// </summary>
    /// <returns></returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetBtPIsMouseIsPress()
    {
        return false;
    }
    /// <summary>
    /// savoir si la souris est appuyee sur le bouton moins
    /// </summary>
    /// <returns></returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetBtMIsMouseIsPress()
    {
        return false;
    }
    ///<summary>
    ///mettre a jour la valeur X en pixel
    ///</summary>

    public virtual void SetX(int _X)
    {
        X = _X;
    }
    /// <summary>
    /// mettre a jour la valeur Y en pixel
    /// </summary>

    public virtual void SetY(int _Y)
    {
        Y = _Y;
    }

    /// <summary>
    /// Returns the value it was given, not the previous state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool SetVisible([MarshalAs(UnmanagedType.U1)]bool val)
    {
        visible = val;
        return val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetVisible()
    {
        return visible;
    }

    /// <summary>
    /// Always returns false and never writes DoACTIONVALCHANGED; the field is only changed by
    /// direct assignment.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool SetDoACTIONVALCHANGED([MarshalAs(UnmanagedType.U1)]bool val)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetEnabled()
    {
        return enabled;
    }

    public virtual void SetEnabled([MarshalAs(UnmanagedType.U1)]bool val)
    {
        enabled = val;
    }

    public virtual void SetDesc(string _desc)
    {
        Desc = _desc;
    }

    public virtual void SetId(string _Id)
    {
        Id = _Id;
    }

    public virtual string GetDesc()
    {
        return Desc;
    }

    public virtual string GetId()
    {
        return Id;
    }



    /// <summary>
    /// -1 means this widget has no alpha of its own; SetAlpha is a no-op here.
    /// </summary>
    public virtual int GetAlpha()
    {
        return -1;
    }
    public virtual void SetAlpha(int val)
    {

    }
}
