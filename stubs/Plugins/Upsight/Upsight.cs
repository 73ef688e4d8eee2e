// Stand-in for the Upsight analytics SDK: records milestones and billboard requests, and logs each.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
    /// <summary>What the game has sent, in order: "milestone SCOPE" or "billboard SCOPE".</summary>
    public static readonly List<string> recorded = new List<string>();

    /// <summary>Asks for the billboard (full-screen content) of a placement scope, such as "game_launch".</summary>
    public static void prepareBillboard(string scope)
    {
        Record("billboard " + scope);
    }

    /// <summary>Records that the player reached a milestone scope, such as "game_launch".</summary>
    public static void recordMilestoneEvent(string scope)
    {
        Record("milestone " + scope);
    }

    static void Record(string entry)
    {
        recorded.Add(entry);
        Debug.Log("Upsight: " + entry);
    }
}
