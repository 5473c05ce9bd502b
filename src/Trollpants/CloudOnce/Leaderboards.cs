/*
 * Creates the two leaderboard objects once, each from a key matching its property name and the ID
 * that CloudIDs.LeaderboardIDs returns, and hands out that same instance on every property read.
 */
namespace Trollpants.CloudOnce
{
    public static class Leaderboards
    {
        private readonly static Trollpants.CloudOnce.Internal.UnifiedLeaderboard s_overallPoints = new Trollpants.CloudOnce.Internal.UnifiedLeaderboard("OverallPoints", "YOUR_OVERALL_POINTS_LEADERBOARD_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedLeaderboard s_highGame = new Trollpants.CloudOnce.Internal.UnifiedLeaderboard("HighGame", "YOUR_HIGH_GAME_LEADERBOARD_ID");

        public static Trollpants.CloudOnce.Internal.UnifiedLeaderboard OverallPoints
        {
            get { return s_overallPoints; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedLeaderboard HighGame
        {
            get { return s_highGame; }
        }

    }
}
