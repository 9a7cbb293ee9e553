/// <summary>
/// A start chunk is laid once under the player when the run begins; normal chunks follow.
/// </summary>
public enum WorldChunkType
{
	normal,
	start
}
