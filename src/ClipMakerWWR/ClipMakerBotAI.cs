namespace ClipMakerWWR
{
    /// <summary>
    /// The AI of a bot in a clip: the clip maker's tasks drive it.
    /// </summary>
    public class ClipMakerBotAI : TankBotAI
    {
        public ClipMakerBotAI(RobotBotController vehicle) : base(vehicle)
        {
        }
    }
}
