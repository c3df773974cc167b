using UnityEngine;

/// <summary>
/// A line drawn flat in this object's local XY plane, with colours and UVs set per vertex.
/// </summary>
public class LineRenderer2D : CustomLineMesh {

	public bool isCircle = false;

	public void SetColor (int index, Color color) {
		vertices[index].color = color;
	}

	public void setUVs (int index, Vector2 uvA, Vector2 uvB) {
		vertices[index].UVsA = uvA;
		vertices[index].UVsB = uvB;
	}

	// the strip widens in the XY plane, square to the line; isCircle closes the loop
	public void UpdateMesh () {
		Vector3[] sides = new Vector3[vertexCount];
		for(int i = 0; i < vertexCount; i++)
			sides[i] = Vector3.Cross(Vector3.forward, tangentAt(i, isCircle));
		buildStrip(sides, isCircle);
	}
}
