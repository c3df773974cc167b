/*
 * Draws one lightning bolt as a LineRenderer running from this object to endPoint, animated
 * through a sprite sheet over lifeTime seconds. StartLightning resets the timer and activates the
 * object. While the bolt is alive, Update advances animationTime, rebuilds the geometry in
 * UpdateLength and the colour and frame in UpdateFrame, plays the burst particles once and
 * sphere-casts toward any tracked target. After lifeTime it destroys or deactivates itself and
 * turns its lights off. A looped bolt that stays active restarts once lifeTime plus a random
 * nextDelay has passed.
 */
using UnityEngine;

public class LightningSv2 : MonoBehaviour {
	
	private bool isAlive;
	private bool isLight;
	public bool isLooped=true;
	public bool destroyOnEnd=true;
	public bool deactivateOnEnd=true;
	public bool playerOnAwake;
	public Transform endPoint;
	public Transform endPointEndPosition;
	private Transform targetPointPosition;
	private Vector3 currEndPosition;
	public LineRenderer line;

	private int totalVertexCount;
	public float minDelayTime=1;
	public float maxDelayTime=1;
	private float nextDelay=1;
	[SerializeField]
	private Vector3[] points=new Vector3[0];
	/// <summary>
	/// tiltX and tiltY are the columns and rows of the sprite sheet, because UpdateFrame scales the
	/// texture to 1/tiltX by 1/tiltY.
	/// </summary>
	public int tiltX=1;
	public int tiltY=4;
	public float animationTime;
	public AnimationCurve animationCurve = new AnimationCurve( new Keyframe(0, 0), new Keyframe(1, 1) );
	public int vertexCount = 2;
	public float lifeTime = 0.3f;
	public float animationSpeed=1;
	public float maxAnimationWidth = 0.2f;
	float widthMultiplier=1;
	public float l_width=1;
	
	public Color lineColorStart;
	public Color lineColorEnd;
	/// <summary>
	/// Multiplies the alpha at the end of the line only.
	/// </summary>
	public float endAlpha=1;
	private float alpha;
	public float alphaSpeed;
	public AnimationCurve alphaCurve = new AnimationCurve( new Keyframe(0, 1), new Keyframe(1, 0) ); 
	
	public AnimationCurve animationCurveEndPosition = new AnimationCurve( new Keyframe(0, 0), new Keyframe(1, 1) );
	
	public ParticleSystem[] particles=new ParticleSystem[0];

