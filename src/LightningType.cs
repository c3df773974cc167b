/// <summary>
/// Which prefab list SecondaryLightning picks from: Direction prefabs, else Medium ones.
/// </summary>
public enum LightningType {
	Direction,
	Medium
}
