namespace ClipMaker
{
    /// <summary>
    /// No modifier, so this interface is internal to its assembly.
    /// </summary>
    interface ISceneClip
    {
        // Description of actions for Levels Scene
        string Description { get; set; }
    }
}