	private bool bumEmitted;
	public FireLight m_lightNear;
	public FireLight m_lightFar;
	
	
	void Start () {
		// The line here is a straight two-point segment, filled in by getStartPoints.
		totalVertexCount = 2;
		line.SetVertexCount(totalVertexCount);

		if(playerOnAwake){
			StartLightning();
		}
	}
	void Update () {
		if(isAlive){
			animationTime +=Time.deltaTime*animationSpeed;
			UpdateLength();
			UpdateFrame();
			// Bursts fire once, on the first frame where animationTime reaches 0.01.
			if(!bumEmitted&&animationTime>=0.01f){
				emitBum();
			}
			fcDetectCollision(targetPointPosition);
		}else if(isLooped)
			animationTime +=Time.deltaTime*animationSpeed;
		else
			return;
		if(animationTime>lifeTime){
			isAlive=false;
			if(destroyOnEnd)
				Destroy(transform.gameObject);
			if(deactivateOnEnd)
				gameObject.SetActive(false);
			if(animationTime>lifeTime+nextDelay&&isLooped){
				StartLightning();
			}
		}
		
		// Runs in the same frame the bolt expires; later frames return early, or find isLight
		// cleared while a looped bolt waits to restart.
		if(isLight&&animationTime>lifeTime){
			isLight=false;
			if(m_lightFar)
				m_lightFar.disableLight();
			if(m_lightNear)
				m_lightNear.disableLight();

		}
	}
	public void UpdateLength () {
		if(targetPointPosition){
			endPoint.position=targetPointPosition.position;
		}

		currEndPosition=endPoint.position;
		if(endPointEndPosition){
			// The end drifts toward endPointEndPosition along the curve. For example, at
			// animationTime 0.15 with lifeTime 0.3, the curve is sampled at 0.5.
			currEndPosition=Vector3.Lerp(endPoint.position, endPointEndPosition.position,animationCurveEndPosition.Evaluate(animationTime/lifeTime));
		}
		if(m_lightFar){
			m_lightFar.posOffset=endPoint.localPosition*0.9f;
			m_lightFar.minPosOffset=endPoint.localPosition/2;
			// The range is twice the local length, clamped to 2..100. A length of 3 gives 6, and
			// 0.5 gives 2.
			m_lightFar.setLightRange(Mathf.Clamp(endPoint.localPosition.magnitude*2,2,100));
		}
		if(m_lightNear){
			m_lightNear.posOffset=endPoint.localPosition/4;
			m_lightNear.minPosOffset=Vector3.zero;
			m_lightNear.setLightRange(Mathf.Clamp(endPoint.localPosition.magnitude*2,2,100));
		}
		getStartPoints(totalVertexCount);
		// Width is half the bolt length. A length of 4 with the manager's multiplier of 1.7 gives
		// a width of 3.4.
		l_width=endPoint.localPosition.magnitude/2;
		line.SetWidth(l_width*widthMultiplier,l_width*widthMultiplier);
		for(var i=0;i<totalVertexCount;i++){
			line.SetPosition(i,points[i]);
		}
	}
	void UpdateFrame () {
		
		alpha = alphaCurve.Evaluate(Mathf.Lerp(0,1,animationTime/lifeTime)); //gets current alpha value from alpha curve
		var currentColor=Color.Lerp(lineColorStart,lineColorEnd,animationTime/lifeTime);
		var colorStart=new Color( currentColor.r, currentColor.g, currentColor.b, alpha);
		var colorEnd=new Color( currentColor.r, currentColor.g, currentColor.b, alpha*endAlpha );
		line.SetColors(colorStart, colorEnd);
		
		float value = animationCurve.Evaluate(Mathf.Lerp (0,1,animationTime/lifeTime));
		// Picks one of tiltX*tiltY frames. With tiltX 1 and tiltY 4, a value of 0.4 gives
		// round(1.2) = 1.
		int frame = Mathf.RoundToInt(value * (tiltX*tiltY-1));
		
		int framey = frame / tiltX;
		
		int framex;
		// Equal to frame minus framey*tiltX, which is the column. With tiltX 2, frame 5 gives row
		// 2 and column 5 % 4 = 1.
		if (framey != 0)
			framex = frame % (framey * tiltX);
		else
			framex = frame;
		
		line.material.mainTextureOffset = new Vector2 (1f/tiltX * (float)framex + 0.0001f,0.75f - 1f / tiltY * (float)framey);
		line.material.mainTextureScale = new Vector2 (1f / tiltX, 1f / tiltY);
	}
	private void getStartPoints(int count){
		points=new Vector3[count];
		for(var i=0;i<count;i++){
			// Points are spaced evenly from the local origin to the end in the line's space. The
			// divisor count-1 means count must be at least 2.
			points[i]=Vector3.Lerp(Vector3.zero,line.transform.InverseTransformPoint(currEndPosition),(float)i/(count-1));
		}	
	}
	public void AwakeLightning(Transform target){
		if(target.GetComponent<Rigidbody>()) {
			// Pushes the target away from the bolt's origin with an impulse of 6 to 8. Damage to
			// the Player is sent only when the target has a Rigidbody.
			target.GetComponent<Rigidbody>().AddForce((target.position - transform.position).normalized * Random.Range(6f, 8f), ForceMode.Impulse);
			if (target.CompareTag("Player")) {
				target.SendMessage("fcStartPlayerDamageOnce",150f);
			}
		}

		targetPointPosition=target;
		StartLightning();
	}
	private void fcDetectCollision(Transform _target) {
		if (!_target)
			return;
		RaycastHit hit;
		Vector3 dirCollision = _target.position - transform.position;
		// The sphere of radius 0.5 starts 0.3 toward the target and travels the full distance.
		// This runs every frame the bolt is alive, so a Player hit on each of those frames gets
		// the message again.
		if (Physics.SphereCast (transform.position + dirCollision.normalized*0.3f, 0.5f, dirCollision.normalized, out hit, dirCollision.magnitude)) {
			Debug.DrawLine (transform.position + dirCollision.normalized * 0.3f, _target.position, Color.red);
			if (hit.transform.CompareTag("Player")) {
				hit.transform.SendMessage("fcStartPlayerDamageOnce",150f);
			}
		}
	}
	public void AwakeLightning(Vector3 targetPos){
		endPoint.position=targetPos;
		StartLightning();
	}
	public void StartLightning(){
		gameObject.SetActive(true);
		isAlive=true;
		animationTime=0;
		bumEmitted=false;
		isLight=true;
		nextDelay=Random.Range(minDelayTime,maxDelayTime);
		enableLights();
		// Updating straight away means the first visible frame shows current colour and geometry
		// instead of the previous run's.
		UpdateFrame();
		UpdateLength();
	}
	public void setStartBursts (Transform p_effects,Vector3 direction) {
		var particle = Instantiate (p_effects, transform.position+direction*0.1f, Quaternion.identity)as Transform;
		// Replaces the particle list, so it must run before setBursts.
		particles=particle.GetComponentsInChildren<ParticleSystem>();
	}

	public void setBursts(Transform p_effects){
		var particle = Instantiate(p_effects,endPoint.position,Quaternion.identity)as Transform;
		particles=DynamicArray.AddArrayToArray<ParticleSystem>(particles,particle.GetComponentsInChildren<ParticleSystem>());
		// End bursts are parented to endPoint so they move with it.
		particle.parent=endPoint.transform;
		particle.localPosition=Vector3.zero;
	}
	void emitBum () {
		bumEmitted=true;
		for(int i=0;i<particles.Length;i++){
			particles[i].transform.LookAt(line.transform.position);
			// Simulate restarts each system from time zero before Play, so the burst replays from
			// its start on every run.
			particles[i].Simulate(0.0f, true, true);
			particles[i].Play ();
		}
	}
	public void creatLight(Transform l_prefab,int l_count){
		// A count of 0 makes no lights, 1 makes only the near light, and 2 or more makes near and
		// far. Lights are enabled here only in the two-light case; StartLightning enables them
		// otherwise.
		if(l_count==0)
			return;
		var close=Instantiate(l_prefab,transform.position, Quaternion.identity)as Transform;
		close.parent=transform;
		m_lightNear=close.GetComponent<FireLight>();
		if(l_count==1)
			return;
		var far=Instantiate(l_prefab,transform.position, Quaternion.identity)as Transform;
		far.parent=transform;
		m_lightFar=far.GetComponent<FireLight>();
		enableLights();
	}
	void enableLights(){
		if(m_lightNear)
			m_lightNear.enableLight();
		if(m_lightFar)
			m_lightFar.enableLight();
	}
	public void setWidthMultiplier(float newM){
		widthMultiplier=newM;
	}
}
