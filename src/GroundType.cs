/// <summary>
/// Two kinds of ground surface: Deffault or Metal, nothing else.
/// </summary>
public enum GroundType {
	Deffault,
	Metal
}
