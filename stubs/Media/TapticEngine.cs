// Stand-in (stubs/): TapticEngine, the phone's haptic device: a plain stand-in that prints; written from its callers in this game.
using System;

public static class TapticEngine
{
	public static void TriggerLight() { Console.WriteLine("[haptic] light"); }
	public static void TriggerSelectionChange() { Console.WriteLine("[haptic] selection"); }
}
