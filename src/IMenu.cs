using System.Collections;
using UnityEngine;

/// <summary>
/// Menu affichant un noeud de données, tel que le menu parent le pilote
/// </summary>
public interface IMenu
{
    DataNode CurrentData { get; set; }
    string Url { get; set; }
    RectTransform RectTr { get; set; }
    bool IsPopup { get; }
    bool IsSelected { get; set; }

    void Init(DataNode pData, Transform pParent, Style pStyle);
    IEnumerator OnOpen();
    IEnumerator OnClose();
    void Select(DataNode pNode);
    void Deselect(DataNode pNode);
}

/// <summary>
/// Menu dont les clés de style et de contenu sont TStyle et TData
/// </summary>
public interface IMenu<TStyle, TData> : IMenu where TStyle : InfosEnum where TData : InfosEnum
{
}
