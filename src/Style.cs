/*
 * Keeps named styles in a static registry that Load replaces and GetStyle reads, giving null for
 * an unknown or null name. An instance reads its values by the Value of an InfosEnum key. A
 * missing value yields a default: "" for strings, 0 for integers, a zero vector, white for colors
 * and null for sprites. Sprite paths go through MediaManager, so the media folder must be set
 * before sprites are read.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Style nommé : valeurs (couleurs, images, textes, marges...) rangées par clé
/// </summary>
public class Style
{
    private static Dictionary<string, Style> mStyles = new Dictionary<string, Style>();

    private JSONNode mValues;

    private Style(JSONNode pValues)
    {
        mValues = pValues;
    }

    /// <summary>
    /// Charge les styles d'un objet { "NomDuStyle": { "clé": valeur } }
    /// </summary>
    public static void Load(JSONNode pStyles)
    {
        // Clearing first drops the styles of an earlier Load, so a name missing from the new
        // object gives null.
        mStyles.Clear();
        foreach (string name in pStyles.Keys)
        {
            mStyles[name] = new Style(pStyles[name]);
        }
    }

    public static Style GetStyle(string pName)
    {
        Style style;
        return pName != null && mStyles.TryGetValue(pName, out style) ? style : null;
    }

    public static void ApplyOnText(string pName, Text pText)
    {
        Style style = GetStyle(pName);
        if (style != null)
        {
            style.ApplyOnText(pText);
        }
    }

    //Seules les valeurs présentes dans le style sont appliquées
    public void ApplyOnText(Text pText)
    {
        // A key the style lacks leaves the text as it was, so applying style A then style B keeps
        // A's size when B sets only a color.
        if (mValues["color"] != null)
        {
            pText.color = ToColor(mValues["color"].Value);
        }
        if (mValues["size"] != null)
        {
            // The size is truncated, so 20.7 gives 20.
            pText.fontSize = (int)mValues["size"].AsFloat;
        }
    }

    public string GetString(InfosEnum pKey)
    {
        return mValues[pKey.Value].Value;
    }

    public bool InfoExistAndNotNullOrEmpty(InfosEnum pKey)
    {
        return !string.IsNullOrEmpty(GetString(pKey));
    }

    public Color GetColor(InfosEnum pKey)
    {
        return ToColor(GetString(pKey));
    }

    public int GetInteger(InfosEnum pKey)
    {
        return (int)mValues[pKey.Value].AsFloat;
    }

    //Tableau [gauche, haut, droite, bas]
    public Vector4 GetVec4(InfosEnum pKey)
    {
        JSONNode values = mValues[pKey.Value];
        return new Vector4(values[0].AsFloat, values[1].AsFloat, values[2].AsFloat, values[3].AsFloat);
    }

    public Sprite GetSprite(InfosEnum pKey)
    {
        return InfoExistAndNotNullOrEmpty(pKey) ? TexturesUtils.SpriteFromFile(MediaManager.GetInstance().GetFile(GetString(pKey))) : null;
    }

    //Blanc si la couleur est absente ou illisible
    private static Color ToColor(string pHtml)
    {
        Color color;
        return ColorUtility.TryParseHtmlString(pHtml, out color) ? color : Color.white;
    }
}
