// Replacement for 2D Toolkit's system settings: the platform whose art (1x or 2x) is used.
public static class tk2dSystem
{
	public static string CurrentPlatform { get; set; } = "1x";
}
