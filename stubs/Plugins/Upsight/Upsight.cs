// Stand-in for the Upsight analytics SDK: records milestones and billboard requests.
using System;

public static class Upsight
{
    /// <summary>Asks for the billboard (full-screen content) of a placement scope, such as "game_launch".</summary>
    public static void prepareBillboard(string scope)
    {
        throw new NotImplementedException();
    }

    /// <summary>Records that the player reached a milestone scope, such as "game_launch".</summary>
    public static void recordMilestoneEvent(string scope)
    {
        throw new NotImplementedException();
    }
}
