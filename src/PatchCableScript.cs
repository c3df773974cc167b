/*
 * Builds and updates a tube mesh for a patch cable whose two ends can be plugged into rack sockets
 * or left hanging. Five control points in curvePoints describe the cable. posAPlugged fills
 * indices 0 and 1, posBPlugged fills 3 and 4, posCableHanging fills the loose end and index 2 when
 * only one end is plugged, and UpdateMesh sets index 2 itself when both are. UpdateMesh samples a
 * Catmull-Rom curve through these points with Interp and wraps rings of vertices around each
 * sample. Plug state and socket IDs go to PlayerPrefs, and loading replays the same positioning
 * calls before rebuilding the mesh.
 */
using UnityEngine;

public class PatchCableScript : MonoBehaviour {

	private SocketCable socketIn;
	private SocketCable socketOut;

	public bool isStatic;
	public Transform pointA;
	public Transform pointB;
	public float hangZOffset = 0.25f;
	public MeshFilter cableMeshFilter;
	public Transform staticModel;

	public Transform cableRoot;
	public Transform cableItem;
	public Transform cableTerminationA;
	public Transform cableTerminationB;

	/// <summary>
	/// Sets how far a loose end hangs, and the distance at which UpdateMesh reaches its lowest
	/// detail and no sag.
	/// </summary>
	public float minCableLength;

	public float cableRadius = 0.1f;

	/// <summary>
	/// Vertices per quarter circle of each ring. UpdateMesh raises values below 1 to 1.
	/// </summary>
	public int cableRoundQuality = 1;
	public Vector2 cableModelQuality = new Vector2(5f, 20f); // quality based on cable length - x value for big and y value for small distance bettween points
	public Color l_color = Color.white;

	public bool isPluggedA;
	public bool isPluggedB;

	public Mesh m_Mesh;
	private int[] m_Indices;
	private Vector2[] m_UVs;
	/// <summary>
	/// Built from the local positions of pointA and pointB. Indices 0 and 4 only shape the end
	/// tangents, and the drawn curve runs from index 1 through 2 to 3.
	/// </summary>
	private Vector3[] curvePoints = new Vector3[5];

	public RackScript desiredRack;
	public Transform desiredPointA;
	public Transform desiredPointB;

	/// <summary>
	/// Index into desiredRack.sockets for end A. -1 means no socket, and setPoints then falls back
	/// to desiredPointA.
	/// </summary>
	public int desiredPointAID = -1;
	public int desiredPointBID = -1;

	public GameObject itemRoot;

	public string idX;
	public string idY;
	public string idZ;

	/// <summary>
	/// The local position components form the PlayerPrefs key prefix, so two cables at the same
	/// local position in the same scene share saved values.
	/// </summary>
	void Awake () {
		idX = transform.localPosition.x.ToString("");
		idY = transform.localPosition.y.ToString("");
		idZ = transform.localPosition.z.ToString("");
		createEmptyMesh ();
	}

	/// <summary>
	/// Reuses a mesh already on the filter, or else creates one and assigns it, so UpdateMesh has a
	/// mesh to fill.
	/// </summary>
	public void createEmptyMesh () {
		if(!m_Mesh) {
			// Create and set the mesh
			if(cableMeshFilter.sharedMesh) {
				m_Mesh = cableMeshFilter.sharedMesh;
			} else {
				m_Mesh = new Mesh();
				cableMeshFilter.sharedMesh = m_Mesh;
			}
		}
	}

	/// <summary>
	/// true reparents cableRoot under the rack, resets its local rotation and makes this object's
	/// Rigidbody kinematic. false returns cableRoot under cableItem. The cable body and
	/// terminations are shown exactly when itemRoot is hidden.
	/// </summary>
	public void setCableActive (bool newStatus, Transform rack) {
		if (newStatus) {
			cableRoot.transform.parent = rack;
			cableRoot.transform.localRotation = Quaternion.identity;
			Rigidbody rgbdy;
			if ((rgbdy = GetComponent(typeof(Rigidbody)) as Rigidbody)){
				rgbdy.isKinematic = true;
			}
		} else {
			cableRoot.transform.parent = cableItem;
		}
		cableRoot.gameObject.SetActive (newStatus);
		if (itemRoot) {
			itemRoot.SetActive (!newStatus);
		}
		if (cableTerminationA) {
			cableTerminationA.gameObject.SetActive(newStatus);
		}
		if (cableTerminationB) {
			cableTerminationB.gameObject.SetActive(newStatus);
		}
	}

