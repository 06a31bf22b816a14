/// <summary>
/// Enum of app stores: Google Play, the Mac and Apple app stores, Windows Store and Amazon.
/// </summary>
public enum Store
{
	GooglePlay,			// Google
	MacAppStore,
	AppleAppStore,
	WindowsStore,
	AmazonApps
}
