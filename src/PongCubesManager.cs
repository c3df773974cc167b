/*
 * Gathers the child cubes at Start and hides them. prepareAllCubes shows them all again, and each
 * destroyed cube lowers a counter; gameOver is called when it reaches zero.
 */
using UnityEngine;

public class PongCubesManager : MonoBehaviour {
	PongManager pongManager;
	public PongCube[] cubes = new PongCube[0];
	public Material[] matsColor = new Material[0];
	int cubeCount;
	void Start () {
		cubes = gameObject.GetComponentsInChildren<PongCube>();
		for (int i=0; i< cubes.Length; i++){
			cubes[i].setPCM(this);
			cubes[i].deactiveCube();
		}
	}
	
	public void setPongManager(PongManager pm){
		pongManager = pm;
	}
	
	public void prepareAllCubes(){
		// The count restarts from the full set every round.
		cubeCount = cubes.Length;
		for (int i=0; i< cubes.Length; i++){
			cubes[i].reactiveCube();
		}
	}
	
	public void cubeDestroyed(){
		cubeCount--;
		if (cubeCount == 0){
			pongManager.gameOver();
		}
	}
}
