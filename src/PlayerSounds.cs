/*
 * Plays footstep, jump and landing sounds for the first-person player on each physics step,
 * reading grounded, jumping, crouch and ground-type state from RigidbodyFirstPersonController and
 * the bob cycle from HeadBob. A step sound plays once each time the bob cycle enters its wrap
 * region (at or above 1.75, or at or below 0.25) and is re-armed only after the cycle returns to
 * the middle range. Jump and land sounds play on changes of the grounded flag. After either one
 * plays, it cannot play again for 0.3 seconds.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {
    
    public HeadBob head;
    public RigidbodyFirstPersonController controller;
    public AudioSource as_Step;
    public AudioSource as_Jump;
	public AudioSource as_Land;
	public float stepMaxVolume = 1.0f;

    public AudioClip[] audio_Steps = new AudioClip[0];
    public AudioClip[] audio_StepsCarpet = new AudioClip[0];
    public AudioClip[] audio_Jumps = new AudioClip[0];
	public AudioClip[] audio_LandDeffault = new AudioClip[0];
	public AudioClip[] audio_LandMetal = new AudioClip[0];

    private bool canPlayStep = false;
    private bool lastIsGrounded = true;
	private float lastJumpTime = 0;
	private float lastLandTime = 0;

	void FixedUpdate () {
	
		// Step volume fades from full to a fifth as the crouch blend goes from 0 to 1; at max 1
		// and half crouched, Lerp(1, 0.2, 0.5) gives 0.6.
		as_Step.volume = Mathf.Lerp (stepMaxVolume, stepMaxVolume/5.0f, controller.crouchingTime);
		float cyclePositionY = head.motionBob.getCyclePositionY ();
		
        
		// The canPlayStep latch makes one pass through the wrap region give one step, not one per
		// physics step.
		if ((cyclePositionY >= 1.75f  || cyclePositionY <= 0.25f) && canPlayStep && controller.m_IsGrounded) {
			playStep();
			canPlayStep = false;
		}
		
		
		if(cyclePositionY > 0.25f  && cyclePositionY < 1.75f){
			canPlayStep = true;
		}
		
		
        
		// Leaving the ground plays a jump sound only while the controller reports Jumping, so
		// walking off a ledge stays silent.
		if (!controller.m_IsGrounded && lastIsGrounded && lastJumpTime + 0.3f < Time.time && controller.Jumping) {
			playJump ();
		} else if (controller.m_IsGrounded && !lastIsGrounded && lastLandTime + 0.3f < Time.time) {
			playLand ();	
		}
		
		// Stored after both checks so the next step can detect a change in grounded state.
		lastIsGrounded = controller.m_IsGrounded;
	
	}
    
    private void playStep(){
		if (controller.playerRig.isKinematic) 
			return;
		// Metal ground draws from audio_Steps and default ground from audio_StepsCarpet; any other
		// type replays the previous clip. Integer Random.Range excludes its upper bound, so the
		// index stays below the array length.
		if(controller.currGroundType == GroundType.Metal)
			as_Step.clip = audio_Steps [Mathf.RoundToInt (Random.Range (0, audio_Steps.Length))];
		if(controller.currGroundType == GroundType.Deffault)
        	as_Step.clip = audio_StepsCarpet [Mathf.RoundToInt (Random.Range (0, audio_StepsCarpet.Length))];
        as_Step.Play ();
    }

    private void playJump(){
		if (controller.playerRig.isKinematic) 
			return;
        as_Jump.clip = audio_Jumps [Mathf.RoundToInt(Random.Range (0, audio_Jumps.Length))];
        as_Jump.Play ();
		lastJumpTime = Time.time;
    }

    /// <summary>
    /// The landing clip defaults to audio_LandDeffault and is replaced only on metal ground;
    /// lastLandTime is set only when a sound actually plays.
    /// </summary>
    private void playLand(){
		if (controller.playerRig.isKinematic) 
			return;
		AudioClip landAudio = audio_LandDeffault [Mathf.RoundToInt (Random.Range (0, audio_LandDeffault.Length))];
		if (controller.currGroundType == GroundType.Metal) {
			landAudio = audio_LandMetal [Mathf.RoundToInt (Random.Range (0, audio_LandMetal.Length))];
		}
		as_Land.clip = landAudio;
		as_Land.Play ();
		lastLandTime = Time.time;
    }
}
