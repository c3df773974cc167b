/*
 * Runs a circular cut with a Laser. prepareLaser aims the rootX and rootY pivots at the start of
 * the circle, and FixedUpdate eases them there and then calls startLaserCut. From then on a
 * tracking point travels a circle of cutRadius, the aim follows it, and line2D draws the arc cut
 * so far. Time advances only while the laser has sent damageOn, and when the circle closes every
 * OnLaserDone target gets fcExucuteFunctions.
 */
using UnityEngine;

public class LaserCut : MonoBehaviour {
	public Transform parentLaserDeviceModelRot;
	
	private Vector3 laserRotationX = Vector3.zero, laserRotationY = Vector3.zero;
	
	public Laser laser;
	
	public Transform startPointLaser;
	
	public Transform rootX, rootY, middle, trackingPoint;
	
	public float cutRadius = 1.0f;

	private bool isCutting = false, canCutting = false;
	private float startTime;
	public float cutTime = 5.0f;
	private float angle;
	
	private float pos01 = 0.0f;
	public AnimationCurve positionByTimeCurve;

	public int pointCount = 50;
	public LineRenderer2D line2D;

	public Transform[] OnLaserDone = new Transform[0];
	private Renderer laserCutRenderer;
	private Color matOriColor;
	
	public MeshCollider raycastNeedCollider;

	
	private bool prepareRotation = false;
	
	void Start() {
		laserCutRenderer = line2D.GetComponent<Renderer>();
		// The original tint is cached so that each new cut restores it.
		matOriColor = laserCutRenderer.material.GetColor("_TintColor");
	}
	
	public void prepareLaser() {
		if(isPaused)
			return;
		
		setTrackingPointByTime(0.0f);	// set to start pos
		
		calculateLaserDeviceTargetRotation();
		
		prepareRotation = true;
		
		isCutting = false;
	}
	
	private bool isPaused = false;
	private float pausedTime;

	public PlayAudio laserCutSound;
	
	public void startLaserCut() {
		if(isPaused)
			return;
		
		prepareRotation = false;
		
		if(isCutting)
			return;
		
		// ENABLE RAYCAST
		raycastNeedCollider.enabled = true;
		
		// activate graphical beam
		laserCutRenderer.enabled = true;
		laserCutRenderer.material.SetColor("_TintColor", matOriColor);
		
		isCutting = true;
		startTime = Time.time;
		laser.setLaserOn();

		line2D.isCircle = false;
		
		pos01 = 0.0f;

        if (laserCutSound)
            laserCutSound.enableAudio();

    }

    public void pauseLaserCut() {
		if(isPaused)
			return;
		
		isPaused = true;
		// Stores the elapsed time as a negative value, which resumeLaserCut adds to the current
		// time. A cut started at 10 s, paused at 12 s and resumed at 20 s continues from 2 s.
		pausedTime = startTime - Time.time;
		
		laser.setLaserOff();

        if (laserCutSound)
            laserCutSound.disableAudio();
    }
	
	public void resumeLaserCut() {
		if(isPaused == false)
			return;
		
		isPaused = false;
		
		// While the device is still aiming, only the pause flag is cleared, and FixedUpdate starts
		// the cut once the aim settles.
		if(!prepareRotation) {
			startTime = Time.time + pausedTime;
			
			laser.setLaserOn();

            if (laserCutSound)
                laserCutSound.enableAudio();
        }
	}
	
	public void stopLaserCut() {
		isCutting = false;
		
		raycastNeedCollider.enabled = false;
		
		laser.setLaserOff();

        if (laserCutSound)
            laserCutSound.disableAudio();
    }
	
	public void damageOn() {
		canCutting = true;
	}
	
	public void damageOff() {
		canCutting = false;
	}
	
	// cutting laser time calculation
	private void calculateTrackingPoint() {
		float tDelta = Time.time - startTime;
		
		setTrackingPointByTime(tDelta);
		
		// do the root parents move...
		calculateLaserDeviceTargetRotation();
		
		rotateWithLaserDevice();
	}
	
	// sets the tracking point to laser cut time
	private void setTrackingPointByTime(float currentTime) {
		// Lerp clamps pos01 to 0..1. With cutTime 5 and 2.5 s elapsed, pos01 is 0.5; a linear
		// curve then gives angle π and puts the point at (-cutRadius, 0).
		pos01 = Mathf.Lerp(0, 1, currentTime / cutTime);
		angle = Mathf.Clamp(positionByTimeCurve.Evaluate(pos01)*2, 0, 2) * Mathf.PI;
		float x = Mathf.Cos( angle ) * cutRadius;
		float y = Mathf.Sin( angle ) * cutRadius;
		trackingPoint.localPosition = new Vector3(x, y, 0);
		
	}
	
