using System.Collections.Generic;

namespace ClipMaker
{
    public interface IClipManager : IPlay
    {
        /// <summary>
        /// Get scenes from loaded clip.
        /// </summary>
        /// <param name="idArg">Key from dictionary.</param>
        /// <returns>Scene with current key.</returns>
        SceneClip GetScene(int idArg);

        string[] GetSceneNames();

        /// <summary>
        /// Visibility is set by scene name, while GetScene looks scenes up by int id.
        /// </summary>
        void SetVisibilityScene(string sceneArg, bool isHidden);

        Dictionary<string, bool> GetVisibilityScenes();

        Dictionary<string, StatusSelected> GetSelectedScenes();
    }
}
