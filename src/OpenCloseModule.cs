/*
 * Reads one state string per object id; GetInfoIfExists returns true only when the string is
 * exactly OPEN, CLOSE or SOON, so "closed" or a missing id gives false.
 */
using SimpleJSON;
using System;

/// <summary>
/// Ouverture des pistes : { "idDeLObjet": "OPEN" | "CLOSE" | "SOON" }
/// </summary>
public class OpenCloseModule
{
    public enum OpenState { OPEN, CLOSE, SOON }

    private JSONNode mFeed;

    public OpenCloseModule(JSONNode pFeed)
    {
        mFeed = pFeed;
    }

    public bool GetInfoIfExists(string pId, out OpenState pState)
    {
        string state = mFeed[pId].Value;
        Enum.TryParse(state, out pState);
        return Enum.IsDefined(typeof(OpenState), state);
    }
}
