/// <summary>
/// Chunk kinds, where None takes zero, the default value.
/// </summary>
public enum EChunkType {
	None,
	NovaPrime,
	NovaPrimeCity,
	NovaPrime_Tangredi_J,
	Iphitos_Wildlands,
	Iphitos_Lab
}
