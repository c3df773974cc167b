using UnityEngine;

/// <summary>
/// A line (positions in this object's local space) drawn as a strip that turns its face to a
/// camera; the texture runs once along its length.
/// </summary>
public class Custom_LineRenderer : CustomLineMesh {

	public void UpdateMesh (Camera cam) {
		Vector3 camPosition = transform.InverseTransformPoint(cam.transform.position);
		Vector3[] sides = new Vector3[vertexCount];
		for(int i = 0; i < vertexCount; i++) {
			sides[i] = Vector3.Cross(tangentAt(i, false), camPosition - vertices[i].position);

			float u = 0;
			if(vertexCount > 1)
				u = (float)i / (vertexCount - 1);
			vertices[i].UVsA = new Vector2(u, 0);
			vertices[i].UVsB = new Vector2(u, 1);
		}
		buildStrip(sides, false);
	}
}
