/*
 * Rigidbody-driven first-person movement with mouse look, jumping, crouching, fall damage and
 * freezing for seated moments. LateUpdate rotates the view and latches jump and crouch presses
 * into flags that the next FixedUpdate consumes and then clears. FixedUpdate checks jump and
 * crouch requests against upward headroom casts, advances the crouch blend, runs the ground sphere
 * cast, and applies movement impulses scaled by direction, run ramp, crouch and slope. It then
 * handles jump impulses, drag and putting an idle body to sleep. Capsule height, center and camera
 * height are rebuilt from the crouch blend and a brief post-jump shrink.
 */
using System;
using UnityEngine;

[RequireComponent(typeof (CapsuleCollider))]
[RequireComponent(typeof (Rigidbody))]
public class RigidbodyFirstPersonController : MonoBehaviour
{
    /// <summary>
    /// States advance Stand, Crouching, Crouched, StandingUp, then Stand again; the two moving
    /// states change crouchingTime each physics step.
    /// </summary>
    public enum CrouchStatus
    {
        Stand = 0,
        Crouching,
        Crouched,
        StandingUp
    };

	public CrouchStatus currCrouch = CrouchStatus.Stand;
	public float crouchSpeed = 2.0f;

	
	private float oriHeight = 0;
	private bool crouchBtn = false;
	/// <summary>
	/// Crouch blend from 0 (standing) to 1 (fully crouched); it drives capsule height here and step
	/// volume in PlayerSounds.
	/// </summary>
	public float crouchingTime = 0.0f;
	/// <summary>
	/// Time of the last jump, or -1 when no post-jump capsule shrink is in progress.
	/// </summary>
	public float jumpTime = -1;
	public Transform cameraParent;
	
	/// <summary>
	/// Set 0.4 seconds after each landing; jumps requested before then are dropped.
	/// </summary>
	private float canNextJumpTime = 0;
	private float waitForNextJump = 0.4f;
	
	public bool playerFreez = false;
	public bool playerMovementFreez = false;
	
	/// <summary>
	/// Height at which the body last left the ground, compared on landing for fall damage.
	/// </summary>
	private float ungroundedPos = 0;

	public Camera cam;
    public MouseLook mouseLook = new MouseLook();
    [Serializable]
    public class AdvancedSettings
    {
        public bool airControl; // can the user control the direction that is being moved in the air
        public float groundCheckDistance = 0.01f; // distance for checking if the controller is grounded ( 0.01f seems to work best for this )
        public float stickToGroundHelperDistance = 0.5f; // stops the character
        public float slowDownRate = 20f; // rate at which the controller comes to a stop when there is no input
    }

	public bool canPlayerCrouch = true;
	public bool canPlayerJump = true;


    public float ForwardSpeed = 8.0f;   // Speed when walking forward
    public float BackwardSpeed = 4.0f;  // Speed when walking backwards
    public float StrafeSpeed = 4.0f;    // Speed when walking sideways
    public float RunMultiplier = 2.0f;   // Speed when sprinting
	public float JumpForce = 30f;
	/// <summary>
	/// Maps ground-slope angle to a movement multiplier: 1 on flat or downward-facing ground,
	/// falling to 0 at 90 degrees.
	/// </summary>
	public AnimationCurve SlopeCurveModifier = new AnimationCurve(new Keyframe(-90.0f, 1.0f), new Keyframe(0.0f, 1.0f), new Keyframe(90.0f, 0.0f));
    [HideInInspector]
    public float CurrentTargetSpeed = 8f;
	



    public AdvancedSettings advancedSettings = new AdvancedSettings();
    private Rigidbody m_RigidBody;
    private CapsuleCollider m_Capsule;

    /// <summary>
    /// Time at which the run speed-up may begin, or -1 while the body is below 3.3 units per
    /// second.
    /// </summary>
    private float startRunningTime = -1;

    private float m_YRotation;
    private Vector3 m_GroundContactNormal;
    private bool m_Jump, m_PreviouslyGrounded, m_Jumping;
    public LayerMask canJumpLayers;
    
    

	public bool m_IsGrounded;
    public GroundType currGroundType;
	public bool m_Running;

	/// <summary>
	/// Extra headroom above the capsule top required to stand up (checkStandDistance) or to jump
	/// (checkJumpDistance).
	/// </summary>
	private float checkStandDistance = 0.5f;
	private float checkJumpDistance = 0.8f;

