using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    /// <summary>
    /// Étire l'image sur tout son masque en gardant les proportions du sprite
    /// </summary>
    public static void FitRectTr(Image pImage, RectTransform pMask)
    {
        RectTransform rect = pImage.rectTransform;
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
        pImage.preserveAspect = true;
    }
}
