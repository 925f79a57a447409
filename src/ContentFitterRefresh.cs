using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Recalcule la mise en page de l'objet après un changement de contenu
/// </summary>
public class ContentFitterRefresh : MonoBehaviour
{
    public void RefreshContentFitters()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
    }
}
