/*
 * Runs a console demo of the menu items. Open reads a JSON configuration and points the static
 * media folder, styles, language texts and modules at its sections. Then, for each child of
 * "menu", it builds a GameObject whose script class is named by "item", initialises it with its
 * data node and style, and starts its OnOpen routine. Main prints each item's object tree and its
 * node's map mode, then prints the button color and map mode again after Select and after
 * Deselect.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Démarrage : fait la part de Unity et du menu (prefabs, création des menu items, cycle de vie)
/// pour chaque enfant du menu d'un fichier de configuration, puis affiche ce que montre chaque item
/// </summary>
public class Program
{
    public static int Main(string[] pArgs)
    {
        // Any argument count other than one prints the usage and exits with 1.
        if (pArgs.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- <configuration.json>");
            return 1;
        }

        foreach (IMenu item in Open(pArgs[0]))
        {
            Console.WriteLine("== " + item.CurrentData.Name);
            Print(item.RectTr, "");
            Console.WriteLine("map: " + MapMode(item));
            item.Select(item.CurrentData);
            Console.WriteLine("Select: button " + item.RectTr.GetComponent<Button>().colors.normalColor + ", map: " + MapMode(item));
            item.Deselect(item.CurrentData);
            Console.WriteLine("Deselect: button " + item.RectTr.GetComponent<Button>().colors.normalColor + ", map: " + MapMode(item));
        }
        return 0;
    }

    /// <summary>
    /// Charge la configuration, crée les menu items des enfants du menu et les ouvre
    /// </summary>
    public static List<IMenu> Open(string pPath)
    {
        JSONNode config = JSONNode.Parse(File.ReadAllText(pPath));
        // Media are resolved against the configuration file's directory: a file /data/menu.json
        // with "media": "img" gives the folder /data/img.
        MediaManager.GetInstance().Folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(pPath)), config["media"].Value);
        Style.Load(config["styles"]);
        LanguageManager.Load(config["language"]);

        // Modules is static, so without this clear the modules of an earlier Open would still be
        // found first by GetModule.
        BaseApplication.Modules.Clear();
        if (config["availability"] != null)
        {
            BaseApplication.Modules.Add(new AvailabilityModule(config["availability"]));
        }
        if (config["openclose"] != null)
        {
            BaseApplication.Modules.Add(new OpenCloseModule(config["openclose"]));
        }
        Resources.Assets["Separator"] = new GameObject("Separator", typeof(Image));

        // The menu node has no parent, and its children get it as Parent, so their availability is
        // looked up under the menu's "url".
        DataNode menu = new DataNode(config["menu"], null);
        Transform menuTr = new GameObject("Menu").transform;
        List<IMenu> items = new List<IMenu>();
        for (int i = 0; i < menu.Children.Count; i++)
        {
            // The JSON child at the same index matches the DataNode child because DataNode adds
            // children in array order; only the JSON keeps "item" and "style".
            JSONNode child = config["menu"]["children"][i];
            // The "item" string must be the full name of a type in the assembly declaring IMenu;
            // an unknown style name gives Init a null style.
            IMenu item = BuildPrefab(child["item"]).GetComponent<IMenu>();
            item.Init(menu.Children[i], menuTr, Style.GetStyle(child["style"]));
            ((MonoBehaviour)item).StartCoroutine(item.OnOpen());
            items.Add(item);
        }
        return items;
    }

    //Prefab de la classe de menu item, avec les objets que le script recherche
    private static GameObject BuildPrefab(string pClass)
    {
        // Each branch adds the child objects, by name and component, that the class named by
        // pClass is given; Add returns the new child, so chained calls nest objects, as in
        // Dispo/Image/Text.
        Type type = typeof(IMenu).Assembly.GetType(pClass);
        GameObject root = new GameObject(pClass, typeof(Image), typeof(Button), type);
        if (type == typeof(VideoMenuItem))
        {
            Add(root, "Video", typeof(RawImage), typeof(VideoPlayer));
        }
        else if (type == typeof(ImageAndTextMenuItem))
        {
            Add(root, "ItemName", typeof(Text));
            Add(root, "ItemInfo", typeof(Text));
            Add(Add(root, "ImageMask", typeof(Image)), "Image", typeof(Image));
        }
        else
        {
            Add(root, "ItemName", typeof(Text));
            Add(root, "Image", typeof(Image));
            Add(Add(Add(root, "Dispo", typeof(ContentFitterRefresh)), "Image", typeof(Image)), "Text", typeof(Text));
            if (type == typeof(RandoMenuItem))
            {
                Add(root, "InfoTxt", typeof(Text));
            }
            if (type == typeof(SkiMenuItem))
            {
                Add(root, "Icon", typeof(Image));
                Add(root, "OpenClose", typeof(Image));
            }
            // Every other class reaching this branch, such as RandoMenuItem and SkiMenuItem, also
            // gets a Background image.
            if (type != typeof(SimpleMenuItem))
            {
                Add(root, "Background", typeof(Image));
            }
        }
        return root;
    }

    private static GameObject Add(GameObject pParent, string pName, params Type[] pComponents)
    {
        GameObject go = new GameObject(pName, pComponents);
        go.transform.SetParent(pParent.transform);
        return go;
    }

    private static string MapMode(IMenu pItem)
    {
        return pItem.CurrentData.MapObject == null ? "none" : pItem.CurrentData.MapObject.CurrentMode.ToString();
    }

    //Chaque objet par son chemin, actif ou non, puis les valeurs de ses composants
    private static void Print(Transform pTr, string pParentPath)
    {
        // Paths accumulate depth-first from an empty root, so the Dispo text of a SkiMenuItem
        // prints as /SkiMenuItem/Dispo/Image/Text.
        string path = pParentPath + "/" + pTr.gameObject.name;
        Console.WriteLine(path + (pTr.gameObject.activeSelf ? "" : " (inactive)"));
        foreach (Component component in pTr.gameObject.GetComponents<Component>())
        {
            string values = Describe(component);
            if (values != null)
            {
                Console.WriteLine("    " + values);
            }
        }
        foreach (Transform child in pTr)
        {
            Print(child, path);
        }
    }

    private static string Describe(Component pComponent)
    {
        // Components without a case, such as ContentFitterRefresh, give null, and Print skips
        // them.
        switch (pComponent)
        {
            case Text text:
                return "Text \"" + text.text + "\" color " + text.color + " size " + text.fontSize;
            case Image image:
                return "Image color " + image.color + " sprite " + (image.sprite ? image.sprite.name + " " + Size(image.sprite.texture) : "none") + (image.preserveAspect ? " preserveAspect" : "");
            case RawImage rawImage:
                return "RawImage texture " + Size(rawImage.texture);
            case Button button:
                return "Button normal " + button.colors.normalColor;
            case RectTransform rect:
                return "RectTransform size " + rect.sizeDelta + " offsets " + rect.offsetMin + " " + rect.offsetMax;
            case VideoPlayer player:
                return "VideoPlayer " + player.url + " texture " + Size(player.targetTexture);
            default:
                return null;
        }
    }

    private static string Size(Texture pTexture)
    {
        return pTexture ? pTexture.width + "x" + pTexture.height : "none";
    }
}
