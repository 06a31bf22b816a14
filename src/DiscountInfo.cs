namespace TelroNo
{
    /// <summary>
    /// A discount on a shop item, in percent off its price.
    /// </summary>
    public class DiscountInfo
    {
        public int Percent;

        public DiscountInfo(int percent)
        {
            Percent = percent;
        }
    }
}
