/*
 * Checks each menu item class end to end. A helper writes a one-item configuration and a small PNG
 * file into a fresh temporary folder and runs Program.Open on it. The tests then look up child
 * objects by path and compare their texts, colors, sizes, sprites and activity with the expected
 * values. Style and Track are also tested directly.
 */
using SimpleJSON;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

//Les gestionnaires sont statiques : les tests d'une même classe s'exécutent l'un après l'autre
public class MenuItemsTests
{
    //Une configuration d'un seul menu item, de style "S", enfant du noeud "guide" ; les ' deviennent des "
    private static IMenu Open(string pItem, string pStyle, string pNode, string pFeeds = "")
    {
        // A new folder per call gives each test its own media; "media": "." points the media
        // folder at it.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The first eight bytes equal the signature Texture2D.LoadImage checks, and the array has
        // the 24 bytes it needs, so "pic.png" loads as a sprite named "pic".
        File.WriteAllBytes(Path.Combine(folder, "pic.png"), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 2 });
        // pFeeds is placed before "menu" and so must end with a comma; pNode adds members to the
        // single child, whose "item" and style "S" are set here.
        string json = "{'media':'.','styles':{'S':{" + pStyle + "},'ImageAndTextMenuItemText':{'color':'#000000','size':16},'T':{'size':20}},"
            + "'language':{'Availability_Open':'Ouvert','Availability_Close':'Fermé'}," + pFeeds
            + "'menu':{'url':'guide','children':[{'item':'" + pItem + "','style':'S','name':'N'," + pNode + "}]}}";
        // TODAY becomes the current date as yyyy-MM-dd, the key format the availability feed uses;
        // since every ' becomes ", no value here can hold an apostrophe.
        File.WriteAllText(Path.Combine(folder, "menu.json"), json.Replace("TODAY", DateTime.Now.ToString("yyyy-MM-dd")).Replace('\'', '"'));
        return Program.Open(Path.Combine(folder, "menu.json"))[0];
    }

    private static T Find<T>(IMenu pItem, string pPath)
    {
        // A missing path makes Find return null, so the test fails with an exception rather than
        // an assertion.
        return pItem.RectTr.Find(pPath).GetComponent<T>();
    }

    private static Color Html(string pHtml)
    {
        Color color;
        ColorUtility.TryParseHtmlString(pHtml, out color);
        return color;
    }

    [Fact]
    public void SimpleItem_ShowsStyle_AndSelectHighlightsOnce()
    {
        IMenu item = Open("SimpleMenuItem", "'SimpleMenuItem_background_color':'#FF0000','SimpleMenuItem_highlight_color':'#0000FF','SimpleMenuItem_menuItemArrow_color':'#00FF00','SimpleMenuItem_separator_color':'#000000'", "'track':[[0,0],[0,1]]");
        MapObject map = item.CurrentData.MapObject;
        Assert.Equal("N", Find<Text>(item, "ItemName").text);
        Assert.Equal(Color.red, item.RectTr.GetComponent<Image>().color);
        Assert.Equal(Color.green, Find<Image>(item, "Image").color);
        Assert.Equal(Html("#000000"), Find<Image>(item, "Separator").color);

        item.Select(item.CurrentData);
        Assert.Equal(Html("#0000FF"), item.RectTr.GetComponent<Button>().colors.normalColor);
        Assert.Equal(Mode.Hight, map.CurrentMode);
        // With the mode reset by hand, a second Select on the selected item must leave it Normal,
        // so only the first Select highlights the map; the second Deselect below is checked the
        // same way.
        map.SetMode(Mode.Normal);
        item.Select(item.CurrentData);
        Assert.Equal(Mode.Normal, map.CurrentMode);

        item.Deselect(item.CurrentData);
        Assert.Equal(Color.white, item.RectTr.GetComponent<Button>().colors.normalColor);
        map.SetMode(Mode.Hight);
        item.Deselect(item.CurrentData);
        Assert.Equal(Mode.Hight, map.CurrentMode);
    }

    /// <summary>
    /// Only an Open or Close entry for today, under the parent url "guide" and content id "a",
    /// shows the badge with the language text and style color; Unknown, another id, another parent
    /// url or no feed hides it.
    /// </summary>
    [Theory]
    [InlineData("SimpleMenuItem", "'availability':{'guide':{'a':{'TODAY':'Open'}}},", "Ouvert", "#00FF00")]
    [InlineData("RandoMenuItem", "'availability':{'guide':{'a':{'TODAY':'Close'}}},", "Fermé", "#FF0000")]
    [InlineData("SkiMenuItem", "'availability':{'guide':{'a':{'TODAY':'Unknown'}}},", null, null)]
    [InlineData("SimpleMenuItem", "'availability':{'guide':{'b':{'TODAY':'Open'}}},", null, null)]
    [InlineData("SimpleMenuItem", "'availability':{'other':{'a':{'TODAY':'Open'}}},", null, null)]
    [InlineData("SimpleMenuItem", "", null, null)]
    public void AvailabilityBadge_ShowsTodayStatus_OrHides(string pItem, string pFeeds, string pText, string pColor)
    {
        IMenu item = Open(pItem, "'SimpleMenuItem_openAvailablity':'#00FF00','SimpleMenuItem_closeAvailablity':'#FF0000'", "'content':{'id':'a'}", pFeeds);
        Assert.Equal(pText != null, item.RectTr.Find("Dispo").gameObject.activeSelf);
        if (pText != null)
        {
            Assert.Equal(pText, Find<Text>(item, "Dispo/Image/Text").text);
            Assert.Equal(Html(pColor), Find<Image>(item, "Dispo/Image").color);
        }
    }

    [Fact]
    public void ImageAndTextItem_LaysOutNameInfoAndContentImage()
    {
        // The expected numbers match sums of the style arrays read as [left, top, right, bottom]:
        // height 90 = 80 + 5 + 5, offsetMin (11, 45) = (10 + 1, 40 + 5), and offsetMax (-32, -25)
        // = (-(30 + 2), -(20 + 5)).
        IMenu item = Open("ImageAndTextMenuItem", "'ImageAndTextMenuItem_height':80,'ImageAndTextMenuItem_itemMargin':[1,5,2,5],'ImageAndTextMenuItem_imagePadding':[10,20,30,40],"
            + "'ImageAndTextMenuItem_imageFit':true,'ImageAndTextMenuItem_imageInContent':'True','ImageAndTextMenuItem_textStyle':'T','ImageAndTextMenuItem_textInfoKey':'city',"
            + "'SimpleMenuItem_highlight_color':'#0000FF','SimpleMenuItem_separator_color':'#FF0000'", "'content':{'city':'Chamonix','images':['pic.png']}");
        Assert.Equal("N", Find<Text>(item, "ItemName").text);
        // The expected text combines two styles: color #000000 from ImageAndTextMenuItemText and
        // size 20 from style T, which has no color.
        Assert.Equal(20, Find<Text>(item, "ItemName").fontSize);
        Assert.Equal(Html("#000000"), Find<Text>(item, "ItemName").color);
        Assert.Equal("Chamonix", Find<Text>(item, "ItemInfo").text);
        Assert.Equal(90, item.RectTr.sizeDelta.y);
        Assert.Equal(new Vector2(11, 45), Find<RectTransform>(item, "ImageMask").offsetMin);
        Assert.Equal(new Vector2(-32, -25), Find<RectTransform>(item, "ImageMask").offsetMax);
        Image image = Find<Image>(item, "ImageMask/Image");
        Assert.Equal("pic", image.sprite.name);
        Assert.True(image.preserveAspect);
        Assert.Equal(Color.red, Find<Image>(item, "Separator").color);
        Assert.Equal(new Vector2(0, 1), Find<RectTransform>(item, "Separator").sizeDelta);
        item.Select(item.CurrentData);
        Assert.Equal(Html("#0000FF"), item.RectTr.GetComponent<Button>().colors.normalColor);
    }

    [Fact]
    public void ImageAndTextItem_HidesInfoAndSkipsImage_WhenNotConfigured()
    {
        // The content lacks "city" and the style sets no imageInContent, so the info text is
        // expected hidden and the image is expected to have no sprite.
        IMenu item = Open("ImageAndTextMenuItem", "'ImageAndTextMenuItem_textInfoKey':'city'", "'content':{'images':['pic.png']}");
        Assert.False(item.RectTr.Find("ItemInfo").gameObject.activeSelf);
        Assert.Null(Find<Image>(item, "ImageMask/Image").sprite);
        Assert.False(Find<Image>(item, "ImageMask/Image").preserveAspect);
    }

    /// <summary>
    /// The third row's distance is 0.07° of latitude, 6371 × 0.07 × π / 180 ≈ 7.78 km, shown as "8
    /// km". The second row expects the duration even though a track exists. The first expects ' 12
    /// ' with suffix ' km' as "12 km".
    /// </summary>
    [Theory]
    [InlineData("'RandoMenuItem_overrideKey':'len','RandoMenuItem_suffixe':' km'", "'content':{'len':' 12 ','duration':'2h'}", "12 km")]
    [InlineData("'RandoMenuItem_useDistanceAsDefault':true", "'content':{'duration':'2h30'},'track':[[0,0],[0,1]]", "2h30")]
    [InlineData("'RandoMenuItem_useDistanceAsDefault':'True'", "'track':[[0,0],[0,0.07]]", "8 km")]
    [InlineData("'RandoMenuItem_suffixe':' km'", "'track':[[0,0],[0,0.07]]", null)]
    public void RandoItem_ShowsOverrideKey_ThenDuration_ThenDistance(string pStyle, string pNode, string pText)
    {
        IMenu item = Open("RandoMenuItem", pStyle + ",'RandoMenuItem_altBackground':'pic.png','RandoMenuItem_altColor':'#FF0000'", pNode);
        Assert.Equal(pText != null, item.RectTr.Find("InfoTxt").gameObject.activeSelf);
        if (pText != null)
        {
            Assert.Equal(pText, Find<Text>(item, "InfoTxt").text);
        }
        Assert.Equal("pic", Find<Image>(item, "Background").sprite.name);
        Assert.Equal(Color.red, Find<Image>(item, "Background").color);
    }

    /// <summary>
    /// "closed" is not an exact OpenState name, so its indicator is expected hidden; no style in
    /// this test sets the expected colors.
    /// </summary>
    [Theory]
    [InlineData("OPEN", "#00FF00")]
    [InlineData("CLOSE", "#FF0000")]
    [InlineData("SOON", "#FF9600")]
    [InlineData("closed", null)]
    public void SkiItem_ShowsSlopeState_OrHidesIt(string pState, string pColor)
    {
        IMenu item = Open("SkiMenuItem", "'SkiMenuItem_icon':'pic.png','SkiMenuItem_altBackground':'pic.png','SkiMenuItem_altColor':'#0000FF'", "'content':{'id':'p1'}", "'openclose':{'p1':'" + pState + "'},");
        Assert.Equal("pic", Find<Image>(item, "Icon").sprite.name);
        Assert.Equal(Html("#0000FF"), Find<Image>(item, "Background").color);
        Assert.Equal(pColor != null, item.RectTr.Find("OpenClose").gameObject.activeSelf);
        if (pColor != null)
        {
            Assert.Equal(Html(pColor), Find<Image>(item, "OpenClose").color);
        }
    }

    [Fact]
    public void VideoItem_PlaysContentVideoIntoRawImage()
    {
        // The expected url is the media folder joined with the content "video", and the same
        // 500×282 texture must feed the RawImage.
        IMenu item = Open("VideoMenuItem", "", "'content':{'video':'v.mp4'}");
        VideoPlayer player = Find<VideoPlayer>(item, "Video");
        Assert.Equal(Path.Combine(MediaManager.GetInstance().Folder, "v.mp4"), player.url);
        Assert.Same(player.targetTexture, Find<RawImage>(item, "Video").texture);
        Assert.Equal(500, player.targetTexture.width);
        Assert.Equal(282, player.targetTexture.height);

        RenderTexture first = player.targetTexture;
        // Initialising again, with a null parent and style, must destroy the first texture and set
        // a new one.
        item.Init(item.CurrentData, null, null);
        Assert.False(first);
        Assert.True(player.targetTexture);
    }

    [Fact]
    public void Style_GivesDefaults_AndSecondTextStyleOverridesOnlyItsValues()
    {
        // Load replaces every style, so only S, A and B exist here; S is empty to show each
        // accessor's default.
        Style.Load(JSONNode.Parse("{\"S\":{},\"A\":{\"color\":\"#FF0000\",\"size\":20},\"B\":{\"color\":\"#00FF00\"}}"));
        Style style = Style.GetStyle("S");
        Assert.Null(Style.GetStyle("X"));
        Assert.Equal(Color.white, style.GetColor(SimpleMenuItemStyle.BackgroundColor));
        Assert.Equal(0, style.GetInteger(ImageAndTextMenuItemStyle.Height));
        Assert.Equal(new Vector4(), style.GetVec4(ImageAndTextMenuItemStyle.Item_Margin));
        Assert.Equal("", style.GetString(RandoMenuItemStyle.suffixe));
        Assert.Null(style.GetSprite(SimpleMenuItemStyle.Arrow));

        Text text = new GameObject("T", typeof(Text)).GetComponent<Text>();
        Style.ApplyOnText("A", text);
        Style.ApplyOnText("B", text);
        Assert.Equal(Color.green, text.color);
        Assert.Equal(20, text.fontSize);
    }

    [Fact]
    public void Track_SumsGreatCircleDistance()
    {
        // One degree of latitude gives 2 × 6371 × asin(sin(0.5°)) = 6371 × π / 180 ≈ 111.19 km,
        // compared to one decimal place.
        Assert.Equal(111.2, new Track(JSONNode.Parse("[[0,0],[0,1]]")).Distance, 1);
    }
}
