/*
 * Returns the raw ID strings for nine achievements and two leaderboards as constant text from
 * static properties grouped by kind, without creating any objects. Each string is the same one
 * passed as the second constructor argument in Achievements or Leaderboards, so the values must
 * stay in step.
 */
namespace Trollpants.CloudOnce
{
    public static class CloudIDs
    {
        /// <summary>
        /// The property names here match the keys used in Achievements, so code can look up an ID
        /// by the same name it uses for the achievement object.
        /// </summary>
        public static class AchievementIDs
        {
            public static string win_1
            {
                get { return "YOUR_WIN_1_ACHIEVEMENT_ID"; }
            }

            public static string win_10
            {
                get { return "YOUR_WIN_10_ACHIEVEMENT_ID"; }
            }

            public static string win_50
            {
                get { return "YOUR_WIN_50_ACHIEVEMENT_ID"; }
            }

            public static string win_100
            {
                get { return "YOUR_WIN_100_ACHIEVEMENT_ID"; }
            }

            public static string win_200
            {
                get { return "YOUR_WIN_200_ACHIEVEMENT_ID"; }
            }

            public static string unlock_1_deck
            {
                get { return "YOUR_UNLOCK_1_DECK_ACHIEVEMENT_ID"; }
            }

            public static string unlock_5_decks
            {
                get { return "YOUR_UNLOCK_5_DECKS_ACHIEVEMENT_ID"; }
            }

            public static string unlock_1_background
            {
                get { return "YOUR_UNLOCK_1_BACKGROUND_ACHIEVEMENT_ID"; }
            }

            public static string unlock_5_backgrounds
            {
                get { return "YOUR_UNLOCK_5_BACKGROUNDS_ACHIEVEMENT_ID"; }
            }

        }

        /// <summary>
        /// The same rule holds for leaderboards: these names match the Leaderboards properties.
        /// </summary>
        public static class LeaderboardIDs
        {
            public static string OverallPoints
            {
                get { return "YOUR_OVERALL_POINTS_LEADERBOARD_ID"; }
            }

            public static string HighGame
            {
                get { return "YOUR_HIGH_GAME_LEADERBOARD_ID"; }
            }

        }

    }
}
