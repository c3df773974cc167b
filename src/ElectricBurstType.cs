/// <summary>
/// Two sizes of electric burst: Medium, then Small, with no others.
/// </summary>
public enum ElectricBurstType {
	Medium,
	Small
}
