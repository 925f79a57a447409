/*
 * Defines the base menu entry: a name text on a colored background, an optional arrow, a separator
 * line and an optional availability badge, all driven by named style entries. Init must run first.
 * It stores the data and style that Select, Deselect and the private helpers read, and subclasses
 * call it before their own setup. When a "Dispo" child exists, SetAvailability shows today's open
 * or closed status from the availability module. Select and Deselect toggle a highlight tint and
 * the linked map object's mode.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class SimpleMenuItemStyle : InfosEnum
{
    public override EnumerationType GetEnumType() { return EnumerationType.Style; }
    public override string GetRefClassName() { return "SimpleMenuItem"; }
    public override MenuType GetMenuType() { return MenuType.MenuItem; }

    /// <summary>
    /// Every style entry built here is tied to Template.Jalrobex. The shown subclasses override
    /// only GetRefClassName, so they keep the Style enumeration type and the MenuItem menu type.
    /// </summary>
    public SimpleMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Jalrobex) { }

    public static SimpleMenuItemStyle BackgroundColor = new SimpleMenuItemStyle("SimpleMenuItem_background_color", InfosType.Color, "Couleur de fond");
    public static SimpleMenuItemStyle HighlightColor = new SimpleMenuItemStyle("SimpleMenuItem_highlight_color", InfosType.Color, "Couleur de sélection");
    public static SimpleMenuItemStyle Arrow = new SimpleMenuItemStyle("SimpleMenuItem_menuItemArrow", InfosType.Image, "(11x20) Flèche à droite du menu");
    public static SimpleMenuItemStyle ArrowColor = new SimpleMenuItemStyle("SimpleMenuItem_menuItemArrow_color", InfosType.Color, "Couleur de la flèche du menu");
    public static SimpleMenuItemStyle SeparatorColor = new SimpleMenuItemStyle("SimpleMenuItem_separator_color", InfosType.Color, "Couleur de séparation");

    /// <summary>
    /// SetAvailability uses these three colors to tint the heart image, for an open status, a
    /// closed status and missing availability info.
    /// </summary>
    public static SimpleMenuItemStyle ColorOpen = new SimpleMenuItemStyle("SimpleMenuItem_openAvailablity", InfosType.Color, "Couleur de séparation");
    public static SimpleMenuItemStyle ColorClose = new SimpleMenuItemStyle("SimpleMenuItem_closeAvailablity", InfosType.Color, "Couleur de séparation");
    public static SimpleMenuItemStyle ColorUnknown = new SimpleMenuItemStyle("SimpleMenuItem_unknownAvailablity", InfosType.Color, "Couleur de séparation");
}


public class SimpleMenuItemData : InfosEnum
{
    public override EnumerationType GetEnumType() { return EnumerationType.Data; }
    public override string GetRefClassName() { return "SimpleMenuItem"; }
    public override MenuType GetMenuType() { return MenuType.MenuItem; }
    public SimpleMenuItemData(string name, InfosType type, string desc) : base(name, type, desc, Template.Jalrobex) { }
}
/// <summary>
/// Classe représentant un menu à afficher, de type simple (juste du texte)
/// </summary>

public class SimpleMenuItem : MonoBehaviour, IMenu<SimpleMenuItemStyle, SimpleMenuItemData>
{
    protected Image mBackground;
    protected Text mNameTxt;
    protected Image mArrow;
    protected GameObject separator; //Objet séparant le menu des autres

    protected Style currentStyle; //Style associé au menu item

    public DataNode CurrentData { get; set; }
    public string Url { get; set; }
    public RectTransform RectTr { get; set; }
    public bool IsPopup { get { return false; } }
    public bool IsSelected { get; set; }

    /// <summary>
    /// Méthode appelée à la création du menu item, pour l'initialiser
    /// </summary>
    /// <param name="pData">Les données liées au menu item</param>
    /// <param name="pParent">Le menu parent contenant le menu item</param>
    /// <param name="pStyle">Le style associé au menu pour le définir</param>
    public virtual void Init(DataNode pData, Transform pParent, Style pStyle)
    {
        CurrentData = pData;
        currentStyle = pStyle;

        RectTr = GetComponent<RectTransform>();
        RectTr.SetParent(pParent);

        mNameTxt = transform.Find("ItemName").GetComponent<Text>();

        // The arrow is optional: mArrow stays null when the prefab has no child named "Image", and
        // the arrow styling below is then skipped.
        if (transform.Find("Image"))
        {
            mArrow = transform.Find("Image").GetComponent<Image>();
        }
        mBackground = transform.GetComponent<Image>();

        Url = pData.Url;

        mNameTxt.text = pData.Name;


        mBackground.color = pStyle.GetColor(SimpleMenuItemStyle.BackgroundColor);

        // All four states are white so the button tint leaves the background color unchanged.
        // Deselect restores this same block.
        ColorBlock cb = GetComponent<Button>().colors;
        cb.normalColor = Color.white;
        cb.highlightedColor = Color.white;
        cb.pressedColor = Color.white;
        cb.selectedColor = Color.white;
        GetComponent<Button>().colors = cb;

        Style.ApplyOnText("ItemTxt", mNameTxt);

        if (mArrow != null)
        {
            mArrow.sprite = pStyle.GetSprite(SimpleMenuItemStyle.Arrow);
            mArrow.color = pStyle.GetColor(SimpleMenuItemStyle.ArrowColor);
        }

        // Runs after currentStyle and CurrentData are set, because the separator color and the
        // availability lookup read them.
        CreateSeparator();

        //Modification de l'aspect si pas d'availability.
        SetAvailability();
    }

    /// <summary>
    /// Instantiates the "Separator" prefab once and parents it to the item. Later calls only
    /// reapply the style color, and the position is zeroed only on creation.
    /// </summary>
    protected void CreateSeparator()
    {
        if (separator == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Separator"));
            go.transform.SetParent(this.transform);


            separator = go;
            separator.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }

        separator.GetComponent<Image>().color = currentStyle.GetColor(SimpleMenuItemStyle.SeparatorColor);

    }

    //Affiche ou masque la disponibilité du jour + la couleur du coeur de disponibilité
    private void SetAvailability()
    {
        // Without a "Dispo" child nothing is changed. With one but no registered
        // AvailabilityModule, the badge is hidden.
        Transform goTr = RectTr.Find("Dispo");
        if(goTr != null) { 
            AvailabilityModule mod;

            if(BaseApplication.GetModule(out mod))
            {



                AvailabilityModule.AvailableInfos info = mod.GetAvailablity(CurrentData);


                Image coeur = goTr.Find("Image").GetComponent<Image>();
                Text texte = goTr.Find("Image/Text").GetComponent<Text>();
                Style.ApplyOnText("FicheItem_dispo", texte);

                bool nonDefini = false;
                if (info != null)
                {
                    // Statuses are keyed by the local date as "yyyy-MM-dd", so only today's entry
                    // is looked at. With no entry for today, the heart and the text keep their
                    // previous look and the badge is not marked undefined.
                    string dateOuv = System.DateTime.Now.ToString("yyyy-MM-dd");

                    if (info.statusByDate.ContainsKey(dateOuv))
                    {
                        print(info.statusByDate[dateOuv]);
                        switch (info.statusByDate[dateOuv])
                        {
                            case AvailabilityModule.Status.Open:
                                coeur.color = currentStyle.GetColor(SimpleMenuItemStyle.ColorOpen);
                                texte.text = LanguageManager.GetValue("Availability_Open");
                                break;
                            case AvailabilityModule.Status.Close:
                                coeur.color = currentStyle.GetColor(SimpleMenuItemStyle.ColorClose);
                                texte.text = LanguageManager.GetValue("Availability_Close");
                                break;
                            case AvailabilityModule.Status.Unknown:
                                // Unknown leaves the colors and text untouched and hides the badge
                                // through nonDefini.
                                nonDefini = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Null info sets the unavailable look, but nonDefini still hides the badge
                    // below.
                    coeur.color = currentStyle.GetColor(SimpleMenuItemStyle.ColorUnknown);
                    texte.text = LanguageManager.GetValue("Availability_Unavailable");
                    nonDefini = true;
                }



                bool fatherHasAvailability = mod.FatherHaveAvailbity(CurrentData);
                // The badge shows only when the module reports availability for the parent data
                // and today's status is not undefined, for example Open with a parent that has
                // availability.
                goTr.gameObject.SetActive(fatherHasAvailability && !nonDefini);
                // The content fitters are refreshed because the text and visibility may just have
                // changed.
                goTr.GetComponent<ContentFitterRefresh>().RefreshContentFitters();

            }
            else
            {
                goTr.gameObject.SetActive(false);
            }
        
        
        }
    }





    /// <summary>
    /// Returns early if already selected, so repeated calls do not repeat the map mode change. All
    /// four button states get HighlightColor.
    /// </summary>
    public virtual void Select(DataNode pNode)
    {
        if (IsSelected)
        {
            return;
        }
        IsSelected = true;


        Color highlit = currentStyle.GetColor(SimpleMenuItemStyle.HighlightColor);

        ColorBlock cb = GetComponent<Button>().colors;
        cb.normalColor = highlit;
        cb.highlightedColor = highlit;
        cb.pressedColor = highlit;
        cb.selectedColor = highlit;
        GetComponent<Button>().colors = cb;

        if (CurrentData.MapObject != null)
        {
            CurrentData.MapObject.SetMode(Mode.Hight);
        }
    }
    /// <summary>
    /// Mirror of Select: does nothing when not selected, restores the white tints and returns a
    /// linked map object to Mode.Normal.
    /// </summary>
    public virtual void Deselect(DataNode pNode)
    {
        if (!IsSelected)
        {
            return;
        }

        IsSelected = false;

        ColorBlock cb = GetComponent<Button>().colors;
        cb.normalColor = Color.white;
        cb.highlightedColor = Color.white;
        cb.pressedColor = Color.white;
        cb.selectedColor = Color.white;
        GetComponent<Button>().colors = cb;

        if (CurrentData.MapObject != null)
        {
            CurrentData.MapObject.SetMode(Mode.Normal);
        }
    }


    /// <summary>
    /// OnOpen and OnClose only wait one frame here; subclasses may override them.
    /// </summary>
    public virtual IEnumerator OnOpen()
    {
        yield return null;
    }

    public virtual IEnumerator OnClose()
    {
        yield return null;
    }
}