	public void plugConnectorA (bool newStatus, Transform targetPoint) {
		plugConnector (newStatus, targetPoint, ref isPluggedA, isPluggedB, pointA, pointB);
		if (newStatus) {
			posAPlugged();
			posCableHanging();
		}
		// If A was plugged while B was already in, the hanging call above did nothing and this
		// lays B. If A was pulled out, B is relaid and the cable now hangs from B.
		if (isPluggedB) {
			posBPlugged();
			posCableHanging();
		}
		// With neither end plugged, the mesh is left as it was.
		if (isPluggedA || isPluggedB) {
			UpdateMesh();
		}
	}

	public void plugConnectorB (bool newStatus, Transform targetPoint) {
		plugConnector (newStatus, targetPoint, ref isPluggedB, isPluggedA, pointB, pointA);
		if (newStatus) {
			posBPlugged();
			posCableHanging();
		}
		if (isPluggedA) {
			posAPlugged();
			posCableHanging();
		}
		if (isPluggedA || isPluggedB) {
			UpdateMesh();
		}
	}

	/// <summary>
	/// Index 0 sits 1 unit along +z from the socket, so the curve leaves end A heading -z. The
	/// termination is offset 0.023 along z and turned 90 degrees about x.
	/// </summary>
	public void posAPlugged () {
		curvePoints [0] = pointA.localPosition + new Vector3 (0f, 0f, 1f);
		curvePoints [1] = pointA.localPosition;

		if (cableTerminationA) {
			cableTerminationA.localPosition = pointA.localPosition + new Vector3 (0f, 0f, 0.023f);
			cableTerminationA.localEulerAngles = new Vector3 (90f, 0f, 0f);
		}
	}

	/// <summary>
	/// Mirrors posAPlugged. Index 4 lies 1 unit toward -z from pointB to set the end tangent.
	/// </summary>
	public void posBPlugged () {
		curvePoints [3] = pointB.localPosition;
		curvePoints [4] = pointB.localPosition - new Vector3 (0f, 0f, 1f);

		if (cableTerminationB) {
			cableTerminationB.localPosition = pointB.localPosition - new Vector3 (0f, 0f, 0.023f);
			cableTerminationB.localEulerAngles = new Vector3 (90f, 180f, 0f);
		}
	}

	/// <summary>
	/// The plugged end's points must be set first, as the plug methods and fcLoadGame do. With
	/// minCableLength 1, a loose end A hangs 0.8 below pointB, shifted hangZOffset along z, with
	/// index 2 at 0.3 below. A loose B mirrors this from pointA with negated z offsets.
	/// </summary>
	private void posCableHanging () {
		if (!isPluggedA) {
			curvePoints [2] = pointB.localPosition + new Vector3 (0f, -minCableLength * 0.3f, hangZOffset - 0.05f);
			curvePoints [0] = pointB.localPosition + new Vector3 (0f, -minCableLength * 0.75f, hangZOffset);
			curvePoints [1] = pointB.localPosition + new Vector3 (0f, -minCableLength * 0.8f, hangZOffset);
			if (cableTerminationA) {
				cableTerminationA.localPosition = curvePoints [1] + new Vector3 (0f, 0.01f, -0.001f);
				cableTerminationA.localEulerAngles = new Vector3 (-2.8f, 0f, 180f);
			}
		} else if (!isPluggedB) {
			curvePoints [2] = pointA.localPosition + new Vector3 (0f, -minCableLength * 0.3f, -hangZOffset + 0.05f);
			curvePoints [3] = pointA.localPosition + new Vector3 (0f, -minCableLength * 0.75f, -hangZOffset);
			curvePoints [4] = pointA.localPosition + new Vector3 (0f, -minCableLength * 0.8f, -hangZOffset);
			if (cableTerminationB) {
				cableTerminationB.localPosition = curvePoints [3] + new Vector3 (0f, 0.01f, 0.001f);
				cableTerminationB.localEulerAngles = new Vector3 (2.8f, 0f, 180f);
			}
		}
	}

