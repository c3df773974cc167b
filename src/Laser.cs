/*
 * Draws a beam that grows at speed and bounces. Each frame, recalculateLaser raycasts along a
 * chain of LaserPoint segments that starts at startPoint, reflects off bounceTags surfaces, and
 * ends on energyTags, on any other tag, or at the bounce limit. updateMesh then lengthens the
 * segments and writes them into c_line. The chain persists between frames, while applyDamage and
 * setEnergyOnOff tell the object at the end of the chain when it is hit and when it is released.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
public Custom_LineRenderer c_line;
	public Transform startPoint;
	
	public int currBounceID;
	private bool directionChanged = false;
	public bool isRaycasting = false;

	public MakeParticlesEmit laserStartEffect, laserEndEffectWeld, laserEndEffectEnergy;
	public int maxBounceCount = 3;
	public int canRayCount = 0;
	private bool hardEnd = false;
	public float speed = 10;
	
	[System.Serializable]
	public class LaserPoint {
		public float currDist;
		public Vector3 bouncePos = Vector3.zero, bounceDir = Vector3.zero;
		public float totalDist = -1.0f;
	}

	public LaserPoint[] lPoint = new LaserPoint[1];
	private Vector3 lastPoint = Vector3.zero;
	
	private Transform damageToDevice;
	private Transform energyForDevice;

	public PlayAudio laserSound;
	public bool isEnergy = true, isDamage = true;
	public bool isStartEffect = true, isEndEffect = true;

	public string[] bounceTags = new string[0];
	public string[] energyTags = new string[0];

	void Start() {
		lPoint = new LaserPoint[1];
	}
	
	public void setLaserOn() {
		isRaycasting = true;

		if(isStartEffect)
			laserStartEffect.emitLoop(false);
        if (laserSound)
            laserSound.enableAudio();
    }
	
	public void setLaserOff() {
		isRaycasting = false;
		
		laserStartEffect.stopEmit();
		laserEndEffectWeld.stopEmit();
		laserEndEffectEnergy.stopEmit();
		applyDamage(null);
		setEnergyOnOff(null);
		c_line.SetVertexCount(0);
		// A single null entry makes the next recalculateLaser rebuild the chain from startPoint.
		lPoint = new LaserPoint[1];

        if (laserSound)
            laserSound.disableAudio();
    }
	
	void Update() {
		if(!isRaycasting)
			return;
		if(Time.timeScale == 0 || Time.deltaTime == 0)
			return;
		
		recalculateLaser();
		updateMesh();
	}
	
	// calculate the laser so far (call every frame)
	public void recalculateLaser() {
		// One ray per segment: the start segment plus up to maxBounceCount reflections.
		canRayCount = maxBounceCount + 1;
		hardEnd = false;
		bool energyEnd = false;
		
		directionChanged = false;
		
		if(lPoint[0] == null) {
			lPoint[0] = new LaserPoint();
			lPoint[0].bouncePos = startPoint.position;
			lPoint[0].bounceDir = startPoint.forward;
		} else
		if(lPoint[0].bouncePos != startPoint.position || lPoint[0].bounceDir != startPoint.forward) {
			lPoint[0].bouncePos = startPoint.position;
			lPoint[0].bounceDir = startPoint.forward;
		}
		
		currBounceID = 0;
		while(!directionChanged && canRayCount > 0) {
			RaycastHit hit;
			
			// The ray reaches one frame of growth past the current length, so a surface is found
			// just before the drawn beam would reach it.
			if(Physics.Raycast(lPoint[currBounceID].bouncePos, lPoint[currBounceID].bounceDir, out hit, lPoint[currBounceID].currDist + speed * Time.deltaTime)) {
				if(hit.transform.CompareTag("Player"))
					hit.transform.SendMessage("fcStartPlayerDamageOnce", 150.0f);
				
				// check if we bounced at all
				if(isStringInArray(hit.transform.tag, this.energyTags)) {
					energyEnd = true;
					canRayCount = 0;
				}
				else
				if(!isStringInArray(hit.transform.tag, this.bounceTags)) {
					hardEnd = true;
					canRayCount = 0;
				}
				else
				if(currBounceID == maxBounceCount) {
					hardEnd = true;
					canRayCount = 0;
				}
				
				Vector3 bounceDir = Vector3.Reflect(lPoint[currBounceID].bounceDir, hit.normal);
				
				// If a next segment already starts at this hit and has the reflected direction, it
				// is followed. Otherwise everything after this segment is dropped and the
				// calculation restarts on the shortened chain.
				if(lPoint.Length-1 > currBounceID) {
					// check if the bounce is still the same
					if(lPoint[currBounceID+1].bouncePos == hit.point && lPoint[currBounceID+1].bounceDir == bounceDir) {
						currBounceID++;
						canRayCount--;
						continue;
					}
					else {
						bool weldStay = false;
						bool energyStay = false;
						if(energyEnd)
							energyStay = true;
						else
						if(hardEnd)
							weldStay = true;
						
						lPoint = resetPoints(currBounceID, lPoint[currBounceID].bouncePos, hit.point, weldStay, energyStay);
						recalculateLaser();
						break;
					}
				}
				else {
					LaserPoint newBouncePoint = new LaserPoint();
					newBouncePoint.bouncePos = hit.point;
					newBouncePoint.bounceDir = bounceDir;
					lPoint = DynamicArray.AddItemToArray(lPoint, newBouncePoint);
					
					// Fixing totalDist lets addLaserDistance stop this segment at the hit and hand
					// the overflow to the new segment.
					lPoint[currBounceID].totalDist = Vector3.Distance(hit.point, lPoint[currBounceID].bouncePos);
					
					currBounceID++;
					canRayCount--;
				}
				
				
				if(hardEnd) {
					laserEndEffectWeld.transform.position = hit.point;
					laserEndEffectWeld.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
					
					applyDamage(hit.transform);
				}
				if(energyEnd) {
					laserEndEffectEnergy.transform.position = hit.point;
					// The append step has already advanced currBounceID, so currBounceID-1 is the
					// segment that struck the energy target, and the effect points along that
					// segment's direction.
					laserEndEffectEnergy.transform.rotation = Quaternion.FromToRotation(Vector3.forward, lPoint[currBounceID-1].bounceDir);
					
					setEnergyOnOff(hit.transform);
				}
			}
			else {
				// totalDist stays -1 until a hit, so this condition also holds for a segment that
				// never hit anything. The chain is then cut back to this segment, which sets
				// directionChanged and makes updateMesh draw the free end at lastPoint.
				if(lPoint[currBounceID].totalDist <= lPoint[currBounceID].currDist) {
					lPoint = resetPoints(currBounceID, lPoint[currBounceID].bouncePos, lPoint[currBounceID].bouncePos + (lPoint[currBounceID].bounceDir).normalized * (lPoint[currBounceID].currDist), false, false);				
				}
				
				lastPoint = lPoint[currBounceID].bouncePos + (lPoint[currBounceID].bounceDir).normalized * (lPoint[currBounceID].currDist);
				
				break;
			}
		}
	}
	
	private void updateMesh() {
		addLaserDistance();
		
		int lineLength = lPoint.Length;
		// An extra vertex for the free end at lastPoint is added when the chain did not end on a
		// hit or was just shortened.
		if(canRayCount > 0 || directionChanged)
			lineLength ++;
		
		c_line.SetVertexCount(lineLength);
		
		for(int i=0;i<lPoint.Length;i++) {
			c_line.SetPosition(i, c_line.transform.InverseTransformPoint(lPoint[i].bouncePos));
		}
		if(canRayCount > 0 || directionChanged)
			c_line.SetPosition(lPoint.Length, c_line.transform.InverseTransformPoint(lastPoint));
		
		c_line.UpdateMesh(Camera.main);
	}
	
	/// <summary>
	/// Keeps segments 0 to endID, shortens segment endID to the distance from bouncePos to endPos,
	/// and reopens it with totalDist -1. The kept entries are the same LaserPoint objects as in
	/// lPoint. Damage and energy each stay on only if their stay flag is set and the segment shrank
	/// by less than two frames of growth.
	/// </summary>
	public LaserPoint[] resetPoints(int endID, Vector3 bouncePos, Vector3 endPos, bool weldStay, bool energyStay) {
		float newDist = Vector3.Distance(bouncePos, endPos);
		
		directionChanged = true;
		
		LaserPoint[] newPoint = new LaserPoint[endID+1];
		for(int i=0;i<newPoint.Length;i++) {
			newPoint[i] = lPoint[i];
		}
		
		if(newDist + speed*Time.deltaTime*2 <= newPoint[endID].currDist || !weldStay)
			applyDamage(null);
        if (newDist + speed*Time.deltaTime*2 <= newPoint[endID].currDist || !energyStay)
			setEnergyOnOff(null);
        newPoint[endID].currDist = newDist;
		newPoint[endID].totalDist = -1.0f;
		
		lastPoint = lPoint[endID].bouncePos + (lPoint[endID].bounceDir) * (newDist);
		
		return newPoint;
	}
	
	private void addLaserDistance() {
		// Once the chain has ended on a hit, segment lengths stop growing.
		if(canRayCount <= 0)
			return;
		
		float newDist = speed * Time.deltaTime;
		
		for(int i=0;i<lPoint.Length;i++) {
			// With speed 10 and a 0.02 s frame the step is 0.2. A segment at 4.9 of a 5.0
			// totalDist reaches 5.1, and the next segment gets the extra 0.1 on top of its own 0.2
			// step in the same pass.
			if(lPoint[i].currDist < lPoint[i].totalDist || lPoint[i].totalDist == -1.0f) {
				lPoint[i].currDist += newDist;
				
				if(lPoint[i].currDist > lPoint[i].totalDist && lPoint[i].totalDist != -1.0f) {
					if(i==lPoint.Length-1)
						continue;	// needed for the last element, totalDist can not be -1 because it hit something
					
					lPoint[i+1].currDist += lPoint[i].currDist - lPoint[i].totalDist;
				}
			}
		}
	}
	
	/// <summary>
	/// Linear scan with ordinal string equality; an empty array matches nothing.
	/// </summary>
	private bool isStringInArray(string tag, string[] strArray) {
		for(int i=0;i<strArray.Length;i++) {
			if(strArray[i] == tag)
				return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Takes the transform being welded, or null to release. A new target gets damageOn before the
	/// previous one gets damageOff. With isDamage off, the early return leaves damageToDevice
	/// unchanged.
	/// </summary>
	private void applyDamage(Transform hit) {
		if(hit != null) {
			laserEndEffectEnergy.stopEmit();
			
			if(!isDamage)
				return;
			
			if(isEndEffect)
				laserEndEffectWeld.emitLoop(false);
			
			hit.SendMessage("damageOn", SendMessageOptions.DontRequireReceiver);
			
			if(damageToDevice != null && damageToDevice != hit)
				damageToDevice.SendMessage("damageOff", SendMessageOptions.DontRequireReceiver);
		}
		else {
			laserEndEffectWeld.stopEmit();
			
			if(damageToDevice)
				damageToDevice.SendMessage("damageOff", SendMessageOptions.DontRequireReceiver);
		}
		
		damageToDevice = hit;
	}
	
	/// <summary>
	/// Mirrors applyDamage for energy targets: a new hit stops the weld effect and sends energyOn
	/// and energyOff.
	/// </summary>
	private void setEnergyOnOff(Transform hit) {
		if(hit != null) {
			laserEndEffectWeld.stopEmit();
			
			if(!isEnergy)
				return;
			
			if(isEndEffect)
				laserEndEffectEnergy.emitLoop(false);
			
			hit.SendMessage("energyOn", SendMessageOptions.DontRequireReceiver);
			
			if(energyForDevice != null && energyForDevice != hit)
				energyForDevice.SendMessage("energyOff", SendMessageOptions.DontRequireReceiver);
		}
		else {
			laserEndEffectEnergy.stopEmit();
			
			if(energyForDevice)
				energyForDevice.SendMessage("energyOff", SendMessageOptions.DontRequireReceiver);
		}
		
		energyForDevice = hit;
	}
}