	/// <summary>
	/// Counter raised by disableSleepLong and lowered by enableSleep; an idle body is put to sleep
	/// only while it is zero.
	/// </summary>
	private int m_disableSleepLong = 0;
	/// <summary>
	/// Time of the last disableSleep call; starts well in the past so sleeping is allowed at once.
	/// </summary>
	private float explosionTime = -5.0f;


    

    public Rigidbody playerRig{
        get {return m_RigidBody;}
    }
    
    public Vector3 Velocity
    {
        get { return m_RigidBody.velocity; }
    }

	public bool Grounded
    {
        get { return m_IsGrounded; }
    }

	public bool Jumping
    {
        get { return m_Jumping; }
    }

	public bool Running{
		get {return m_Running;}
	}

	/// <summary>
	/// An angle of 0 gives 1, and 90 gives 0, which stops all movement impulses.
	/// </summary>
	private float SlopeMultiplier()
    {
        float angle = Vector3.Angle(m_GroundContactNormal, Vector3.up);
        return SlopeCurveModifier.Evaluate(angle);
    }

	
	// Use this for initialization
    private void Start()
    {

        // Caches the components and the starting capsule height that every crouch and jump resize
        // blends from, then sets the initial collider and camera height.
        m_RigidBody = GetComponent<Rigidbody>();
        m_Capsule = GetComponent<CapsuleCollider>();

		oriHeight = m_Capsule.height;

        mouseLook.Init (transform, cam.transform);

		
		updateCrouchCollider();
    }

	



    // Update is called once per frame
    private void LateUpdate()
    {
		// A full freeze stops looking as well as movement; a movement freeze still lets the view
		// rotate.
		if(playerFreez)
			return;
			
        RotateView();
		if(!playerMovementFreez){
			// Presses are latched here per frame and consumed in FixedUpdate, so a press between
			// physics steps is not lost.
			if (canPlayerJump && PlayerInputs.getButtonDown ("Jump") && !m_Jump) {
				m_Jump = true;
			}
			if (canPlayerCrouch && PlayerInputs.getButtonDown ("Crouch") && !crouchBtn) {
				crouchBtn = true;
			}
		}
    }

