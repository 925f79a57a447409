// Stand-in for the Unity engine's scripting API (UnityEngine, UnityEngine.UI, UnityEngine.Video):
// only the members that the project calls, with no renderer and no layout engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool mDestroyed;

        // Copie profonde d'un GameObject : nom, état, valeurs des composants et enfants
        public static T Instantiate<T>(T pOriginal) where T : Object
        {
            // This copy works only on a GameObject and keeps the original name, unlike Unity,
            // which clones any Object and appends "(Clone)" to the name.
            return (T)(Object)(pOriginal as GameObject).Copy();
        }

        // Sans boucle de jeu : l'objet est détruit tout de suite et vaut faux ensuite
        public static void Destroy(Object pObject)
        {
            if (!ReferenceEquals(pObject, null))
            {
                pObject.mDestroyed = true;
            }
        }

        public static implicit operator bool(Object pObject)
        {
            return !ReferenceEquals(pObject, null) && !pObject.mDestroyed;
        }
    }

    public class GameObject : Object
    {
        private List<Component> mComponents = new List<Component>();
        private bool mActive = true;

        public Transform transform { get; private set; }
        public bool activeSelf { get { return mActive; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object here gets a RectTransform, even with no UI component; Unity gives a
            // plain Transform unless a component needs a RectTransform.
            transform = (Transform)AddComponent(typeof(RectTransform));
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        private Component AddComponent(Type pType)
        {
            Component component = (Component)Activator.CreateInstance(pType);
            component.gameObject = this;
            mComponents.Add(component);
            return component;
        }

        public void SetActive(bool pValue) { mActive = pValue; }
        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

        internal GameObject Copy()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.mComponents = mComponents.Select(c => c.CopyFor(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            foreach (Transform child in transform)
            {
                child.gameObject.Copy().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        // Cherche sur l'objet lui-même, puis dans ses enfants en profondeur
        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched here too, whereas Unity's GetComponentInChildren
            // without arguments skips inactive objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        internal virtual Component CopyFor(GameObject pOwner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = pOwner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> mChildren = new List<Transform>();
        private Transform mParent;

        public void SetParent(Transform pParent)
        {
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = pParent;
            if (pParent != null)
            {
                pParent.mChildren.Add(this);
            }
        }

        // Chemin de noms d'enfants séparés par '/', null si l'un manque
        public Transform Find(string pPath)
        {
            Transform current = this;
            foreach (string name in pPath.Split('/'))
            {
                current = current?.mChildren.FirstOrDefault(c => c.gameObject.name == name);
            }
            return current;
        }

        public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

        internal override Component CopyFor(GameObject pOwner)
        {
            Transform copy = (Transform)base.CopyFor(pOwner);
            copy.mChildren = new List<Transform>();
            copy.mParent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        /// <summary>
        /// These are independent fields here; in Unity, setting offsetMin or offsetMax also changes
        /// sizeDelta and the anchored position, and the reverse.
        /// </summary>
        public Vector2 offsetMin, offsetMax, anchorMin, anchorMax, sizeDelta;
        public Vector3 anchoredPosition3D;

        public void SetSizeWithCurrentAnchors(Axis pAxis, float pSize)
        {
            if (pAxis == Axis.Horizontal)
            {
                sizeDelta.x = pSize;
            }
            else
            {
                sizeDelta.y = pSize;
            }
        }
    }

    public class Coroutine { }

    public class MonoBehaviour : Component
    {
        // Sans boucle de jeu : la routine s'exécute jusqu'au bout, routines imbriquées comprises
        public Coroutine StartCoroutine(IEnumerator pRoutine)
        {
            while (pRoutine.MoveNext())
            {
                if (pRoutine.Current is IEnumerator inner)
                {
                    StartCoroutine(inner);
                }
            }
            return new Coroutine();
        }

        public static void print(object pMessage) { Console.WriteLine(pMessage); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class ColorUtility
    {
        // "#RRGGBB" ou "#RRGGBBAA"
        public static bool TryParseHtmlString(string pHtml, out Color pColor)
        {
            pColor = new Color();
            uint value;
            // Only "#RRGGBB" and "#RRGGBBAA" are accepted here; Unity also accepts "#RGB", "#RGBA"
            // and color names such as "red".
            if (pHtml == null || !pHtml.StartsWith("#") || (pHtml.Length != 7 && pHtml.Length != 9)
                || !uint.TryParse(pHtml.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out value))
            {
                return false;
            }
            if (pHtml.Length == 7)
            {
                value = (value << 8) | 0xFF;
            }
            pColor = new Color((value >> 24) / 255f, (value >> 16 & 0xFF) / 255f, (value >> 8 & 0xFF) / 255f, (value & 0xFF) / 255f);
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public static Vector3 zero { get { return new Vector3(); } }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Lit la taille dans l'en-tête IHDR d'un PNG ; faux pour tout autre contenu
        public bool LoadImage(byte[] pData)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (pData.Length < 24 || !pData.Take(8).SequenceEqual(signature))
            {
                return false;
            }
            width = pData[16] << 24 | pData[17] << 16 | pData[18] << 8 | pData[19];
            height = pData[20] << 24 | pData[21] << 16 | pData[22] << 8 | pData[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rectangle and pivot are discarded here, and Rect keeps no values, whereas a Unity
        /// sprite uses both.
        /// </summary>
        public static Sprite Create(Texture2D pTexture, Rect pRect, Vector2 pPivot)
        {
            return new Sprite { texture = pTexture };
        }
    }

    // Le dossier Resources du projet : l'hôte y range les assets par chemin
    public static class Resources
    {
        public static Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static T Load<T>(string pPath) where T : Object
        {
            Object asset;
            return Assets.TryGetValue(pPath, out asset) ? asset as T : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor;
    }

    public class Button : MonoBehaviour
    {
        /// <summary>
        /// The colors start all zero here; a Unity Button starts with its default color block,
        /// whose normal color is white.
        /// </summary>
        public ColorBlock colors;
    }

    public static class LayoutRebuilder
    {
        // Pas de moteur de mise en page ici : rien à recalculer
        public static void ForceRebuildLayoutImmediate(RectTransform pRect) { }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : MonoBehaviour
    {
        public string url;
        public RenderTexture targetTexture;
    }
}
