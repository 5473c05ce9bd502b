// Stand-in for the CloudOnce achievements and leaderboards service: progress and best scores are
// kept in memory, and the overlays print them.
using System;
using System.Collections.Generic;

namespace Trollpants.CloudOnce.Internal
{
    public class UnifiedAchievement
    {
        internal static readonly List<UnifiedAchievement> all = new List<UnifiedAchievement>();
        readonly string name;
        public double progress, target = 1;

        public UnifiedAchievement(string name, string id)
        {
            this.name = name;
            all.Add(this);
        }

        public bool IsUnlocked => progress >= target;

        public void Increment(double progress, double target, Action<bool> onComplete)
        {
            this.progress = progress;
            this.target = target;
            onComplete?.Invoke(true);
        }

        public override string ToString() => name + " " + progress + "/" + target + (IsUnlocked ? " unlocked" : "");
    }

    public class UnifiedLeaderboard
    {
        internal static readonly List<UnifiedLeaderboard> all = new List<UnifiedLeaderboard>();
        readonly string name;
        public long best;

        public UnifiedLeaderboard(string name, string id)
        {
            this.name = name;
            all.Add(this);
        }

        public void SubmitScore(long score) => best = Math.Max(best, score);

        public override string ToString() => name + " best " + best;
    }
}

namespace Trollpants.CloudOnce
{
    public static class Cloud
    {
        public static class Achievements
        {
            /// <summary>
            /// Prints each achievement's name and progress to the console; no platform overlay is
            /// opened.
            /// </summary>
            public static void ShowOverlay() =>
                Console.WriteLine("achievements: " + string.Join(", ", Internal.UnifiedAchievement.all));
        }

        public static class Leaderboards
        {
            /// <summary>
            /// Prints each leaderboard's in-memory best score to the console.
            /// </summary>
            public static void ShowOverlay() =>
                Console.WriteLine("leaderboards: " + string.Join(", ", Internal.UnifiedLeaderboard.all));
        }
    }
}
