using UnityEngine;

/// <summary>
/// Starts and stops all the particle systems on this object and its children together.
/// </summary>
public class MakeParticlesEmit : MonoBehaviour {

	private ParticleSystem[] allShurikens = new ParticleSystem[0];

	void Awake () {
		allShurikens = GetComponentsInChildren<ParticleSystem>();
	}

	/// <summary>
	/// Emits until stopEmit. Systems that already play go on as they are, so the call can repeat
	/// every frame; restart starts them again from the beginning.
	/// </summary>
	public void emitLoop (bool restart) {
		for(int i = 0; i < allShurikens.Length; i++) {
			allShurikens[i].loop = true;
			if(restart)
				allShurikens[i].Simulate(0, false, true);
			if(restart || !allShurikens[i].isPlaying)
				allShurikens[i].Play();
		}
	}

	// one run of every system, started fresh
	public void emitOneTime () {
		for(int i = 0; i < allShurikens.Length; i++) {
			allShurikens[i].loop = false;
			allShurikens[i].Simulate(0, false, true);
			allShurikens[i].Play();
		}
	}

	// stops emitting; particles already out live on to their end
	public void stopEmit () {
		for(int i = 0; i < allShurikens.Length; i++)
			allShurikens[i].Stop();
	}
}
