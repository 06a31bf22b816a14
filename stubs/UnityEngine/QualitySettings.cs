// Stand-in for UnityEngine.QualitySettings (Unity engine): the current graphics quality level, which the
// host or the game sets.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int _level = 2;

        /// <summary>Unity's default quality levels.</summary>
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static int GetQualityLevel() => _level;

        public static void SetQualityLevel(int index) => _level = index;
    }
}
