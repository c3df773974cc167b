using UnityEngine;

/// <summary>
/// What LineRenderer2D and Custom_LineRenderer share: their CustomLineVertex list and the strip
/// mesh built from it into the MeshFilter.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class CustomLineMesh : MonoBehaviour {

	protected CustomLineVertex[] vertices = new CustomLineVertex[1];
	protected int vertexCount = 0;
	protected Mesh m_Mesh;

	protected void Awake () {
		m_Mesh = new Mesh();
		GetComponent<MeshFilter>().sharedMesh = m_Mesh;
	}

	/// <summary>
	/// Starts a new line of count fresh vertices (white, width 1); the old line is gone until the
	/// next UpdateMesh. One spare vertex past the count takes the UVs LaserCut sets there.
	/// </summary>
	public void SetVertexCount (int count) {
		vertexCount = count;
		vertices = new CustomLineVertex[count + 1];
		for(int i = 0; i < vertices.Length; i++)
			vertices[i] = new CustomLineVertex();
		m_Mesh.Clear();
	}

	public void SetPosition (int index, Vector3 position) {
		vertices[index].position = position;
	}

	// direction of the line at vertex i, from its neighbours
	protected Vector3 tangentAt (int i, bool closed) {
		int prev = i - 1;
		int next = i + 1;
		if(closed) {
			prev = (i + vertexCount - 1) % vertexCount;
			next = (i + 1) % vertexCount;
		} else {
			if(prev < 0)
				prev = 0;
			if(next >= vertexCount)
				next = vertexCount - 1;
		}
		return vertices[next].position - vertices[prev].position;
	}

	/// <summary>
	/// Two mesh vertices per line vertex, half its width to each side along sides[i] (UVsA on the
	/// minus side, UVsB on the plus side); closed joins the last vertex back to the first.
	/// </summary>
	protected void buildStrip (Vector3[] sides, bool closed) {
		int pairs = vertexCount;
		if(closed && vertexCount > 2)
			pairs = vertexCount + 1;

		Vector3[] meshVertices = new Vector3[pairs * 2];
		Color[] colors = new Color[pairs * 2];
		Vector2[] uvs = new Vector2[pairs * 2];
		for(int p = 0; p < pairs; p++) {
			int i = p % vertexCount;
			CustomLineVertex v = vertices[i];
			Vector3 side = sides[i].normalized * (v.width * 0.5f);
			meshVertices[p * 2] = v.position - side;
			meshVertices[p * 2 + 1] = v.position + side;
			colors[p * 2] = v.color;
			colors[p * 2 + 1] = v.color;
			uvs[p * 2] = v.UVsA;
			uvs[p * 2 + 1] = v.UVsB;
		}

		int[] triangles = new int[Mathf.Max(pairs - 1, 0) * 6];
		for(int s = 0; s < pairs - 1; s++) {
			triangles[s * 6] = s * 2;
			triangles[s * 6 + 1] = s * 2 + 2;
			triangles[s * 6 + 2] = s * 2 + 1;
			triangles[s * 6 + 3] = s * 2 + 1;
			triangles[s * 6 + 4] = s * 2 + 2;
			triangles[s * 6 + 5] = s * 2 + 3;
		}

		m_Mesh.Clear();
		m_Mesh.vertices = meshVertices;
		m_Mesh.uv = uvs;
		m_Mesh.colors = colors;
		m_Mesh.SetTriangles(triangles, 0);
		m_Mesh.RecalculateBounds();
	}
}
