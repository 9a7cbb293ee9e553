/// <summary>
/// The kind of a scenery chunk; the placement lays every chunk alike.
/// </summary>
public enum WorldChunkType
{
	normal
}
