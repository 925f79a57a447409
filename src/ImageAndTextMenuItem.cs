/*
 * Displays one menu entry made of a name, an optional info line and an image, configured through
 * named style entries and the item's content node. Init binds the child objects, fills the texts
 * and colors, and must run before OnOpen, Select, Deselect or CreateSeparator, because they read
 * the style or data it stores. OnOpen is a coroutine that waits a frame and lays out the height
 * and the insets of the image mask and both texts. It then sets the default sprite, optionally
 * loads the first content image and finally adds the separator. Select and Deselect toggle a
 * highlight tint on the button and the linked map object's mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageAndTextMenuItemStyle : SimpleMenuItemStyle
{
    public override string GetRefClassName() { return "ImageAndTextMenuItem"; }

    public ImageAndTextMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc) { }

    /// <summary>
    /// OnOpen reads the Vector4 entries below as left, top, right and bottom, in x, y, z, w order.
    /// Height excludes the top and bottom margins, which OnOpen adds on.
    /// </summary>
    public static ImageAndTextMenuItemStyle Height = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_height", InfosType.Integer, "Hauteur du menu, hors marges");
    public static ImageAndTextMenuItemStyle Item_Margin = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_itemMargin", InfosType.Vector4, "Marges du menu (gauche, haut, droite, bas)");
    public static ImageAndTextMenuItemStyle Image_Padding = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_imagePadding", InfosType.Vector4, "Marges intérieures de l'image (gauche, haut, droite, bas)");
    public static ImageAndTextMenuItemStyle Text_Padding = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_textPadding", InfosType.Vector4, "Marges intérieures du nom (gauche, haut, droite, bas)");
    public static ImageAndTextMenuItemStyle TextInfo_Padding = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_textInfoPadding", InfosType.Vector4, "Marges intérieures de l'information (gauche, haut, droite, bas)");
    public static ImageAndTextMenuItemStyle Image = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_image", InfosType.Image, "Image affichée si le contenu n'en fournit pas");
    public static ImageAndTextMenuItemStyle Image_Color = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_imageColor", InfosType.Color, "Couleur appliquée à l'image");
    /// <summary>
    /// ImageFit and ImageInContent are read back as strings and count as set only when they equal
    /// "true", ignoring case.
    /// </summary>
    public static ImageAndTextMenuItemStyle ImageFit = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_imageFit", InfosType.Boolean, "Si vrai l'image remplit son masque en gardant ses proportions");
    public static ImageAndTextMenuItemStyle ImageInContent = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_imageInContent", InfosType.Boolean, "Si vrai on affiche la première image du contenu");
    public static ImageAndTextMenuItemStyle TextStyle = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_textStyle", InfosType.String, "Nom du style appliqué au nom");
    public static ImageAndTextMenuItemStyle TextInfoStyle = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_textInfoStyle", InfosType.String, "Nom du style appliqué à l'information");
    public static ImageAndTextMenuItemStyle TextInfo_Key = new ImageAndTextMenuItemStyle("ImageAndTextMenuItem_textInfoKey", InfosType.String, "Clé de content dont la valeur est affichée sous le nom");
}

public class ImageAndTextMenuItemData : SimpleMenuItemData
{
    public override string GetRefClassName() { return "ImageAndTextMenuItem"; }
    public ImageAndTextMenuItemData(string name, InfosType type, string desc) : base(name, type, desc) { }
    /// <summary>
    /// Content key holding a list of image names. OnOpen loads only element 0, and only when
    /// ImageInContent is set and the list is not empty.
    /// </summary>
    public static ImageAndTextMenuItemData Image = new ImageAndTextMenuItemData("images", InfosType.Image, "Liste des images du contenu, la première est affichée");
}


/// <summary>
/// Menu Item a le même comportement qu'un Simple Menu Item, avec juste l'ajout d'une image redimensioné
/// </summary>
public class ImageAndTextMenuItem : MonoBehaviour, IMenu<ImageAndTextMenuItemStyle, ImageAndTextMenuItemData>
{
    /// <summary>
    /// These child components are bound by path in Init, which expects the prefab to contain
    /// ItemName, ItemInfo, ImageMask and ImageMask/Image.
    /// </summary>
    private Image mImg;
    private RectTransform mImgMask;
    private Image mBackground;
    private Text mNameTxt;
    private Text mInfoTxt;


    /// <summary>
    /// The style given to Init is read again later by OnOpen, Select and CreateSeparator.
    /// </summary>
    private Style currentStyle;
    protected GameObject separator; //Objet séparant le menu des autres

    public DataNode CurrentData { get; set; }
    public string Url { get; set; }
    public RectTransform RectTr { get; set; }
    public bool IsPopup { get { return false; } }
    public bool IsSelected { get; set; }


    public void Init(DataNode pData, Transform pParent, Style pStyle)
    {
        CurrentData = pData;
        currentStyle = pStyle;
        RectTr = GetComponent<RectTransform>();
        RectTr.SetParent(pParent);

        mNameTxt = transform.Find("ItemName").GetComponent<Text>();
        mInfoTxt = transform.Find("ItemInfo").GetComponent<Text>();
        mBackground = transform.GetComponent<Image>();
        mImgMask = transform.Find("ImageMask").GetComponent<RectTransform>();
        mImg = transform.Find("ImageMask/Image").GetComponent<Image>();



        Url = pData.Url;

        mNameTxt.text = pData.Name;
        // The info line stays visible only when the style names a content key and that key's value
        // is non-empty. In every other case its GameObject is deactivated and its text is left
        // unchanged.
        if (currentStyle.InfoExistAndNotNullOrEmpty(ImageAndTextMenuItemStyle.TextInfo_Key))
        {
            string key = currentStyle.GetString(ImageAndTextMenuItemStyle.TextInfo_Key);
            if ((!string.IsNullOrEmpty((string)CurrentData.ContentNode[key])))
            {
                mInfoTxt.text = (string)CurrentData.ContentNode[key];
            }
            else
            {
                mInfoTxt.gameObject.SetActive(false);
            }
        }
        else
        {
            mInfoTxt.gameObject.SetActive(false);
        }

        mBackground.color = pStyle.GetColor(SimpleMenuItemStyle.BackgroundColor);

        // All four button states are set to white so the button tint multiplies its target graphic
        // by white and leaves the colors set here visible. Deselect restores the same block.
        ColorBlock cb = GetComponent<Button>().colors;
        cb.normalColor = Color.white;
        cb.highlightedColor = Color.white;
        cb.pressedColor = Color.white;
        cb.selectedColor = Color.white;
        GetComponent<Button>().colors = cb;

        mImg.color = currentStyle.GetColor(ImageAndTextMenuItemStyle.Image_Color);



        // The fixed text style is applied first so that the optional TextStyle, applied after it,
        // takes precedence for whatever it sets.
        Style.GetStyle("ImageAndTextMenuItemText").ApplyOnText(mNameTxt);


        //On applique le style après l'avoir chargé s'il existe
        try
        {
            // Any exception raised while looking up or applying the optional name style is
            // swallowed, so the name keeps the fixed style.
            Style textStyle = Style.GetStyle(currentStyle.GetString(ImageAndTextMenuItemStyle.TextStyle));
            if (textStyle != null)
            {
                textStyle.ApplyOnText(mNameTxt);
            }
        }
        catch { }

        Style infoStyle = Style.GetStyle(currentStyle.GetString(ImageAndTextMenuItemStyle.TextInfoStyle));
        if (infoStyle != null)
        {
            infoStyle.ApplyOnText(mInfoTxt);
        }
    }

    /// <summary>
    /// Runs after Init. Each yield lets a frame pass, between the start, the sizing and the sprite
    /// assignment.
    /// </summary>
    public IEnumerator OnOpen()
    {
        //La taille est chargée plus tard

        yield return null;


        Vector4 margin = currentStyle.GetVec4(ImageAndTextMenuItemStyle.Item_Margin);
        // The item height is the style height plus the top and bottom margins: Height 80 with
        // Item_Margin (10, 5, 10, 5) gives 90.
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, currentStyle.GetInteger(ImageAndTextMenuItemStyle.Height) + margin.y + margin.w);

        Vector4 imgPadd = currentStyle.GetVec4(ImageAndTextMenuItemStyle.Image_Padding);
        // Each side's inset adds its padding to the item margin. offsetMin carries left and
        // bottom, offsetMax the negated right and top. With that margin and Image_Padding (2, 2,
        // 2, 2), offsetMin is (12, 7) and offsetMax is (-12, -7).
        mImgMask.offsetMin = new Vector2(imgPadd.x + margin.x, imgPadd.w + margin.w);
        mImgMask.offsetMax = new Vector2(-imgPadd.z - margin.z, -imgPadd.y - margin.y);

        Vector4 textPadd = currentStyle.GetVec4(ImageAndTextMenuItemStyle.Text_Padding);
        mNameTxt.rectTransform.offsetMin = new Vector2(textPadd.x + margin.x, textPadd.w + margin.w);
        mNameTxt.rectTransform.offsetMax = new Vector2(-textPadd.z - margin.z, -textPadd.y - margin.y);

        Vector4 infoPadd = currentStyle.GetVec4(ImageAndTextMenuItemStyle.TextInfo_Padding);
        mInfoTxt.rectTransform.offsetMin = new Vector2(infoPadd.x + margin.x, infoPadd.w + margin.w);
        mInfoTxt.rectTransform.offsetMax = new Vector2(-infoPadd.z - margin.z, -infoPadd.y - margin.y);


        if (currentStyle.GetString(ImageAndTextMenuItemStyle.ImageFit).ToLower() == "true")
        {
            Utils.FitRectTr(mImg, mImgMask);
        }



        yield return null;

        // The style image is the default; it is replaced only if a content image is loaded next.
        mImg.sprite = currentStyle.GetSprite(ImageAndTextMenuItemStyle.Image);

        // The && stops before the content list is indexed when ImageInContent is not "true".
        if (currentStyle.GetString(ImageAndTextMenuItemStyle.ImageInContent).ToLower() == "true" && CurrentData.ContentNode[ImageAndTextMenuItemData.Image.Value].Count > 0)
        {
            string img = CurrentData.ContentNode[ImageAndTextMenuItemData.Image.Value][0];

            // Yielding on the started coroutine waits for the file to load into mImg before the
            // separator is created.
            yield return StartCoroutine(TexturesUtils.SpriteFromFile_Coroutine(MediaManager.GetInstance().GetFile(img), mImg));
        }

        // The separator is added only when OnOpen reaches its end, so an item that is never opened
        // has none.
        CreateSeparator();
    }



    /// <summary>
    /// Returns at once if already selected, and Deselect likewise when not selected. All four
    /// button states get HighlightColor, and a linked map object is switched to Mode.Hight.
    /// </summary>
    public void Select(DataNode pNode)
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
    public void Deselect(DataNode pNode)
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
    /// Only waits one frame; it is virtual so a subclass can add closing work.
    /// </summary>
    public virtual IEnumerator OnClose()
    {
        yield return null;
    }







    /// <summary>
    /// Creates the separator from the Resources prefab "Separator" on the first call and reuses it
    /// afterwards. Zeroing anchoredPosition3D and both offsets makes its rectangle match its
    /// anchors before the height is forced. Its color is read again from the style on every call.
    /// </summary>
    protected void CreateSeparator()
    {
        if (separator == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Separator"));
            go.transform.SetParent(this.transform);


            separator = go;
        }

        RectTransform rectTransform = separator.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        // Height is forced to 1 after the offsets are zeroed, giving a one-unit tall line.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1);

        separator.GetComponent<Image>().color = currentStyle.GetColor(SimpleMenuItemStyle.SeparatorColor);
    }

}
