// Stand-in for the UnityEngine.Playables namespace (Unity engine): the reward tutorial imports it and
// calls nothing from it.
namespace UnityEngine.Playables
{
}
