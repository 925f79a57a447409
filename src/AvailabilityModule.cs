/*
 * Reads availability from a feed nested by parent url, then object id, then date.
 * FatherHaveAvailbity is true when the node's parent url has an entry. GetAvailablity copies the
 * dates found under the parent url and the node's content "id" into a date-to-status map, or
 * returns null when the node has no parent or that entry is missing.
 */
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Disponibilités par date : { "urlDuPère": { "idDeLObjet": { "yyyy-MM-dd": "Open" | "Close" | "Unknown" } } }
/// </summary>
public class AvailabilityModule
{
    public enum Status { Open, Close, Unknown }

    public class AvailableInfos
    {
        public Dictionary<string, Status> statusByDate = new Dictionary<string, Status>();
    }

    private JSONNode mFeed;

    public AvailabilityModule(JSONNode pFeed)
    {
        mFeed = pFeed;
    }

    public bool FatherHaveAvailbity(DataNode pNode)
    {
        return pNode.Parent != null && mFeed[pNode.Parent.Url] != null;
    }

    //null si le flux n'a rien pour ce noeud
    public AvailableInfos GetAvailablity(DataNode pNode)
    {
        JSONNode dates = pNode.Parent == null ? null : mFeed[pNode.Parent.Url][pNode.ContentNode["id"].Value];
        if (dates == null)
        {
            return null;
        }

        AvailableInfos infos = new AvailableInfos();
        foreach (string date in dates.Keys)
        {
            string status = dates[date].Value;
            // Anything but exactly "Open" or "Close", such as "open", becomes Unknown.
            infos.statusByDate[date] = status == "Open" ? Status.Open : status == "Close" ? Status.Close : Status.Unknown;
        }
        return infos;
    }
}
