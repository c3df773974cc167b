/*
 * Sets up a set of bolts at spawnPoint during Awake and fires one at random each time
 * startLightning is called. Awake finds the prefab source, then prepareLightnings creates an audio
 * object and, when creatMainLightning is set, one LightningSv2 instance per prefab returned for a
 * request of two, chosen by l_typeMain. Each instance is hidden, widened, given burst effects and
 * lights, and parented to spawnPoint. startLightning plays every audio source, fires one bolt,
 * then triggers the secondary lightning, the explosion and the camera shake. It returns early if
 * Awake has not created lightningAudio.
 */
using UnityEngine;

public class LightningManager : MonoBehaviour
{
	[SerializeField]
	private bool creatMainLightning=true;
	[SerializeField]
	private int lightCount=2;//how many light objects will be created
	
	[SerializeField]
	private ElectricBurstType burstType=ElectricBurstType.Medium;
	[SerializeField]
	private ElectricPrefabs ePrefabs;
	private LightningSv2[] MainLightning;
	[SerializeField]
	private LightningType l_typeMain;
	[SerializeField]
	private Transform target,spawnPoint;
	private Transform lightningAudio;
	[SerializeField]
	private CameraShakeInvoke shake;
	[SerializeField]
	private MakeParticlesEmit explosion;
	[SerializeField]
	private SecondaryLightning  secondLightning;
	
	void Awake(){
		if(ePrefabs==null){
			// With no source assigned, the first ElectricPrefabs found under this object's parent
			// is used, so the object must have a parent.
			ePrefabs=transform.parent.GetComponentInChildren<ElectricPrefabs>();
		}
		prepareLightnings();
		secondLightning.initiateValues(ePrefabs,spawnPoint);
	}
	void prepareLightnings(){
		lightningAudio=Instantiate(ePrefabs.lightningAudioNormal,spawnPoint.position,Quaternion.identity)as Transform;
		lightningAudio.transform.parent=spawnPoint.transform;

		if(creatMainLightning){
			Transform [] randomLightnings=null;
			if(l_typeMain==LightningType.Direction)
				randomLightnings=ePrefabs.getRandomDirectionPrefabs(2);// creat 2 new lightnings
			else
				randomLightnings=ePrefabs.getRandomMediumPrefabs(2);// creat 2 new lightnings
			MainLightning=new LightningSv2[randomLightnings.Length];
			for(var i=0;i<randomLightnings.Length;i++){
				MainLightning[i]=Instantiate(randomLightnings[i].GetComponent<LightningSv2>() ,spawnPoint.position, Quaternion.identity) as LightningSv2;
				// Bolts stay hidden until LightningSv2.StartLightning activates one.
				MainLightning[i].gameObject.SetActive(false);
				MainLightning[i].setWidthMultiplier(1.7f);
				Transform burstEffects=null;
				if(burstType==ElectricBurstType.Medium){
					burstEffects=ePrefabs.electricBurst;
				}else if(burstType==ElectricBurstType.Small){
					burstEffects=ePrefabs.electricBurstSmall;
				}
				// Start bursts are set first because setStartBursts replaces the bolt's particle
				// list, which setBursts then adds to.
				MainLightning[i].setStartBursts(burstEffects,Vector3.zero);
				MainLightning[i].setBursts(burstEffects);
				MainLightning[i].creatLight(ePrefabs.LightningLightMaxIntensity,lightCount);
				MainLightning[i].transform.parent=spawnPoint.transform;
			}
		}
	}
	public void emitOneTime(){
		startLightning();
		print("emit one time");
	}
	public void startLightning(){
		if(!lightningAudio)
			return;
		var audios=lightningAudio.GetComponents<AudioSource>();
		foreach(var audio in audios)
			audio.Play();
		
		if(creatMainLightning){
			// The integer Random.Range excludes its maximum, so with two bolts nr is 0 or 1.
			var nr =Mathf.RoundToInt (Random.Range (0,MainLightning.Length));
			// With a target, the bolt tracks it and may push or damage it; without one, the bolt
			// uses its own end point.
			if(target){
				MainLightning[nr].AwakeLightning(target);
			}
			else{
				MainLightning[nr].StartLightning();
			}
		}
		// The secondary lightning is told whether a main bolt was fired.
		secondLightning.creatOtherLightning(creatMainLightning);
		if(explosion){
			explosion.transform.position=spawnPoint.position;
			explosion.emitOneTime();
		}
		if(shake)
			shake.invokeCameraShake();
	}
}
