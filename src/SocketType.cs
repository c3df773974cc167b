/// <summary>
/// A socket's direction: In or Out, the only two values.
/// </summary>
public enum SocketType {
	In,
	Out
}
