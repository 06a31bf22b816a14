/// <summary>
/// Contract exposing float stat values: Damage, RocketDamage, Armor, Speed, ROF and IRCMROF.
/// </summary>
public interface IStatGainer
{
    float Damage { get; }
    float RocketDamage { get; }
    float Armor { get; }
    float Speed { get; }
    float ROF { get; }
    float IRCMROF { get; }
}
