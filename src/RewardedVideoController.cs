/// <summary>
/// Rewarded video ads. The ad service is not rebuilt here: a request is counted, no ad is shown and
/// nothing is granted.
/// </summary>
public class RewardedVideoController
{
    public static RewardedVideoController Instance { get; } = new RewardedVideoController();

    /// <summary>
    /// The ads asked for to deliver a module.
    /// </summary>
    public int DeliveryRequests { get; private set; }

    public void BtnDeliveryOnClick()
    {
        DeliveryRequests++;
    }
}
