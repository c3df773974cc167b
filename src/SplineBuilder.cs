/*
 * Holds control points for a Catmull-Rom spline and evaluates positions along it with Interp. A
 * total length is kept separately as the sum of straight distances between points.
 */
using UnityEngine;

public class SplineBuilder{
	public int curPoint;
	public Vector3 [] pts;
	float totalDist;
	bool isLooped;

	public SplineBuilder(params Vector3[] pts){
		this.pts = new Vector3[pts.Length];
		for (int i = 0; i < pts.Length; i++){
			this.pts[i] = pts[i];
		}
	}

	public void setIsLooped(bool loop){
		isLooped = loop;
	}

	public void calculateTotalDistance(){
		totalDist = 0;
		for(int i=0; i<pts.Length; i++){
			// With 5 points, a looped spline sums segments 0-1, 1-2 and 2-3, while an open one
			// sums 1-2, 2-3 and 3-4.
			if (isLooped && i > pts.Length-3){
				continue;
			}else if (!isLooped && (i == 0 || i > pts.Length-2)){
				continue;
			}
			totalDist += Vector3.Distance(pts[i], pts[i+1]);
		}
	}

	public void setSplinePoints(params Vector3[] pts){
		this.pts = new Vector3[pts.Length];
		for (int i = 0; i < pts.Length; i++){
			this.pts[i] = pts[i];
		}
	}

	public Vector3 Interp(float t){
		int numSections = pts.Length - 3;
		// t from 0 to 1 is spread over Length-3 sections, so at least 4 points are needed. With 6
		// points, t=0.5 gives section 1 with u=0.5, and t=1 stays in the last section with u=1.
		curPoint = Mathf.Min(Mathf.FloorToInt(t * (float) numSections), numSections - 1);
		float u = t *  (float)numSections - (float)curPoint;
		 
		Vector3 a = pts[curPoint];
		Vector3 b = pts[curPoint + 1];
		Vector3 c = pts[curPoint + 2];
		Vector3 d = pts[curPoint + 3];
		
		// Uniform Catmull-Rom form: the result is b at u=0 and c at u=1, so a and d only shape the
		// tangents.
		return .5f * (
			(-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b
			);
	}
	
	public float getTotalDistanc(){
		return totalDist;
	}
}