	/// <summary>
	/// Acts only on a real toggle. It writes through the ref flag and snaps t_point to the target's
	/// world position, so repeating the same status does nothing.
	/// </summary>
	private void plugConnector (bool newStatus, Transform targetPoint, ref bool t_isPlugged, bool t_isOtherPlugged, Transform t_point, Transform t_otherPoint) {
		print("unplug pre false "+Time.time);
			if (newStatus) {
				if (!t_isPlugged) {
					t_isPlugged = true;
					t_point.position = targetPoint.position;
				}
			} else {
				if (t_isPlugged) {
					t_isPlugged = false;
					t_point.position = targetPoint.position;
				}
			}
	}

	public void UpdateMesh () {
		float t_dist = Vector3.Distance(pointA.position, pointB.position);
		// Mathf.Lerp clamps its factor. With the default (5, 20): touching points give 20 samples,
		// half of minCableLength apart gives 12 (12.5 truncated), and minCableLength or more gives
		// 5.
		int quality = (int)(Mathf.Lerp(cableModelQuality.x, cableModelQuality.y, 1f - (t_dist / minCableLength)));

		if (cableRoundQuality < 1) {
			cableRoundQuality = 1;
		}
		// Fewer than two samples cannot form a segment, so the previous mesh is kept.
		if (quality < 2) {
			return;
		}
		// With both ends in, the middle point is the midpoint of the ends, sagged in y by 0.5 when
		// the points coincide, 0.25 at half of minCableLength, and nothing at or beyond it.
		if (isPluggedA && isPluggedB) {
			curvePoints[2] = Vector3.Lerp(curvePoints [1], curvePoints [3], 0.5f);
			curvePoints[2] -= Vector3.Lerp(Vector3.zero, new Vector3(0f, 0.5f, 0f), 1f - (t_dist / minCableLength));
		}

		m_Mesh.Clear ();

		// Each ring has 4 * cableRoundQuality + 1 vertices, and the extra one repeats the first so
		// the UVs can wrap. With cableRoundQuality 1 and 12 samples that makes 60 vertices.
		Vector3[] l_vertices = new Vector3[((cableRoundQuality * 4) + 1) * quality];
		Vector3[] l_normals = new Vector3[((cableRoundQuality * 4) + 1) * quality];
		int[] l_triangles = new int[(quality - 1) * 6 * (cableRoundQuality * 4 + 1)];

		m_UVs = new Vector2[((cableRoundQuality * 4) + 1) * quality];

		Color[] l_colors = new Color[((cableRoundQuality * 4) + 1) * quality];

		// quality is at least 2 here, so the divisor below is non-zero and t runs evenly from 0 to
		// 1.
		Vector3[] interpCurvePoints = new Vector3[quality];
		for (int p = 0; p < interpCurvePoints.Length; p++) {
			interpCurvePoints [p] = Interp ((float)p / (float)(interpCurvePoints.Length - 1));
		}

		for (int j = 0; j < quality; j++) {
			// A quarter turn split into cableRoundQuality steps. Each step's angle places one
			// vertex in each of the four quarters of the ring.
			float t_stepAngle = Mathf.PI/ (cableRoundQuality*2);
			float t_z = 0f;
			float t_y = 1f;
			Vector3 t_dirA = Vector3.zero;
			// End rings keep t_y 1 and t_z 0, so they stay flat in the x-y plane facing the
			// sockets along z. Interior rings tilt toward the next sample.
			if (j == 0) {
				t_dirA = curvePoints [1] - curvePoints [0];
			} else {
				if (j + 1 == quality)  {
					t_dirA = curvePoints [4] - curvePoints [3];
				} else {
					t_dirA = interpCurvePoints [j + 1] - interpCurvePoints [j];
					// Angle of the segment in the y-z plane. It is skipped when either component
					// is zero, which leaves the ring untilted.
					if (t_dirA.z != 0 && t_dirA.y != 0) {
						float angle = Mathf.Atan (t_dirA.y / t_dirA.z);
						t_z = Mathf.Sin (angle);
						t_y = Mathf.Cos (angle);
					}
				}
			}
			for (int i = 0; i < cableRoundQuality; i++) {
				float t_x = Mathf.Sin (t_stepAngle * i) * cableRadius;
				float t_y2 = Mathf.Cos (t_stepAngle * i) * cableRadius;
				// n is vertex i of ring j, and the other three quarters follow at offsets of one,
				// two and three times cableRoundQuality.
				int n = ((cableRoundQuality * 4) + 1) * j + i;

				if (t_dirA.y > 0) {
					l_vertices [n] = new Vector3 (interpCurvePoints [j].x + t_y2, interpCurvePoints [j].y + t_x * t_y, interpCurvePoints [j].z - t_z * t_x);
					l_vertices [n + (cableRoundQuality * 1)] = new Vector3 (interpCurvePoints [j].x - t_x, interpCurvePoints [j].y + t_y2 * t_y, interpCurvePoints [j].z - t_z * t_y2);
					l_vertices [n + (cableRoundQuality * 2)] = new Vector3 (interpCurvePoints [j].x - t_y2, interpCurvePoints [j].y - t_x * t_y, interpCurvePoints [j].z + t_z * t_x);
					l_vertices [n + (cableRoundQuality * 3)] = new Vector3 (interpCurvePoints [j].x + t_x, interpCurvePoints [j].y - t_y2 * t_y, interpCurvePoints [j].z + t_z * t_y2);
				} else {
					l_vertices [n] = new Vector3 (interpCurvePoints [j].x + t_y2, interpCurvePoints [j].y + t_x * t_y, interpCurvePoints [j].z - t_z * t_x);
					l_vertices [n + (cableRoundQuality * 1)] = new Vector3 (interpCurvePoints [j].x - t_x, interpCurvePoints [j].y + t_y2 * t_y, interpCurvePoints [j].z - t_z * t_y2);
					l_vertices [n + (cableRoundQuality * 2)] = new Vector3 (interpCurvePoints [j].x - t_y2, interpCurvePoints [j].y - t_x * t_y, interpCurvePoints [j].z + t_z * t_x);
					l_vertices [n + (cableRoundQuality * 3)] = new Vector3 (interpCurvePoints [j].x + t_x, interpCurvePoints [j].y - t_y2 * t_y, interpCurvePoints [j].z + t_z * t_y2);
				}
			}
			// The closing vertex copies the ring's first vertex.
			l_vertices [((4 * cableRoundQuality) + 1) * j + (4 * cableRoundQuality)] = l_vertices[((cableRoundQuality * 4) + 1) * j];
		}
		// Neighbouring rings are joined by ringSize quads of two triangles each, written six
		// indices at a time from ringStart * 6. The last quad is written after the inner loop,
		// with i at ringSize - 1.
		for (int j = 0; j < quality-1; j++) {
			int t_ringSize = (cableRoundQuality * 4) + 1;
			int t_ringStart = j * t_ringSize;
			int i = 0;
			for (; i < t_ringSize-1; i++) {
				l_triangles [(t_ringStart * 6) + i * 6 + 0] = t_ringStart + i;
				l_triangles [(t_ringStart * 6) + i * 6 + 2] = t_ringStart + i + 1;
				l_triangles [(t_ringStart * 6) + i * 6 + 1] = t_ringStart + i + t_ringSize;
				l_triangles [(t_ringStart * 6) + i * 6 + 3] = t_ringStart + i + t_ringSize;
				l_triangles [(t_ringStart * 6) + i * 6 + 5] = t_ringStart + i + 1;
				l_triangles [(t_ringStart * 6) + i * 6 + 4] = t_ringStart + i + 1 + t_ringSize;
			}
			l_triangles [(t_ringStart * 6) + i * 6 + 0] = t_ringStart + i;
			l_triangles [(t_ringStart * 6) + i * 6 + 2] = t_ringStart + i + 1;
			l_triangles [(t_ringStart * 6) + i * 6 + 1] = t_ringStart + (t_ringSize-1) + t_ringSize;
			l_triangles [(t_ringStart * 6) + i * 6 + 3] = t_ringStart + i + t_ringSize;
			l_triangles [(t_ringStart * 6) + i * 6 + 5] = t_ringStart + i + 1;
			l_triangles [(t_ringStart * 6) + i * 6 + 4] = t_ringStart + t_ringSize;
		}

		for (int j = 0; j < quality; j++) {
			int t_ringSize = (cableRoundQuality * 4) + 1;
			int t_ringStart = j * t_ringSize;
			for (int i = 0; i < t_ringSize; i++) {
				// Every normal points along -z, whatever the vertex position.
				l_normals [t_ringStart + i] = new Vector3(0f, 0f, -1f);
			}
		}

		// A fresh random UV offset on each rebuild shifts the texture.
		float rndX = UnityEngine.Random.value;
		float rndY = UnityEngine.Random.value;
		for (int j = 0; j < quality; j++) {
			int t_ringSize = (cableRoundQuality * 4) + 1;
			int n = j * t_ringSize;
			for (int i = 0; i < t_ringSize; i++) {
				// u runs 0..1 along the cable and v runs 1..0 around the ring, both shifted by the
				// random offset.
				m_UVs [n + i] = new Vector3 ((float)j / (float)(quality -1) + rndX, 1f - ( (float)i / (float)(t_ringSize -1)) + rndY, 0f);
			}
		}

		m_Mesh.vertices = l_vertices;
		m_Mesh.normals = l_normals;
		m_Mesh.uv = m_UVs;
		// l_colors entries keep the default Color value.
		m_Mesh.colors = l_colors;
		m_Mesh.SetTriangles(l_triangles, 0);
		m_Mesh.RecalculateBounds();

	}

