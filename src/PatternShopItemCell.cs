/// <summary>
/// Pattern ids below 1000 use IdString alone, while larger ids append the installed vehicle as two
/// digits, for example IdString_07.
/// </summary>
public class PatternShopItemCell : BodykitShopItemCell
{
    protected override string GetStickerId()
    {
        if (BodykitData.Id < 1000)
        {
            return BodykitData.IdString;
        }
        else
        {
            return string.Format("{0}_{1}", BodykitData.IdString, ProfileInfo.InstalledVehicle.ToString("D2"));
        }
    }
}
