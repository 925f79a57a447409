using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class VideoMenuItemStyle : SimpleMenuItemStyle
{
    public override string GetRefClassName() { return "VideoMenuItem"; }

    public VideoMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc) { }
}
public class VideoMenuItemData : SimpleMenuItemData
{
    public override string GetRefClassName() { return "VideoMenuItem"; }
    public VideoMenuItemData(string name, InfosType type, string desc) : base(name, type, desc) { }
    public static VideoMenuItemData Video = new VideoMenuItemData("video", InfosType.Video, "Référence de la vidéo");
}
public class VideoMenuItem : SimpleMenuItem, IMenu<VideoMenuItemStyle, VideoMenuItemData>
{
    private RawImage img;
    private VideoPlayer player;

    /// <summary>
    /// Does not call the base Init, so no name text, colours, separator or availability badge are
    /// set up for video items.
    /// </summary>
    public override void Init(DataNode pData, Transform pParent, Style pStyle)
    {
        CurrentData = pData;
        RectTr = GetComponent<RectTransform>();
        RectTr.SetParent(pParent);

        //Un nouvel Init détruit la texture créée par le précédent
        OnDestroy();

        img = GetComponentInChildren<RawImage>();
        player = GetComponentInChildren<VideoPlayer>();

        player.url = MediaManager.GetInstance().GetVideo(CurrentData.ContentNode[VideoMenuItemData.Video.Value].Value);
        // Each item gets its own 500x282 texture with a 24-bit depth buffer, shared between the
        // player output and the RawImage, and destroyed with the item.
        RenderTexture texture = new RenderTexture(500, 282, 24);
        player.targetTexture = texture;
        img.texture = texture;


        Url = pData.Url;
    }

    /// <summary>
    /// Empty overrides: video items never change highlight or map object mode on selection.
    /// </summary>
    public override void Select(DataNode pData)
    {
    }
    public override void Deselect(DataNode pData)
    {
    }

    /// <summary>
    /// Détruit la texture créée par Init, que Unity ne libère pas avec l'item
    /// </summary>
    private void OnDestroy()
    {
        if (player != null)
        {
            Destroy(player.targetTexture);
        }
    }
}
