/// <summary>
/// Where the elevator is heading; None while it stands.
/// </summary>
public enum MoveDirection {
	None,
	toA,
	toB
}
