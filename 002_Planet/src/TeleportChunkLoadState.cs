/// <summary>
/// Chunk loading progress after a teleport: first chunk loaded, all chunks loaded, or not all
/// loaded.
/// </summary>
public enum TeleportChunkLoadState
{
	FirstChunkLoaded,

	AllChunkLoaded,

	NotAllChunksLoaded
}
