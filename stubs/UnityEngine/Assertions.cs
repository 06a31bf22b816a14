// Stand-in for the UnityEngine.Assertions namespaces (Unity engine): the callers only import them
// (TankControllerIT, MatChanger); no assertion is called.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace UnityEngine.Assertions.Must
{
    public static class MustExtensions
    {
    }
}
