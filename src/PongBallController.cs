/*
 * Moves the ball in its parent's local Y-Z plane, sphere-casting against bounceLayer and
 * reflecting off whatever it hits. A hit on an object named "PongGameOver" calls the manager's
 * gameOver, and other hits are sent onBallCollision.
 */
using UnityEngine;

public class PongBallController : MonoBehaviour {
	public float ballSpeed = 1.0f;
	public LayerMask bounceLayer;
	public Vector3 direction = Vector3.up;
	public float ballRadius = 1f;
	Vector3 startPos = Vector3.zero;
	public bool isBouncing = false;
	float remainingDistance;
	PongManager pManager;
	public AudioSource aBounce;
	
	void Start () {
		startPos = transform.position;
	}
	
	public void setPongManager(PongManager pm){
		pManager = pm;
	}
	
	public void startBouncing(){
		isBouncing = true;
		// Launches almost straight up, with a tiny random sideways component.
		direction = new Vector3(0, 1, Random.Range(-0.001f, 0.001f)).normalized;
		gameObject.SetActive(true);
	}
	
	public void endBouncing(){
		isBouncing = false;
		gameObject.SetActive(false);
	}
	
	public void setStartPosition(){
		transform.position = startPos;
	}
	
	void FixedUpdate(){
		if (isBouncing){
			move();
		}
	}
	
	void move(){
		// The distance for this step may be spent across several bounces by the loop below.
		remainingDistance = ballSpeed * Time.deltaTime;
		RaycastHit hit;
		while(remainingDistance > 0){
			// direction is stored in parent-local space, so it is turned into world space for the
			// cast.
			if(Physics.SphereCast(transform.position, ballRadius, transform.parent.TransformDirection(direction), out hit, remainingDistance, bounceLayer)){
				if (aBounce){
					aBounce.Play();
				}
				if (hit.transform.gameObject.name == "PongGameOver"){
					pManager.gameOver();
					break;
				}
				hit.transform.SendMessage("onBallCollision", SendMessageOptions.DontRequireReceiver);
				transform.localPosition += direction * hit.distance;
				
				remainingDistance -= hit.distance;

				
				Vector3 tempDir = Vector3.Reflect(direction, transform.parent.InverseTransformDirection(hit.normal)).normalized;
				direction = new Vector3(0, tempDir.y, tempDir.z).normalized;
				
				// Keeps at least 0.2 of vertical motion so the ball cannot drift almost sideways;
				// for example, a reflected (0, 0.05, -0.99) becomes (0, 0.2, -0.8) normalized.
				if (Mathf.Abs(direction.y) < 0.2f){
					if (direction.y == 0){
						direction = new Vector3(0, 0.2f, 0.8f*direction.z/Mathf.Abs(direction.z)).normalized;
					}else{
						direction = new Vector3(0, 0.2f*direction.y/Mathf.Abs(direction.y), 0.8f*direction.z/Mathf.Abs(direction.z)).normalized;
					}
				}
			}else{
				transform.localPosition += direction * remainingDistance;
				remainingDistance = 0;
			}
		}
	}
	
	public void setNewDirection(){
		
	}
}
