// Stand-in for UnityEngine.RenderSettings (Unity engine): the scene's fog switch, kept.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}
