// Stand-in for UnityEngine.Random (Unity engine): System.Random behind Unity's calls.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>A float in [min, max], both ends included, as in Unity.</summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);

        /// <summary>An int in [min, max), max excluded, as in Unity.</summary>
        public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                } while (v.sqrMagnitude < 1E-4f || v.sqrMagnitude > 1f);
                return v.normalized;
            }
        }
    }
}
