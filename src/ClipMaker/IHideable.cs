/*
 * Contract for any object with a readable and writable Hidden flag.
 */
namespace ClipMaker
{
    public interface IHideable
    {
        bool Hidden { get; set; }
    }
}
