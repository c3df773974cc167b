/*
 * Serializable per-vertex data for a custom line: position, color, width and two UV pairs.
 */
using UnityEngine;

[System.Serializable]
public class CustomLineVertex
{
    public Vector3 position = Vector3.zero;
    public Color color = Color.white;
    public float width = 1.0f;
	public Vector2 UVsA = Vector2.zero;
	public Vector2 UVsB = Vector2.zero;
}
