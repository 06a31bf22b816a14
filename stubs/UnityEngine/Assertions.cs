// Stand-in for the UnityEngine.Assertions namespace (Unity engine): the callers only import it
// (TankControllerIT); no assertion is called.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
