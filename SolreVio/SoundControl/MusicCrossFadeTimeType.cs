/*
 * Selects what MusicCrossFadeTime.value returns: -1, the stored value, or 0.
 */
namespace SolreVio.SoundControl
{
	public enum MusicCrossFadeTimeType
	{
		defaultValue,
		customValue,
		instant
	}
}
