/*
 * Builds, positions, shows or hides, and refreshes the WinForms controls that edit module
 * parameters held as PARAMMODULEOBJ entries. InitModuleTRGUI turns each parameter into a control
 * chosen by its Type string. UpdateVisibleModuleTRGUI sets visibility and the enabled flags from
 * expert mode, NUD-driven counts and Bool or LStr conditions. The UpdatePos methods then stack
 * visible controls vertically, and UpdateVisiblePosModuleTRGUI hides those that fall outside the
 * panel's vertical window. Dragging works through shared static state: the AllowMove methods set a
 * move flag, and the MaJPos methods shift the panel's Y by the mouse delta, sharing MouseY and
 * MouseYold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

partial class Module1
{

    // met à jour une liste de xlines recu
    // retourne true si 1 seul paramètre a sa xline qui a changée

    internal static unsafe bool UpdateXline(PaintState* GBP, List<PARAMMODULEOBJ> tabPOBJ)
    {
        // An empty list gives false. The loop never stops early, so every entry is processed, and
        // ret is true if any single entry reported a change.
        if (tabPOBJ.Count <= 0) return false;
        bool ret = false;

        for (int i = 0; i < tabPOBJ.Count; i++)
            if (UpdateXline(GBP, tabPOBJ[i]))
                ret = true;

        return ret;
    }

    // met à jour une liste de xlines recu dans la structure GBP
    // retourne true si 1 seul paramètre dans la structure GBP a modifié ses valeurs
    internal static unsafe bool UpdateFromXline(List<PARAMMODULEOBJ> tabPOBJ, PaintState* GBP)
    {
        // A null list gives false. Otherwise every entry is applied in order, and the results are
        // ORed.
        if (tabPOBJ == null) return false;
        bool ret = false;

        for (int i = 0; i < tabPOBJ.Count; i++)
            if (UpdateFromXline(tabPOBJ[i], GBP))
                ret = true;

        return ret;
    }



    // les fonctions pour initialiser les guis à partir de POBJ (MODULE POINTEUR ORIGINAL (PAR) (OBJECT) (DATA))

    internal static bool InitModuleTRGUISTR(TRGUIStringSelection gui, PARAMMODULEOBJ POBJ, PictureBox PB, int posX, int posY, bool centerX, bool centerY)
    {

        gui.SetText(POBJ.Name);
        gui.Setlengthmax(180);
        gui.SetX(posX);
        gui.SetY(posY);
        gui.SetcenterscreenX(centerX);
        gui.SetcenterscreenY(centerY);
        gui.SetDesc(POBJ.Desc);
        gui.SetId(POBJ.Id);
        if (!POBJ.NUDXpos) gui.SetForceMaJAff(true);
        gui.TOUCHMODE = false;
        gui.SetAff(PB);
        // The value-changed callback is turned off while the stored value is loaded, so
        // initialisation does not look like a user edit. The factory assigns ACTIONVALCHANGED only
        // after this method returns.
        gui.DoACTIONVALCHANGED = false;
        gui.Init(POBJ.Value);
        gui.DoACTIONVALCHANGED = true;

        return true;

    }

    /// <summary>
    /// The parameter name feeds both SetName and SetStr. The stored value is loaded with the
    /// callback suppressed, in the same way as the string control.
    /// </summary>
    internal static bool InitModuleTRGUIBOOL(TRGUIBool gui, PARAMMODULEOBJ POBJ, PictureBox PB, int posX, int posY, bool centerX, bool centerY)
    {

        gui.SetName(POBJ.Name);
        gui.SetStr(POBJ.Name);
        gui.SetX(posX);
        gui.SetY(posY);
        gui.SetcenterscreenX(centerX);
        gui.SetcenterscreenY(centerY);
        gui.SetDesc(POBJ.Desc);
        gui.SetId(POBJ.Id);
        gui.DoACTIONVALCHANGED = false;
        gui.SetStringValue(POBJ.Value);
        gui.DoACTIONVALCHANGED = true;

        return true;

    }

    /// <summary>
    /// Splits on '|' by scanning from the end, so items come out in reverse order. For example,
    /// "a|b|c" gives ["c","b","a"], and "a||b" gives ["b","","a"]. An empty input gives an empty
    /// list, and the list passed in is always cleared first.
    /// </summary>
    internal static void SeparateStringWithSeparator(string liste, ref List<string> TabListStr)
    {

        TabListStr.Clear();

        int lastPIPE = liste.LastIndexOf('|');
        if (lastPIPE != -1)
            while (lastPIPE != -1)
            {
                // lastPIPE is always an index inside liste, so this check holds and a trailing
                // pipe adds an empty item: "a|" gives ["","a"].
                if (lastPIPE < liste.Length)
                    TabListStr.Add(liste.Substring(lastPIPE + 1));

                liste = liste.Substring(0, lastPIPE);

                lastPIPE = liste.LastIndexOf('|');
            }

        // Only the leftover first segment is dropped when empty. So "|a" gives ["a"], while empty
        // segments elsewhere are kept.
        if (liste.Length > 0)
            TabListStr.Add(liste);

    }

    internal static bool InitModuleTRGUIMSTR(TRGUIMultiStr gui, PARAMMODULEOBJ POBJ, PictureBox PB, int posX, int posY, bool centerX, bool centerY)
    {

        gui.SetName(POBJ.Name);
        gui.SetText(POBJ.Name);
        gui.Setlengthmax(180);
        gui.SetX(posX);
        gui.SetY(posY);
        gui.SetcenterscreenX(centerX);
        gui.SetcenterscreenY(centerY);
        gui.SetDesc(POBJ.Desc);
        gui.SetId(POBJ.Id);
        gui.SetForceNoSortOrder(POBJ.MSTRForceNoSortOrder);

        // The same reverse split as SeparateStringWithSeparator is applied to both the value list
        // and the display list. Items in sl and sl2 correspond by index only when both strings
        // have the same number of segments.
        string str = POBJ.MSTRliste;
        string str3 = POBJ.MSTRlistegui;
        List<string> sl = new List<string>();
        List<string> sl2 = new List<string>();

        int lastPIPE = str.LastIndexOf('|');
        if (lastPIPE != -1)
            while (lastPIPE != -1)
            {
                if (lastPIPE < str.Length)
                    sl.Add(str.Substring(lastPIPE + 1));

                str = str.Substring(0, lastPIPE);

                lastPIPE = str.LastIndexOf('|');
            }

        if (str.Length > 0)
            sl.Add(str);


        lastPIPE = str3.LastIndexOf('|');
        if (lastPIPE != -1)
            while (lastPIPE != -1)
            {
                if (lastPIPE < str3.Length)
                    sl2.Add(str3.Substring(lastPIPE + 1));

                str3 = str3.Substring(0, lastPIPE);

                lastPIPE = str3.LastIndexOf('|');
            }

        if (str3.Length > 0)
            sl2.Add(str3);


        gui.DoACTIONVALCHANGED = false;
        // The item lists are installed before the stored value is set, and both happen with the
        // callback off.
        gui.Init(sl.ToArray(), sl2.ToArray());
        gui.SetStringValueInternal(POBJ.Value);
        gui.DoACTIONVALCHANGED = true;

        return true;

    }

    internal static unsafe bool InitModuleDFSELECT(TRGUIDirFileSelect gui, PARAMMODULEOBJ POBJ, PictureBox PB, int posX, int posY, bool centerX, bool centerY)
    {

        gui.SetName(POBJ.Name);
        gui.SetText(POBJ.Name);     // Display
        gui.Setlengthmax(180);
        gui.SetFileDialogType(POBJ.SELECTdialog);
        gui.Setfilter(POBJ.SELECTfilter);
        gui.SetX(posX);
        gui.SetY(posY);
        gui.SetcenterscreenX(centerX);
        gui.SetcenterscreenY(centerY);
        gui.SetDesc(POBJ.Desc);
        gui.SetId(POBJ.Id);

        // Path.GetDirectoryName returns "" for a bare file name such as "x.dat", so only such
        // values get the header-modules path prepended. The prefix is concatenated directly with
        // no separator added. POBJ.Value itself is rewritten, so the change stays on the
        // parameter.
        if (POBJ.SELECTdialog == "OpenFile" && Path.GetDirectoryName(POBJ.Value) == "")
            POBJ.Value = (new string(MemHeaderModulesPathChar)) + POBJ.Value;

        gui.DoACTIONVALCHANGED = false;
        gui.SetStringValue(POBJ.Value);
        gui.DoACTIONVALCHANGED = true;


        return true;

    }


    /// <summary>
    /// A Hide control carries the value, Id, name and description but gets no position or
    /// PictureBox. GUIType "Hide" makes UpdatePosModuleTRGUI give it no vertical space.
    /// </summary>
    internal static bool InitModuleHide(TRGUI gui, PARAMMODULEOBJ POBJ)
    {

        gui.SetStringValue(POBJ.Value);
        gui.SetDesc(POBJ.Desc);
        gui.SetName(POBJ.Name);
        gui.SetId(POBJ.Id);
        gui.GUIType = "Hide";

        return true;
    }
    
    /// <summary>
    /// Dispatches on the exact, case-sensitive Type string to a control class and its init method.
    /// </summary>
    internal static TRGUI InitModuleTRGUI(PARAMMODULEOBJ POBJ, PictureBox PB, ActionValueChanged Action1, int posX, int posY, bool centerX, bool centerY)
    {

        if (POBJ.Type == "Nud")
        {
            TRGUINumericalSelection gui = new TRGUINumericalSelection();
            // For Nud the callback is assigned before initialisation; for every other type it is
            // assigned afterwards.
            gui.ACTIONVALCHANGED = Action1;
            InitModuleTRGUINUD(gui, POBJ, PB, posX, posY, centerX, centerY);
            return gui;
        }

        if (POBJ.Type == "Str")
        {
            TRGUIStringSelection gui = new TRGUIStringSelection();
            InitModuleTRGUISTR(gui, POBJ, PB, posX, posY, centerX, centerY);
            gui.ACTIONVALCHANGED = Action1;
            return gui;
        }
        if (POBJ.Type == "Bool")
        {
            TRGUIBool gui = new TRGUIBool();
            InitModuleTRGUIBOOL(gui, POBJ, PB, posX, posY, centerX, centerY);
            gui.ACTIONVALCHANGED = Action1;
            return gui;
        }

        if (POBJ.Type == "LStr")
        {
            TRGUIMultiStr gui = new TRGUIMultiStr();
            InitModuleTRGUIMSTR(gui, POBJ, PB, posX, posY, centerX, centerY);
            gui.ACTIONVALCHANGED = Action1;
            return gui;
        }

        if (POBJ.Type == "DFSelect")
        {
            TRGUIDirFileSelect gui = new TRGUIDirFileSelect();
            InitModuleDFSELECT(gui, POBJ, PB, posX, posY, centerX, centerY);
            gui.ACTIONVALCHANGED = Action1;
            return gui;
        }

        if (POBJ.Type == "Hide")
        {
            // Hide controls receive no callback.
            TRGUI gui = new TRGUI();
            InitModuleHide(gui, POBJ);
            return gui;
        }

        // An unrecognised Type yields null.
        return null;
    }

    internal static bool InitModuleTRGUI(ref List<TRGUI> tgui, List<PARAMMODULEOBJ> tPOBJ, PictureBox PB, ActionValueChanged Action1,
        int posX, int posY, bool centerX, bool centerY)
    {

        // Exactly one entry is added per parameter, nulls included, so tgui[q] stays index-aligned
        // with tPOBJ[q]. UpdateVisibleModuleTRGUI depends on this alignment.
        tgui.Clear();
        for (int q = 0; q < tPOBJ.Count; q++)
            tgui.Add(InitModuleTRGUI(tPOBJ[q], PB, Action1, posX, posY, centerX, centerY));

        return true;
    }


    /// <summary>
    /// Stacks the controls from posY down; centerX and centerY are not read. For example, with posY
    /// 100 and three visible non-Hide controls, they land at Y 100, 150 and 200.
    /// </summary>
    internal static bool UpdatePosModuleTRGUI(ref List<TRGUI> tgui, int _posX, int posY, bool centerX, bool centerY)
    {
        for (int h = 0; h < tgui.Count; h++)
        {
            int posX = _posX;
            // Bool controls are drawn 130 pixels further left than the other controls.
            if (tgui[h].GUIType == "Bool") posX = _posX - 130;
            tgui[h].SetX(posX);
            tgui[h].SetY(posY);
            // Invisible and Hide controls still get the current Y, but they do not advance it, so
            // they share Y with the next control.
            if (tgui[h].visible && tgui[h].GUIType != "Hide")
                posY += 50;
        }

        return true;
    }
    /// <summary>
    /// Re-stacks the controls from the module panel's stored origin, GUIModulePosX0 and
    /// GUIModulePosY.
    /// </summary>
    internal static bool UpdatePosModuleTRGUI(ref List<TRGUI> tgui)
    {

        // réactualise le tgui
        return UpdatePosModuleTRGUI(ref tgui, GUIModulePosX0, GUIModulePosY, false, false);

    }


    /// <summary>
    /// Header-panel variant: the Bool offset is 115, the row step is 65, and Hide controls are not
    /// excluded, so only visibility decides spacing.
    /// </summary>
    internal static bool UpdatePosHeaderModulesTRGUI(ref List<TRGUI> tgui, int _posX, int posY, bool centerX, bool centerY)
    {
        for (int h = 0; h < tgui.Count; h++)
        {
            int posX = _posX;
            if (tgui[h].GUIType == "Bool") posX = _posX - 115;
            tgui[h].SetX(posX);
            tgui[h].SetY(posY);
            if (tgui[h].visible)
                posY += 65;
        }


        return true;
    }
    internal static bool UpdatePosHeaderModulesTRGUI(ref List<TRGUI> tgui)
    {

        // réactualise le tgui
        return UpdatePosHeaderModulesTRGUI(ref tgui, GUIHeaderModulesPosX0, GUIHeaderModulesPosY, false, false);

    }


    internal static bool UpdateModuleTRGUI(TRGUI gui, PARAMMODULEOBJ POBJ)
    {
        // Controls are matched to parameters by Id, and the type must also match. Any exception
        // from SetStringValue is swallowed and counts as not updated, with the callback left on.
        if (POBJ.Id != gui.GetId()) return false;

        try
        { 
            if (POBJ.Type == gui.GUIType)
            {
                if (POBJ.Id != gui.GetId()) return false;
                gui.DoACTIONVALCHANGED = false;
                gui.SetStringValue(POBJ.Value);
                gui.DoACTIONVALCHANGED = true;
                return true;
            }
        }

        catch (Exception)
        {
            gui.DoACTIONVALCHANGED = true;
        }

        return false;
    }

    // met à jour une liste de guis à partir d'une liste de xlines POBJ
    internal static bool UpdateModuleTRGUI(TRGUI gui, List<PARAMMODULEOBJ> tabPOBJ)
    {
        // The control is tried against every parameter. If several parameters share its Id and
        // Type, the last one's value wins. An empty list gives false.
        if (tabPOBJ.Count <= 0) return false;
        bool ret = false;

        for (int i = 0; i < tabPOBJ.Count; i++)
            if (UpdateModuleTRGUI(gui, tabPOBJ[i]))
                ret = true;

        return ret;
    }

    // met à jour une liste de guis à partir d'une liste de xlines POBJ
    internal static bool UpdateModuleTRGUI(List<TRGUI> tabgui, List<PARAMMODULEOBJ> tabPOBJ)
    {
        // Every control is refreshed from the whole list, so the cost is controls × parameters.
        // The result is true if any control took a value.
        if (tabPOBJ.Count <= 0) return false;
        bool ret = false;

        for (int i = 0; i < tabgui.Count; i++)
            if (UpdateModuleTRGUI(tabgui[i], tabPOBJ))
                ret = true;

        return ret;
    }

    /// <summary>
    /// The drag permission is carried by the static GUIModuleMove flag; the return value is always
    /// false. The flag is cleared first, then set only when both panels' visibility flags are on
    /// and the mouse is right of GUIModuleLimitX0 + WPB.
    /// </summary>
    internal static bool AllowMoveModuleTRGUI(int WPB, int MouseX)
    {
        GUIModuleMove = false;

        if (!TRGUIisVisible) return false;

        if (!TRGUIMODisVisible) return false;
        // ORing with false leaves the flag false, so a mouse at or left of the limit keeps
        // dragging off.
        if ((MouseX <= GUIModuleLimitX0 + WPB)) GUIModuleMove |= false;
        else GUIModuleMove = true;

        return false;

    }

    internal static bool MaJPosGUIModule(ref List<TRGUI> tgui)
    {

        if (!GUIModuleMove) return false;

        // Only the movement since the previous call is applied, because MouseYold is advanced each
        // time. For example, MouseYold 200 and MouseY 230 give delta 30, and the next call starts
        // from 230. MouseYold must already hold the press position on the first call, or the panel
        // jumps.
        int delta = MouseY - MouseYold;
        MouseYold = MouseY;

        GUIModulePosY += delta;

        UpdatePosModuleTRGUI(ref tgui, GUIModulePosX0, GUIModulePosY, false, false);

        return false;

    }


    /// <summary>
    /// Same rule as AllowMoveModuleTRGUI, using the header panel's visibility flag, limit and move
    /// flag.
    /// </summary>
    internal static bool AllowMoveHeaderModulesTRGUI(int WPB, int MouseX)
    {
        GUIHeaderModulesMove = false;

        if (!TRGUIisVisible) return false;

        if (!TRGUIHEAMODisVisible) return false;

        if ((MouseX <= GUIHeaderModulesLimitX0 + WPB)) GUIHeaderModulesMove |= false;
        else GUIHeaderModulesMove = true;

        return false;

    }

    internal static bool MaJPosGUIHeaderModules(ref List<TRGUI> tgui)
    {

        // MouseYold is shared with MaJPosGUIModule, so each call consumes the delta for whichever
        // panel is moving.
        if (!GUIHeaderModulesMove) return false;

        int delta = MouseY - MouseYold;
        MouseYold = MouseY;

        GUIHeaderModulesPosY += delta;

        UpdatePosHeaderModulesTRGUI(ref tgui, GUIHeaderModulesPosX0, GUIHeaderModulesPosY, false, false);

        return false;

    }




    /// <summary>
    /// Visibility is rebuilt in passes. The first pass shows every control matched to a parameter,
    /// and every later pass can only hide. Parameter order matters because NUD limits are counted
    /// in list positions. The method always returns true.
    /// </summary>
    internal static bool UpdateVisibleModuleTRGUI(List<TRGUI> tabgui, List<PARAMMODULEOBJ> tabPOBJ)
    {

        int i, j;

        // Controls are matched by Id, not by index j. The guard on i skips parameters beyond the
        // control list.
        for (i = 0; i < tabPOBJ.Count; i++)
            for (j = 0; j < tabPOBJ.Count; j++)
            {
                if (i < tabgui.Count && tabgui[i].GetId() == tabPOBJ[j].Id)
                {
                    // met à visible = true au début
                    tabgui[i].SetVisible(true);
                    tabPOBJ[j].enabled = true;
                    tabPOBJ[j].xposenabledexpert = true;
                    // Expert-only parameters are hidden and disabled unless ModeExpert is on, but
                    // they keep xposenabledexpert true.
                    if (tabPOBJ[j].Expert == "true" && !ModeExpert)
                    {
                        tabgui[i].SetVisible(false);
                        tabPOBJ[j].enabled = false;
                    }
                }
            }


        // calul le nombre de paramètres des modules visibles et enable
        LimitNbItem = -1;
        int LimitNbItem2 = -1;
        bool ContLimitNbItem;
        int posNUD = 0;
        int i2 = 0;
        // Each pass of the do-while looks for the next NUD parameter with a positive
        // NUDlimitnextgui and a non-negative NUDdecallimitnextgui, starting after the previous
        // one. The loop ends on the first pass that finds none, which simply repeats the last
        // hiding.
        do
        {
            ContLimitNbItem = true;
            int cont = i2;


            // cherche une visibilité conditionnée par un NUD dans les modules suivant
            if (i2 < tabPOBJ.Count)
                while (ContLimitNbItem)
                {

                    if (tabPOBJ[cont].NUDlimitnextgui > 0 && tabPOBJ[cont].NUDdecallimitnextgui >= 0)
                    {
                        ContLimitNbItem = false;
                        i2 = cont + 1;

                        // The shown count is the NUD value times the step, plus the offset,
                        // counted from the slot after the NUD. For example, a NUD at index 2 with
                        // Value "3", step 2, offset 1 and max 5 gives LimitNbItem 10 and
                        // LimitNbItem2 14, so indices 10–13 are hidden. A non-numeric Value throws
                        // in Convert.ToInt32.
                        int t1 = Convert.ToInt32(tabPOBJ[cont].Value) * tabPOBJ[cont].NUDlimitnextgui;
                        int t2 = tabPOBJ[cont].NUDdecallimitnextgui + t1 + cont + 1;
                        LimitNbItem = t2;
                        posNUD = cont;
                        int m2 = tabPOBJ[cont].NUDlimitnextgui * tabPOBJ[cont].NUDmaxlimitnextgui + tabPOBJ[cont].NUDdecallimitnextgui + cont + 1;
                        LimitNbItem2 = m2;
                    }

                    cont++;
                    if (cont >= tabPOBJ.Count) break;
                }


            cont = posNUD;

            if (cont < tabPOBJ.Count)
            {
                // prise en compte de la visibilite Hide sur les items avant LimitNbItem
                while (cont < LimitNbItem)
                {
                    // A Hide parameter takes no visible slot, so each one at or after the NUD
                    // pushes both limits one further. The growing bound lets Hides in the extended
                    // range count too.
                    if (tabPOBJ[cont].Type == "Hide")
                    {
                        LimitNbItem++;
                        LimitNbItem2++;
                    }
                    cont++;
                    if (cont >= tabPOBJ.Count) break;
                }
            }


            // vérifier si la valeur du numeric n'est pas plus grande que le nb de modules et aussi les valeurs du step and limit utilisés
            int firstHidden = tabPOBJ.Count;
            // Limits outside 1..Count-1 fall back to Count. So with no NUD, LimitNbItem stays -1
            // and nothing is hidden, and a range end past the list is clipped to its end.
            int hiddenEnd = tabPOBJ.Count;
            if (LimitNbItem > 0)
                if (LimitNbItem < tabPOBJ.Count)
                    firstHidden = LimitNbItem;

            if (LimitNbItem2 > 0)
                if (LimitNbItem2 < tabPOBJ.Count)
                    hiddenEnd = LimitNbItem2;

            // Only slots between the shown count and the NUD maximum are hidden; parameters beyond
            // LimitNbItem2 stay as they are.
            cont = firstHidden;
            while (cont < hiddenEnd)
            {

                if (cont >= tabPOBJ.Count)
                    break;

                if (cont < tabgui.Count)
                {
                    tabgui[cont].SetVisible(false);
                    tabPOBJ[cont].enabled = false;
                    tabPOBJ[cont].xposenabledexpert = false;
                }

                cont++;
                if (cont >= hiddenEnd) break;
            }

        } while (!ContLimitNbItem);


        // LISTE "VisibleIfBoolId"

        // source
        for (i = 0; i < tabPOBJ.Count; i++)
        {
            // VisibleIfBoolId lists Ids separated by '|'. The parameter is hidden if any listed
            // parameter's Value is exactly "false".
            if (tabPOBJ[i].VisibleIfBoolId != "")
            {   // chaine de caractère intermédiaire de travail qui sera utilisé pour la comparaison de la destination
                string str = tabPOBJ[i].VisibleIfBoolId;
                List<string> l1 = new List<string>();
                SeparateStringWithSeparator(str, ref l1);

                // destination
                for (int v = 0; v < tabPOBJ.Count; v++)
                    for (int w = 0; w < l1.Count; w++)
                        if (tabPOBJ[v].Id == l1[w] && tabPOBJ[v].Value == "false")
                        {
                            for (j = 0; j < tabgui.Count; j++)
                                if (tabgui[j].GetId() == tabPOBJ[i].Id)
                                    tabgui[j].SetVisible(false);
                            tabPOBJ[i].enabled = false;
                            tabPOBJ[i].xposenabledexpert = false;
                        }
            }
        }


        // LISTE "NoVisibleIfBoolId"

        // source
        for (i = 0; i < tabPOBJ.Count; i++)
        {
            // The reverse rule: the parameter is hidden if any listed Id's Value is exactly
            // "true".
            if (tabPOBJ[i].NoVisibleIfBoolId != "")
            {   // chaine de caractère intermédiaire de travail qui sera utilisé pour la comparaison de la destination
                string str = tabPOBJ[i].NoVisibleIfBoolId;
                List<string> l1 = new List<string>();
                SeparateStringWithSeparator(str, ref l1);

                // destination
                for (int v = 0; v < tabPOBJ.Count; v++)
                    for (int w = 0; w < l1.Count; w++)
                        if (tabPOBJ[v].Id == l1[w] && tabPOBJ[v].Value == "true")
                        {
                            for (j = 0; j < tabgui.Count; j++)
                                if (tabgui[j].GetId() == tabPOBJ[i].Id)
                                    tabgui[j].SetVisible(false);
                            tabPOBJ[i].enabled = false;
                            tabPOBJ[i].xposenabledexpert = false;
                        }
            }
        }





        // LISTE "VisibleIfLStrId"

        // source
        for (i = 0; i < tabPOBJ.Count; i++)
        {
            if (tabPOBJ[i].VisibleIfLStrId != "")
            {   // chaine de caractère intermédiaire de travail qui sera utilisé pour la comparaison de la destination
                string str1 = tabPOBJ[i].VisibleIfLStrId;
                List<string> l1 = new List<string>();
                SeparateStringWithSeparator(str1, ref l1);

                // The Ids and the expected values are paired by index w after both are split in
                // reverse. This needs at least as many values as Ids, or l2[w] throws. The
                // parameter is hidden when any listed parameter's value differs from its paired
                // value.
                string str2 = tabPOBJ[i].VisibleIfLStrValue;
                List<string> l2 = new List<string>();
                SeparateStringWithSeparator(str2, ref l2);

                // destination
                for (int v = 0; v < tabPOBJ.Count; v++)
                    for (int w = 0; w < l1.Count; w++)
                        if (tabPOBJ[v].Id == l1[w] && tabPOBJ[v].Value != l2[w])
                        {
                            for (j = 0; j < tabgui.Count; j++)
                                if (tabgui[j].GetId() == tabPOBJ[i].Id)
                                    tabgui[j].SetVisible(false);
                            tabPOBJ[i].enabled = false;
                            tabPOBJ[i].xposenabledexpert = false;
                        }
            }
        }


        // LISTE "NoVisibleIfLStrId"

        // source
        for (i = 0; i < tabPOBJ.Count; i++)
        {
            if (tabPOBJ[i].NoVisibleIfLStrId != "")
            {   // chaine de caractère intermédiaire de travail qui sera utilisé pour la comparaison de la destination
                string str1 = tabPOBJ[i].NoVisibleIfLStrId;
                List<string> l1 = new List<string>();
                SeparateStringWithSeparator(str1, ref l1);

                // This list also reads its comparison values from VisibleIfLStrValue. Here a match
                // hides the parameter.
                string str2 = tabPOBJ[i].VisibleIfLStrValue;
                List<string> l2 = new List<string>();
                SeparateStringWithSeparator(str2, ref l2);

                // destination
                for (int v = 0; v < tabPOBJ.Count; v++)
                    for (int w = 0; w < l1.Count; w++)
                        if (tabPOBJ[v].Id == l1[w] && tabPOBJ[v].Value == l2[w])
                        {
                            for (j = 0; j < tabgui.Count; j++)
                                if (tabgui[j].GetId() == tabPOBJ[i].Id)
                                    tabgui[j].SetVisible(false);
                            tabPOBJ[i].enabled = false;
                            tabPOBJ[i].xposenabledexpert = false;
                        }
            }
        }

        return true;
    }




    /// <summary>
    /// Clips controls to the window from GUIModuleLimitY0 to HPB - GUIModuleLimitY1, using the Y
    /// values set by the UpdatePos methods. It only hides controls, so showing them again relies on
    /// UpdateVisibleModuleTRGUI.
    /// </summary>
    internal static int UpdateVisiblePosModuleTRGUI(List<TRGUI> tabgui)
    {
        bool isOffSetTop = false;
        bool isOffSetBottom = false;

        for (int i = 0; i < tabgui.Count; i++)
        {
            if ((tabgui[i].Y < GUIModuleLimitY0) || (tabgui[i].Y > HPB - GUIModuleLimitY1))
            {
                tabgui[i].SetVisible(false);
                if (tabgui[i].Y < GUIModuleLimitY0) isOffSetTop = true;
                if (tabgui[i].Y > HPB - GUIModuleLimitY1) isOffSetBottom = true;
            }

            // With the module panel flagged invisible, every control is hidden regardless of its
            // position.
            if (!TRGUIMODisVisible)
                tabgui[i].SetVisible(false);
        }


        // Bit-style code: 1 means something lies above the window, 2 below, 3 both, 0 neither. For
        // example, with a window of 40–540, controls at Y 30 and 560 give 3.
        if (isOffSetTop)
        {
            if (isOffSetBottom) return 3;
            else return 1;
        }

        else if (isOffSetBottom) return 2;

        return 0;
    }

}
