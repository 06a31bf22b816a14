namespace BotGroupAI
{
    // Represent a unit that carries out the tasks of a bot group
    public interface IUnitAI
    {
    }
}
