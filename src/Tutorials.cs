/// <summary>
/// Enum of tutorials, named in lower camel case.
/// </summary>
public enum Tutorials
{
    battleTutorial,
    reward,
    enterName,
    goToBattle,
    vehicleUpgrade,
    buyCamouflage,
    buyVehicle
}
