/*
 * Holds nine achievement objects: five for win counts and four for deck and background unlocks.
 * Each is created once during static initialization and exposed through a get-only property, so
 * every read of, say, win_10 returns the same object. Each object is built from a key spelled like
 * its property name and an ID string identical to the one CloudIDs.AchievementIDs returns, so
 * changing an ID means editing both files.
 */
namespace Trollpants.CloudOnce
{
    public static class Achievements
    {
        /// <summary>
        /// The fields are readonly, so each key and ID pairing is fixed for the life of the
        /// process; changing an ID needs a rebuild, not a runtime assignment.
        /// </summary>
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_win_1 = new Trollpants.CloudOnce.Internal.UnifiedAchievement("win_1", "YOUR_WIN_1_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_win_10 = new Trollpants.CloudOnce.Internal.UnifiedAchievement("win_10", "YOUR_WIN_10_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_win_50 = new Trollpants.CloudOnce.Internal.UnifiedAchievement("win_50", "YOUR_WIN_50_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_win_100 = new Trollpants.CloudOnce.Internal.UnifiedAchievement("win_100", "YOUR_WIN_100_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_win_200 = new Trollpants.CloudOnce.Internal.UnifiedAchievement("win_200", "YOUR_WIN_200_ACHIEVEMENT_ID");
        /// <summary>
        /// The unlock achievements follow the same pattern, and their keys are spelled exactly like
        /// the properties below, including the plural in unlock_5_decks.
        /// </summary>
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_unlock_1_deck = new Trollpants.CloudOnce.Internal.UnifiedAchievement("unlock_1_deck", "YOUR_UNLOCK_1_DECK_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_unlock_5_decks = new Trollpants.CloudOnce.Internal.UnifiedAchievement("unlock_5_decks", "YOUR_UNLOCK_5_DECKS_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_unlock_1_background = new Trollpants.CloudOnce.Internal.UnifiedAchievement("unlock_1_background", "YOUR_UNLOCK_1_BACKGROUND_ACHIEVEMENT_ID");
        private readonly static Trollpants.CloudOnce.Internal.UnifiedAchievement s_unlock_5_backgrounds = new Trollpants.CloudOnce.Internal.UnifiedAchievement("unlock_5_backgrounds", "YOUR_UNLOCK_5_BACKGROUNDS_ACHIEVEMENT_ID");

        /// <summary>
        /// The property has a getter and no setter, so callers cannot swap in another instance.
        /// </summary>
        public static Trollpants.CloudOnce.Internal.UnifiedAchievement win_1
        {
            get { return s_win_1; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement win_10
        {
            get { return s_win_10; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement win_50
        {
            get { return s_win_50; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement win_100
        {
            get { return s_win_100; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement win_200
        {
            get { return s_win_200; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement unlock_1_deck
        {
            get { return s_unlock_1_deck; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement unlock_5_decks
        {
            get { return s_unlock_5_decks; }
        }

        public static Trollpants.CloudOnce.Internal.UnifiedAchievement unlock_1_background
        {
            get { return s_unlock_1_background; }
        }

        /// <summary>
        /// Adding an achievement takes a field, a property here and a matching entry in
        /// CloudIDs.AchievementIDs.
        /// </summary>
        public static Trollpants.CloudOnce.Internal.UnifiedAchievement unlock_5_backgrounds
        {
            get { return s_unlock_5_backgrounds; }
        }

    }
}
