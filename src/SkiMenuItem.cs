/*
 * Menu entry that extends SimpleMenuItem with an icon, a second background image and an
 * open/closed indicator. The icon and background are styled from fixed style entries. After the
 * base Init, the indicator is filled only if an OpenCloseModule is registered, which looks up the
 * item's state by the content's "id" value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkiMenuItemStyle : SimpleMenuItemStyle
{
    public override string GetRefClassName() { return "SkiMenuItem"; }

    public SkiMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc) { }

    public static SkiMenuItemStyle altBackground = new SkiMenuItemStyle("SkiMenuItem_altBackground", InfosType.Image, "(70x59) Image de fond de l'icone");
    public static SkiMenuItemStyle altColor = new SkiMenuItemStyle("SkiMenuItem_altColor", InfosType.Color, "Couleur de l'image de fond de l'icone");
    public static SkiMenuItemStyle Icon = new SkiMenuItemStyle("SkiMenuItem_icon", InfosType.Image, "(50x50) Icone à afficher");
    public static SkiMenuItemStyle Icon_Color = new SkiMenuItemStyle("SkiMenuItem_iconColor", InfosType.Color, "Couleur appliquée à l'icone, pour conserver les couleurs, mettre du blanc");
    public static SkiMenuItemStyle OpenCloseImage = new SkiMenuItemStyle("SkiMenuItem_openCloseImage", InfosType.Image, "(30x30) Image utilisée pour afficher l'ouverture/fermeture de piste");
}
public class SkiMenuItemData : SimpleMenuItemData
{
    public override string GetRefClassName() { return "SkiMenuItem"; }
    public SkiMenuItemData(string name, InfosType type, string desc) : base(name, type, desc) { }
    /// <summary>
    /// Content key whose value is passed to the OpenCloseModule lookup in Init.
    /// </summary>
    public static SkiMenuItemData OpenCloseId = new SkiMenuItemData("id", InfosType.String, "Identifiant de l'objet dans le flux de disponiblité");
}
public class SkiMenuItem : SimpleMenuItem, IMenu<SkiMenuItemStyle, SkiMenuItemData>
{
    private Image mIcon;
    private Image mAltBackground;



    public override void Init(DataNode pData, Transform pParent, Style pStyle)
    {
        base.Init(pData, pParent, pStyle);


        mIcon = transform.Find("Icon").GetComponent<Image>();
        mAltBackground = transform.Find("Background").GetComponent<Image>();

        mAltBackground.sprite = currentStyle.GetSprite(SkiMenuItemStyle.altBackground);
        mAltBackground.color = currentStyle.GetColor(SkiMenuItemStyle.altColor);

        mIcon.sprite = currentStyle.GetSprite(SkiMenuItemStyle.Icon);
        mIcon.color = currentStyle.GetColor(SkiMenuItemStyle.Icon_Color);


        //Ajout de l'ouverture fermeture de la piste
        OpenCloseModule mod;
        // Without the module, the OpenClose image is left as the prefab has it.
        if (BaseApplication.GetModule(out mod))
        {
            //Liaison de l'image
            Image img = transform.Find("OpenClose").GetComponent<Image>();
            img.sprite = pStyle.GetSprite(SkiMenuItemStyle.OpenCloseImage);

            OpenCloseModule.OpenState etat;
            // The indicator is shown only when the module has an entry for this id. The call
            // always assigns the out state, so the switch below runs in both cases, and a hidden
            // image may still be recolored.
            img.gameObject.SetActive(mod.GetInfoIfExists(pData.ContentNode[SkiMenuItemData.OpenCloseId.Value].Value, out etat));

            // OPEN is green, CLOSE red and SOON orange (red 1, green 150/255, blue 0); any other
            // state keeps the current color.
            switch (etat)
            {
                case OpenCloseModule.OpenState.OPEN:
                    img.color = Color.green;
                    break;
                case OpenCloseModule.OpenState.CLOSE:
                    img.color = Color.red;
                    break;
                case OpenCloseModule.OpenState.SOON:
                    img.color = new Color(1.0f, 150.0f / 255.0f, 0.0f, 1.0f); //Orange
                    break;
                default:
                    break;
            }
        }

    }
}