    private void FixedUpdate()
    {

		if(playerFreez)
			return;
			
		if(playerMovementFreez)
			return;

		
		
		// A jump out of a crouch first needs standing headroom and begins standing up; it then
		// needs the larger jump headroom or it is cancelled.
		if(m_Jump){
			if(canStand()){
				if(currCrouch == CrouchStatus.Crouched || currCrouch == CrouchStatus.Crouching){
					currCrouch = CrouchStatus.StandingUp;
				
				}
				if(!canJump()){
					m_Jump = false;
				}
			} else 
				m_Jump = false;
		}
		
		

		
		// Crouch toggles: standing or rising starts crouching, while crouched or lowering stands
		// up only if there is room overhead.
		if(crouchBtn){
			crouchBtn = false;
			if(currCrouch == CrouchStatus.Stand || currCrouch == CrouchStatus.StandingUp){
				currCrouch = CrouchStatus.Crouching;
			} else if(currCrouch == CrouchStatus.Crouched || currCrouch == CrouchStatus.Crouching) {
				
				if(canStand()){
					currCrouch = CrouchStatus.StandingUp;
				}
			}
		}


		UpdateCrouchStatus();
		
		
		
        GroundCheck();
        // Normalizing keeps diagonal input from being faster than straight input.
        Vector2 input = GetInput().normalized;
        
        
        if (Mathf.Abs (input.x) > float.Epsilon || Mathf.Abs (input.y) > float.Epsilon)
		{
			
			float airControlValue = 1;
			// Touch input keeps full control in the air; otherwise, without airControl, airborne
			// input is cut to 5 percent.
			if(!m_IsGrounded && !advancedSettings.airControl && Input.touchCount == 0){
				airControlValue = 0.05f;
			}
			
				
				Vector3 desiredMove = transform.forward * input.y * airControlValue;
				desiredMove = desiredMove + transform.right * input.x * airControlValue;
				desiredMove.x = desiredMove.x * CurrentTargetSpeed;
	            desiredMove.z = desiredMove.z * CurrentTargetSpeed;
	            desiredMove.y = desiredMove.y * CurrentTargetSpeed;
				
				
				// Impulses are added only while speed is under the target; with target 8, speed 7
				// gets a push and speed 9 gets none, so drag alone slows it.
				if(m_RigidBody.velocity.sqrMagnitude <
                (CurrentTargetSpeed * CurrentTargetSpeed))
				{
					m_RigidBody.AddForce(desiredMove * SlopeMultiplier(), ForceMode.Impulse);
				}
			
        	   
        }


		if(m_IsGrounded)
		{	
			m_RigidBody.drag = 5;
			// Drag 5 on the ground brakes the body once input stops.
			if(canNextJumpTime > Time.time){
				m_Jump = false;
			}
			if (m_Jump)
			{
				jumpTime = Time.time;
				m_RigidBody.drag = 0f;
				// Vertical velocity is zeroed so each jump reaches the same height whatever the
				// body was doing before.
				m_RigidBody.velocity = new Vector3(m_RigidBody.velocity.x, 0f, m_RigidBody.velocity.z);
				if(Input.touchCount == 0){
					m_RigidBody.velocity = new Vector3(m_RigidBody.velocity.x, 0f, m_RigidBody.velocity.z);
					m_RigidBody.AddForce(new Vector3(0f,JumpForce,0f), ForceMode.Impulse);
				} else {
					// Touch jumps halve local forward speed, keep sideways speed, then push up by
					// JumpForce and forward by half of it, or backward when input.y is below -0.3;
					// JumpForce 30 gives a relative impulse of (0, 30, 15).
					Vector3 localVelocity = transform.InverseTransformDirection(m_RigidBody.velocity);
					localVelocity = new Vector3(localVelocity.x, 0f, localVelocity.z/2);
					m_RigidBody.velocity = transform.TransformDirection(localVelocity);
					
					float directionValue = input.y < -0.3f ? -JumpForce : JumpForce;
					m_RigidBody.AddRelativeForce(new Vector3(0f,JumpForce,(directionValue/2)), ForceMode.Impulse);
				}
				
				m_Jumping = true;
			}

			// An idle, nearly still body is put to sleep so it does not slide, unless disableSleep
			// was called under a second ago (then drag 1 is used) or the long counter is raised.
			// While crouching, it is slept and then nudged by a tiny random force.
			if(m_IsGrounded && !m_Jump && Mathf.Abs(input.x) < float.Epsilon && Mathf.Abs (input.y) < float.Epsilon){
				if(m_RigidBody.velocity.magnitude < 1){
					if(currCrouch != CrouchStatus.Crouching){
						if((Time.time > (explosionTime + 1.0f)) && m_disableSleepLong == 0){
							m_RigidBody.Sleep();
						} else if(explosionTime + 1.0f > Time.time){
							m_RigidBody.drag = 1.0f;
						}
					} else {
						m_RigidBody.Sleep();
						m_RigidBody.AddRelativeForce(Vector3.one*UnityEngine.Random.value*0.1f);
					}
				}
			}

		}
		else
		{
			m_RigidBody.drag = 0f;
			if (m_PreviouslyGrounded && !m_Jumping)
			{
				StickToGroundHelper();
			}
		}
		
		
		// Keeps recomputing the capsule during the post-jump shrink window until jumpTime returns
		// to -1.
		if(m_Jump || jumpTime != -1){
			updateCrouchCollider();
		}
		
		
		// Cleared every step, so a jump request not acted on here is dropped.
		m_Jump = false;
    }
	
	
	
	
	private void UpdateDesiredTargetSpeed(Vector2 input)
	{
		float airControlValue = 1;
		// Lerp clamps t to 0..1, so the multiplier stays 1 for 3 seconds after passing 3.3 units
		// per second and then rises to 1.2 over the next second; 3.5 seconds in, it is 1.1.
		if(startRunningTime == -1){
			if(m_RigidBody.velocity.magnitude > 3.30f)
				startRunningTime = Time.time + 3.0f;
		} else if(m_RigidBody.velocity.magnitude < 3.30f) {
			startRunningTime = -1;
		}
		if(startRunningTime != -1)
			airControlValue = Mathf.Lerp(1.0f,1.2f, Time.time - startRunningTime);
		
		if (input == Vector2.zero) return;
		// Forward is checked last, so it wins over backward, and both win over strafe.
		if (input.x > 0 || input.x < 0)
		{
			//strafe
			CurrentTargetSpeed = StrafeSpeed;
		}
		if (input.y < 0)
		{
			//backwards
			CurrentTargetSpeed = BackwardSpeed;
		}
		if (input.y > 0)
		{
			//forwards
			//handled last as if strafing and moving forward at the same time forwards speed should take precedence
			CurrentTargetSpeed = ForwardSpeed;
		}
		
		
		CurrentTargetSpeed *= airControlValue;
		
		// Any crouch state but Stand divides speed by RunMultiplier, so forward 8 becomes 4.
		if(currCrouch != CrouchStatus.Stand){
			CurrentTargetSpeed /= RunMultiplier;
			m_Running = false;
		} else if (Input.GetKey("left shift"))
		{
			// Shift-running works only in debug builds.
			if (Debug.isDebugBuild)
			{
				CurrentTargetSpeed *= RunMultiplier;
				m_Running = true;
			}
		} else {
			m_Running = false;
		}
		
	}

