/*
 * Moves a platform between two transforms by stepping a 0–1 parameter in fixed time steps, with
 * audio for start, travel and stop. fcMoveToA or fcMoveToB sets the direction and starts the
 * sounds. FixedUpdate then advances currTime until it reaches an end, stops the running sound and
 * resets the direction to None.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elevator : MonoBehaviour {

	public MoveDirection movement;
	
	public float moveSpeed = 0.1f;
	public Transform pointA;
	public Transform pointB;
	public Transform platform;
	/// <summary>
	/// Interpolation parameter: 1 places the platform at pointA and 0 at pointB. The platform is
	/// only repositioned while a move runs.
	/// </summary>
	public float currTime;
	
	
	public Text upText1;
	public Text downText1;
	public Text upText2;
	public Text downText2;
	
	public AudioSource elevatorStartAudioSource;
	public AudioSource elevatorRuningAudioSource;
	public AudioSource elevatorStopAudioSource;

	// Use this for initialization
	public void Start () 
	{
		currTime = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
		if(movement == MoveDirection.None)
		{
			return;
		}

		//poziadavka na pohyb smerom A
		if(movement == MoveDirection.toA)
		{
			// Each step adds fixedDeltaTime times moveSpeed, so at the default 0.1 a full trip
			// takes 10 seconds. Clamping lands currTime exactly on 1 so the equality check can end
			// the move.
			currTime = Mathf.Clamp( currTime + Time.fixedDeltaTime * moveSpeed,0f,1f);
			if(currTime == 1f)
			{
				fcStopElevatorSound();
				movement = MoveDirection.None;
			}
			platform.position = Vector3.Lerp(pointB.position, pointA.position, currTime);
		}
	
		//poziadavka na pohyb smerom B
		else if(movement == MoveDirection.toB)
		{
			currTime = Mathf.Clamp( currTime - Time.fixedDeltaTime * moveSpeed,0f,1f);
			
			if(currTime == 0f)
			{
				fcStopElevatorSound();
				movement = MoveDirection.None;
			}
			platform.position = Vector3.Lerp(pointB.position, pointA.position, currTime);
		}
	}
	
	public void fcMoveToA()
	{
		elevatorStartAudioSource.Play();
		elevatorRuningAudioSource.Play();
		movement = MoveDirection.toA;
		}
	
	public void fcMoveToB()
	{
		elevatorStartAudioSource.Play();
		elevatorRuningAudioSource.Play();
		movement = MoveDirection.toB;
		}
	
	private void fcStopElevatorSound()
	{
		elevatorRuningAudioSource.Stop();
		elevatorStopAudioSource.Play();
		}
}
