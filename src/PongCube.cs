/*
 * A breakable brick. Awake spawns its own explosion effect beside it, and reactiveCube shows the
 * cube with a random material that sets its score. onBallCollision awards that score, hides the
 * cube, plays the effect and reports to the cubes manager.
 */
using UnityEngine;

public class PongCube : MonoBehaviour {
	public Transform explosion;
	public int score = 50;
	int baseScore;
	ParticleSystem effect;
	AudioSource audioEffect;
	PongCubesManager pongCM;
	int levelID;
	
	Renderer m_renderer;
	BoxCollider c_box;
	
	void Awake () {
		baseScore = score;
		m_renderer = gameObject.GetComponent<Renderer>();
		c_box = gameObject.GetComponent<BoxCollider>();
		Transform tempSpawn = Instantiate(explosion, transform.position, transform.rotation) as Transform;
		tempSpawn.parent = transform.parent;
		effect = tempSpawn.GetComponent<ParticleSystem>();
		audioEffect = tempSpawn.GetComponent<AudioSource>();
	}
	
	public void setPCM(PongCubesManager pcm){
		pongCM = pcm;
	}
	
	public void deactiveCube(){
		m_renderer.enabled = false;
		c_box.enabled = false;
	}
	
	public void reactiveCube(){
		m_renderer.enabled = true;
		c_box.enabled = true;
		levelID = Random.Range(0,pongCM.matsColor.Length);
		// Higher material indices are worth more; for example, baseScore 50 with levelID 2 gives
		// 60.
		score = baseScore + levelID*5;
		setNewMaterial();
	}
	
	public void onBallCollision(){
		PongManager.PM.addScore(score);
		deactiveCube();
		effect.Play();
		audioEffect.Play();
		pongCM.cubeDestroyed();
	}
	
	void setNewMaterial(){
		m_renderer.material = pongCM.matsColor[levelID];
		// Tints the explosion particles with the new material's color.
		effect.startColor = m_renderer.material.GetColor("_Color");
	}
}
