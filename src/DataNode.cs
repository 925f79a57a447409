/*
 * Builds a tree of data nodes from JSON, recursively and in array order, with each child keeping
 * its parent. Name, url and the raw "content" object are kept, and a non-empty "track" adds a
 * Track as the map object.
 */
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Noeud de l'arbre de données : { "name", "url", "content": {...}, "track": [[lon, lat], ...], "children": [...] }
/// </summary>
public class DataNode
{
    public string Name { get; set; }
    public string Url { get; set; }
    public JSONNode ContentNode { get; set; }
    public MapObject MapObject { get; set; }
    public DataNode Parent { get; set; }
    public List<DataNode> Children { get; set; }

    public DataNode(JSONNode pNode, DataNode pParent)
    {
        Name = pNode["name"];
        Url = pNode["url"];
        ContentNode = pNode["content"];
        Parent = pParent;
        // A node without "track" has no map object; a single point already makes a Track of
        // distance 0.
        if (pNode["track"].Count > 0)
        {
            MapObject = new Track(pNode["track"]);
        }

        Children = new List<DataNode>();
        for (int i = 0; i < pNode["children"].Count; i++)
        {
            Children.Add(new DataNode(pNode["children"][i], this));
        }
    }
}