	/// <summary>
	/// Catmull-Rom interpolation over two sections. t below 0.5 uses points 0 to 3, and otherwise
	/// points 1 to 4. Worked values: t 0 returns curvePoints[1]; t 0.5 gives n 1, u 0 and returns
	/// curvePoints[2]; t 1 gives u 1 and returns curvePoints[3]. The Min stops t 1 from indexing
	/// past the array.
	/// </summary>
	private Vector3 Interp(float t)
	{
		int numSections = 2;

		int n = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);

		float u = t * numSections - n;

		Vector3 a = curvePoints[n + 0];
		Vector3 b = curvePoints[n + 1];
		Vector3 c = curvePoints[n + 2];
		Vector3 d = curvePoints[n + 3];

		return .5f * (
			(-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b
		);
	}

	/// <summary>
	/// For a cable with both ends plugged, this lays both ends at their sockets and relies on
	/// UpdateMesh to place the middle point.
	/// </summary>
	public void callSetAndCreatMesh () {
		setPoints ();
		posAPlugged();
		posBPlugged();
		UpdateMesh ();
	}

	/// <summary>
	/// Requires desiredRack, and also reparents the cable under the rack. A socket ID takes
	/// priority over an assigned desired point, and an end with neither keeps its position.
	/// </summary>
	private void setPoints () {
		setCableActive (true, desiredRack.transform);
		if (desiredPointAID > -1) {
			desiredPointA = desiredRack.sockets[desiredPointAID].pointForCable;
			pointA.position = desiredPointA.position;
		} else if (desiredPointA) {
			pointA.position = desiredPointA.position;
		}

		if (desiredPointBID > -1) {
			desiredPointB = desiredRack.sockets[desiredPointBID].pointForCable;
			pointB.position = desiredPointB.position;
		} else if (desiredPointB) {
			pointB.position = desiredPointB.position;
		}
	}

