/// <summary>
/// Marks a point in time as either the Start or the End.
/// </summary>
public enum TimeStatus {
	Start,
	End
}
