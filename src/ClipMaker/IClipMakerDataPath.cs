/*
 * Contract supplying the clip maker's path as a string.
 */
namespace ClipMaker
{
    public interface IClipMakerDataPath
    {
        string GetPathClipMaker();
    }
}
