using SimpleJSON;

/// <summary>
/// Textes de l'application dans la langue chargée
/// </summary>
public static class LanguageManager
{
    private static JSONNode mTexts = JSONNode.Parse("{}");

    public static void Load(JSONNode pTexts)
    {
        mTexts = pTexts;
    }

    //La clé elle-même si le texte manque
    public static string GetValue(string pKey)
    {
        return mTexts[pKey] != null ? mTexts[pKey].Value : pKey;
    }
}
