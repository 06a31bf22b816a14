/*
 * Contract for saving and loading clip maker temporary data.
 */
namespace ClipMaker
{
    public interface IClipMakerTempData
    {
        void SaveData();
        void LoadData();
    }
}
