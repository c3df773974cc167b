using UnityEngine;

public class LaserCutInside : MonoBehaviour {
	//	File that gets called after user cut has been done on LaserCut.cs on OnLaserDone
	//		[to calculate the laser circle line filled with light]

	public LineRenderer2D[] lines = new LineRenderer2D[0];

	public int[] pointCount = new int[0];

	public float[] lRadius = new float[0];

	
	/// <summary>
	/// pointCount and lRadius are read by the same index as lines, so they must be at least as
	/// long.
	/// </summary>
	void fcExucuteFunctions() {
		for(int i=0;i<lines.Length;i++) {
			// for all beamCircles
			if(lines[i]) {
				lines[i].SetVertexCount(pointCount[i]);
				for(int n=0;n<pointCount[i];n++) {
					float t = ((float)n / (float)pointCount[i]) * Mathf.PI * 2;
					
					// set position
					lines[i].SetPosition(n, new Vector3(Mathf.Cos( t ) * lRadius[i], Mathf.Sin( t ) * lRadius[i], 0));
					
					// set uv
					float uvCount = 0.25f;	// default 
					// Same quarter-turn triangle wave UV as LaserCut, so the filled rings match
					// the cut line.
					float calcuvi = ((float)n / (float)pointCount[i]) % uvCount;
					
					// normalize to 0 - 1
					float uvi01 = calcuvi/uvCount;
					float uvtemp = 1.0f-Mathf.Abs(1.0f - uvi01*2.0f);
					lines[i].setUVs(n, new Vector2(uvtemp, 0), new Vector2(uvtemp, 1));
				}
				
				lines[i].UpdateMesh();
			}
		}
	}
}