    private void StickToGroundHelper()
    {
    }


    private Vector2 GetInput()
    {
    	Vector2 input;
        input = new Vector2();
        
        // Axis values are passed to the speed update raw; they are normalized only by the caller.
        Vector2 _input = input;
        _input.x = PlayerInputs.getAxis("Horizontal");
        _input.y = PlayerInputs.getAxis("Vertical");
        
        input = _input;
        
        // set the desired speed to be walking or running
        UpdateDesiredTargetSpeed(input);
        
        return input;
    }

    
  	private void RotateView()
    {
        // avoids the mouse looking if the game is effectively paused
    	if (Mathf.Abs (Time.timeScale) < float.Epsilon)
			return;
			
        mouseLook.LookRotation (transform, cam.transform);
    }


    /// sphere cast down just beyond the bottom of the capsule to see if the capsule is colliding round the bottom
    private void GroundCheck()
    {
        // Sphere cast of 0.9 radius from the capsule center; with height 2 and radius 0.5 it
        // reaches 0.51 down, just past the capsule bottom.
        RaycastHit hit;
		if (Physics.SphereCast(transform.position+ m_Capsule.center, m_Capsule.radius*0.9f, Vector3.down, out hit, (m_Capsule.height/2f) - m_Capsule.radius + advancedSettings.groundCheckDistance))
        {
		
        	
			// Landing starts the 0.4-second jump cooldown.
			if(!m_IsGrounded){
				canNextJumpTime = Time.time + waitForNextJump;
			}
		
 			m_IsGrounded = true;
			// Ground tagged rigidBodyObject reports a sideways normal, a 90-degree slope, which
			// drops SlopeMultiplier to 0 and stops movement impulses there.
			if(hit.transform.tag == "rigidBodyObject")
            {
                m_GroundContactNormal = Vector3.left;
            } else {
                m_GroundContactNormal = hit.normal;
            }
            
            // Only Obstacles-tagged ground counts as Deffault; every other surface counts as
            // Metal.
            if(hit.transform.tag == "Obstacles")
                currGroundType = GroundType.Deffault;
            else 
                currGroundType = GroundType.Metal;
        }
        else
        {
        	if(m_IsGrounded){
        		ungroundedPos = transform.position.y;
        	}
           m_IsGrounded = false;
           m_GroundContactNormal = Vector3.up;
        }
        // On the step the body lands, jumping ends and the fall height is checked for damage.
        if(!m_PreviouslyGrounded && m_IsGrounded)
        {
			if(m_Jumping){
				m_Jumping = false;
			}
			
            applyJumpDamage();
        }
        m_PreviouslyGrounded = m_IsGrounded;
    }
	
