/*
 * Enum of energy block types: small and big, each blue or green, plus None.
 */
namespace Bodykits
{
    public enum EnergyBlockType
    {
        None,

        SmallBlue,
        SmallGreen,
        BigBlue,
        BigGreen,
    }
}
