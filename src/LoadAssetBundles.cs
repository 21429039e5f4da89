/// <summary>
/// The asset bundles the game loads from: shared resources, the menu prefabs and the track chunks
/// of the story world EChunkType.NovaPrime_Tangredi_J.
/// </summary>
public enum LoadAssetBundles {
	abResources,
	abMenuPrefabs,
	abNovaPrime_Tangredi_J
}
