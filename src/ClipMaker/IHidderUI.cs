/*
 * Contract with one method that hides UI.
 */
namespace ClipMaker
{
    public interface IHidderUI
    {
        void HideUI();
    }
}
