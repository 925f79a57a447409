using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class TexturesUtils
{
    /// <summary>
    /// Sprite d'un fichier image, nommé comme le fichier ; null si le fichier manque ou n'est pas une image
    /// </summary>
    public static Sprite SpriteFromFile(string pPath)
    {
        Texture2D texture = new Texture2D(2, 2);
        if (!File.Exists(pPath) || !texture.LoadImage(File.ReadAllBytes(pPath)))
        {
            return null;
        }
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprite.name = Path.GetFileNameWithoutExtension(pPath);
        return sprite;
    }

    public static IEnumerator SpriteFromFile_Coroutine(string pPath, Image pImage)
    {
        yield return null;

        Sprite sprite = SpriteFromFile(pPath);
        if (sprite != null)
        {
            pImage.sprite = sprite;
        }
    }
}
