/*
 * Contract for a camera adapter with a settable activity switch and a double animation duration.
 */
namespace ClipMaker
{
    public interface ICameraAdapter
    {
        bool Activity { get; set; }
        double DurationAnimation { get; }
    }
}