	private void applyJumpDamage(){
		// Falls of more than 4 units send 999 damage and falls of more than 2 send 20, both with
		// hurt type 4; receivers are optional.
		if((ungroundedPos-transform.position.y) > 4)
		{
			transform.SendMessage("fcHurtType",4,SendMessageOptions.DontRequireReceiver);
			transform.SendMessage("playerDamage",999f,SendMessageOptions.DontRequireReceiver);
		} else if((ungroundedPos-transform.position.y) > 2) {
			transform.SendMessage("fcHurtType",4,SendMessageOptions.DontRequireReceiver);
			transform.SendMessage("fcStartPlayerDamageOnce",20f,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void UpdateCrouchStatus(){
		
		if(currCrouch == CrouchStatus.Crouching){
			// With crouchSpeed 2, a full crouch or stand takes half a second.
			crouchingTime = Mathf.Clamp(crouchingTime+(Time.deltaTime*crouchSpeed),0,1);
			updateCrouchCollider();
			if(crouchingTime >= 1){
				currCrouch = CrouchStatus.Crouched;
			}
		} else if(currCrouch == CrouchStatus.StandingUp){
			crouchingTime = Mathf.Clamp(crouchingTime-(Time.deltaTime*crouchSpeed),0,1);
			updateCrouchCollider();
			if(crouchingTime <= 0){
				currCrouch = CrouchStatus.Stand;
			}
		}


		
	}
	
	private void updateCrouchCollider(){

		float crouchingOffsetHeight = 0;
		float crouchingOffsetHeightTime = 2.5f;
		float scalingDecimal = 1.0f/crouchingOffsetHeightTime;
		
		// For 2.5 seconds after a jump, cos(t/2.5*pi) runs from 1 to -1; since Lerp clamps it, the
		// capsule starts at two thirds height and is back to full by 1.25 seconds.
		if(jumpTime != -1){
			crouchingOffsetHeight = Mathf.Clamp(Time.time - jumpTime,0,crouchingOffsetHeightTime);
			
			if(crouchingOffsetHeight >= crouchingOffsetHeightTime){
				jumpTime = -1;
			}
			
			crouchingOffsetHeight = Mathf.Cos(crouchingOffsetHeight*scalingDecimal*Mathf.PI);
		}
		
		
		// Each blend goes from full height to two thirds, and the shorter of the crouch and jump
		// heights is used.
		float crouchCurrHeight = Mathf.Lerp(oriHeight,(oriHeight/3)*2,crouchingTime);
		float crouchOffsetCurrHeight = Mathf.Lerp(oriHeight,(oriHeight/3)*2,crouchingOffsetHeight);
		
		float crouchHeight = crouchCurrHeight;
		
		if(crouchOffsetCurrHeight < crouchCurrHeight){
			crouchHeight = crouchOffsetCurrHeight;
		}
		
		
		m_Capsule.height = crouchHeight;
		// Crouching lowers the center and the jump shrink raises it; with height 2 fully crouched,
		// the height is 1.33 and center y is -0.44.
		float capsuleCurrMove = -(oriHeight-crouchCurrHeight)/3*2*2;
		float capsuleOffsetMove = (oriHeight-crouchOffsetCurrHeight)/3*2*2;
		m_Capsule.center = new Vector3(0, (capsuleCurrMove+capsuleOffsetMove)/2, 0);
		// Puts the camera a quarter radius below the top of the resized capsule.
		cameraParent.localPosition = new Vector3(cameraParent.localPosition.x, m_Capsule.center.y+(m_Capsule.height/2)-(m_Capsule.radius*0.25f), cameraParent.localPosition.z);
	}

	/// <summary>
	/// Restores the state that getCrouchValues packs as (status, blend) and reapplies the collider
	/// at once.
	/// </summary>
	public void setCrouchValues(int status, float _time){
		currCrouch = (CrouchStatus)status;
		crouchingTime = _time;
		updateCrouchCollider();
	}
	
	public Vector2 getCrouchValues(){
		return new Vector2((float)currCrouch, crouchingTime);
	}
	
	
	/// <summary>
	/// Upward cast on canJumpLayers with 0.5 units of clearance above the capsule top; any hit
	/// blocks standing.
	/// </summary>
	private bool canStand(){
		RaycastHit hit;
		if (Physics.SphereCast(transform.position+ m_Capsule.center, m_Capsule.radius*0.9f, Vector3.up, out hit, (m_Capsule.height/2f) - (m_Capsule.radius*0.9f) + checkStandDistance, canJumpLayers))
		{
			return false;
		}
		return true;
		
	}
	
	/// <summary>
	/// Same upward cast as canStand but with 0.8 units of clearance, so jumping needs more headroom
	/// than standing.
	/// </summary>
	private bool canJump(){
		RaycastHit hit;
		if (Physics.SphereCast(transform.position+ m_Capsule.center, m_Capsule.radius*0.9f, Vector3.up, out hit, (m_Capsule.height/2f) - (m_Capsule.radius*0.9f) + checkJumpDistance, canJumpLayers))
		{
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// Keeps an idle body awake, with drag 1, for one second from now.
	/// </summary>
	public void disableSleep(){
		explosionTime = Time.time;
	}
	
	/// <summary>
	/// Each call must be matched by one enableSleep for sleeping to resume.
	/// </summary>
	public void disableSleepLong(){
		m_disableSleepLong ++;
	}
	
	public void enableSleep(){
		m_disableSleepLong --;
	}


    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 0.1f);
        CapsuleCollider col = GetComponent<CapsuleCollider>();
		
        // Green sphere marks the standing-headroom check; blue marks the jump-headroom check.
        Gizmos.DrawSphere(transform.position + col.center + new Vector3(0,col.height/2f - col.radius+checkStandDistance), col.radius);

        Gizmos.color = new Color(0.0f, 0.0f, 1.0f, 0.1f);
		
        Gizmos.DrawSphere(transform.position + col.center + new Vector3(0,col.height/2f - col.radius+checkJumpDistance), col.radius);
		
    }
    
    
    
    /// <summary>
    /// Standing with no crouch or jump shrink, height and center are unchanged, so this returns 0.
    /// </summary>
    public float getColliderOffset(){
    	return oriHeight-m_Capsule.height + m_Capsule.center.y;
    }
	
	
	public void fcFreezPlayer(bool _freez){
		playerFreez = _freez;
	}
	
	/// <summary>
	/// Narrows the look limits, then holds the player frozen while it makes the body kinematic,
	/// freezes the camera and zeroes local position and rotations. It then re-inits mouseLook from
	/// that pose before unfreezing, so movement stays blocked only per the argument.
	/// </summary>
	public void fcFreezMovementAndPlayerSitDown(bool _freez){
	
		mouseLook.MaximumX = 45;
		mouseLook.MinimumX = -90;
		
		
		fcFreezPlayer(true);
		
		playerMovementFreez = _freez;
		GetComponent<Rigidbody>().isKinematic = true;
		cam.transform.SendMessage("fcFreezPlayer",true);
		
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(0,0,0);
		cam.transform.localRotation = Quaternion.Euler(0,0,0);
		
		mouseLook.Init (transform, cam.transform);
		
		
		
		
		fcFreezPlayer(false);
	}
	
	/// <summary>
	/// Same seating reset as fcFreezMovementAndPlayerSitDown but keeps the current look limits.
	/// </summary>
	public void fcFreezPlaySitDownShipChair(bool _freez){
		
		fcFreezPlayer(true);
		
		playerMovementFreez = _freez;
		GetComponent<Rigidbody>().isKinematic = true;
		cam.transform.SendMessage("fcFreezPlayer",true);
		
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(0,0,0);
		cam.transform.localRotation = Quaternion.Euler(0,0,0);
		
		mouseLook.Init (transform, cam.transform);
		
		
		
		
		fcFreezPlayer(false);
	}
	
	
	/// <summary>
	/// Makes the body dynamic again and unfreezes the camera; movement freezing follows the
	/// argument.
	/// </summary>
	public void fcUnFreezPlaySitDownShipChair(bool _freez){
		fcFreezPlayer(false);

		playerMovementFreez = _freez;
		GetComponent<Rigidbody>().isKinematic = false;
		cam.transform.SendMessage("fcFreezPlayer",false);
		fcFreezPlayer(false);
		
	}
	
	/// <summary>
	/// Freezes the player until fcFreezPlayer(false) is called.
	/// </summary>
	public void fcResetCameraPosition(){
		fcFreezPlayer(true);
	}
	
	
	/// <summary>
	/// Only 1 enables crouching; any other value disables it.
	/// </summary>
	public void fcCanPlayerCrouch(int _crouch){
		if(_crouch == 1){
			canPlayerCrouch = true;
		} else {
			canPlayerCrouch = false;
		}
	}
	
	/// <summary>
	/// Only 1 enables jumping; any other value disables it.
	/// </summary>
	public void fcCanPlayerJump(int _jump){
		if(_jump == 1){
			canPlayerJump = true;
		} else {
			canPlayerJump = false;
		}
	}
	
}