	/// <summary>
	/// Keys combine the scene name, the local position, the save point and a field name. Booleans
	/// go through MathfX.boolToInt.
	/// </summary>
	public void fcSaveGame (string _point) {
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isPluggedA", MathfX.boolToInt(isPluggedA));
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isPluggedB", MathfX.boolToInt(isPluggedB));
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "desiredPointAID", desiredPointAID);
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "desiredPointBID", desiredPointBID);
	}

	private void fcLoadGame (string _point) {
		isPluggedA = MathfX.intToBool(PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isPluggedA", MathfX.boolToInt(isPluggedA)));
		isPluggedB = MathfX.intToBool(PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isPluggedB", MathfX.boolToInt(isPluggedB)));
		desiredPointAID = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "desiredPointAID", desiredPointAID);
		desiredPointBID = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "desiredPointBID", desiredPointBID);
		// Static cables keep their scene setup. Others re-lay whichever ends were plugged, rebuild
		// the mesh and hide itemRoot, and with neither end plugged nothing is rebuilt.
		if (!isStatic) {
			if (isPluggedA && isPluggedB) {
				callSetAndCreatMesh();
				if (itemRoot) {
					itemRoot.SetActive (false);
				}
			} else if (isPluggedA) {
				setPoints ();
				posAPlugged();
				posCableHanging();
				UpdateMesh ();
				if (itemRoot) {
					itemRoot.SetActive (false);
				}
			} else if (isPluggedB) {
				setPoints ();
				posBPlugged ();
				posCableHanging();
				UpdateMesh ();
				if (itemRoot) {
					itemRoot.SetActive (false);
				}
			}
		}
	}
}