	// calculates the laser device target rotation (rootX & rootY)
	private void calculateLaserDeviceTargetRotation() {
		if(rootX == null || rootY == null)
			return;
		
		// first y root, the Laser_RootY target rotation
		Vector3 toTargetLocal = (trackingPoint.position - rootY.position) - (startPointLaser.position - rootY.position);
		laserRotationY = (new Vector3(0, Quaternion.LookRotation(toTargetLocal).eulerAngles.y, 0)) - (new Vector3(0, parentLaserDeviceModelRot.eulerAngles.y, 0));
		
		
		Vector3 toTargetLocalX = (trackingPoint.position - rootX.position) - (startPointLaser.position - rootX.position);
		laserRotationX = (new Vector3(Quaternion.LookRotation(toTargetLocalX).eulerAngles.x, 0, 0)) - (new Vector3(parentLaserDeviceModelRot.eulerAngles.x, 0, 0));
		
		
	}
	
	private void rotateWithLaserDevice() {
		rootX.localRotation = Quaternion.Euler(laserRotationX);
		rootY.localRotation = Quaternion.Euler(laserRotationY);
	}
	
	void FixedUpdate() {
		if(isPaused)
			return;
		
		if(rootX == null || rootY == null)
			return;
		
		if(prepareRotation) {
			calculateLaserDeviceTargetRotation();
			// A factor of fixedDeltaTime closes a fixed fraction of the remaining angle each step.
			// The 0.999999 dot test decides when the aim is close enough to start cutting.
			rootX.localRotation = Quaternion.Lerp(rootX.localRotation, Quaternion.Euler(laserRotationX), Time.fixedDeltaTime);
			rootY.localRotation = Quaternion.Lerp(rootY.localRotation, Quaternion.Euler(laserRotationY), Time.fixedDeltaTime);
			
			float minDot = 0.999999f;
			if(Mathf.Abs(Quaternion.Dot(rootX.localRotation, Quaternion.Euler(laserRotationX))) >= minDot && Mathf.Abs(Quaternion.Dot(rootY.localRotation, Quaternion.Euler(laserRotationY))) >= minDot) {
				startLaserCut();
			}
		}
		else
		if(isCutting) {
			if(!canCutting) {
				// Pushing startTime forward freezes the elapsed time while the beam is off this
				// object.
				startTime += Time.fixedDeltaTime;
			}
			else {
				
				calculateTrackingPoint(); // also does the rotation
				
				// With pointCount 50 and the curve at 0.5 this gives 26 circle vertices from angle
				// 0 to π. At the end it gives 51, so the last vertex repeats the first and closes
				// the circle.
				int vertexCount = (int)Mathf.Lerp(0, pointCount, positionByTimeCurve.Evaluate(pos01));
				vertexCount += 1;
				
					if(pos01 < 1.0f) {
						// close with the point from the laser
						line2D.SetVertexCount(vertexCount+1);
						line2D.SetPosition(vertexCount, trackingPoint.localPosition);
						line2D.SetColor(0, new Color(1,1,1,0));
						line2D.SetColor(vertexCount, new Color(1,1,1,0));
					}
					else {
						// SNAP close TOGETHER WITH DONE
						line2D.SetVertexCount(vertexCount);
					}
					
					float r = this.cutRadius;
					for(int i=0;i<vertexCount;i++) {
						float t = ((float)i / (float)pointCount) * Mathf.PI * 2;
						line2D.SetPosition(i, new Vector3(Mathf.Cos( t ) * r, Mathf.Sin( t ) * r, 0));
					}
					
					if(pos01 >= 1.0f) {
						laserCutDone();
						
						line2D.isCircle = true;
					}
					
					for(int i=0;i<vertexCount+1;i++) {
						float uvCount = 0.25f;	// default 
						// The UVs form a triangle wave that repeats every quarter circle. With
						// pointCount 50, vertex 5 gives 0.1, which normalizes to 0.4 and yields u
						// 0.8. The trailing vertex uses pos01 instead.
						float calcuvi = ((float)i / (float)pointCount) % uvCount;
						
						if(vertexCount == i)
							calcuvi = pos01 % uvCount;
						
						// normalize to 0 - 1
						float uvi01 = calcuvi/uvCount;
						
						float uvtemp = 1.0f-Mathf.Abs(1.0f - uvi01*2.0f);
						line2D.setUVs(i, new Vector2(uvtemp, 0), new Vector2(uvtemp, 1));
					}
					
					line2D.UpdateMesh();
           
			}
		}
	}
	
	private void laserCutDone() {
		stopLaserCut();
		
		for(int i=0;i<OnLaserDone.Length;i++) {
			if(OnLaserDone[i])
				OnLaserDone[i].SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
		}
	}
}
