/*
 * Empty behaviour; the ball finds the game-over object by its name.
 */
using UnityEngine;

public class PongGameOver : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
