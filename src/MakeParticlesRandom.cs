using UnityEngine;
using System.Collections;

public class MakeParticlesRandom : MonoBehaviour {

    public bool emitOnStart = true;
    public bool oneTimeRandom;
 
    public FireLight m_light;
    public PlayRandomAudio randomAudio;

    // set delay between restart; it is randomize
    public   float              minDelay = 0.9f;
    public   float              maxDelay = 1.1f;
    private  bool               isEmittingEnabled;
    // all particles
    private  ParticleSystem[]   allShurikens = new ParticleSystem[0];

	// Use this for initialization
	void Start() {

        allShurikens = transform.GetComponentsInChildren<ParticleSystem>();

	    // Unless oneTimeRandom is set, looping is turned off on every child system, so repeats
	    // come only from the restart coroutine.
	    if(!oneTimeRandom)
	    {
	        for(int i = 0; i < allShurikens.Length; i++)
	            allShurikens[i].loop = false;
	    }

	    if(emitOnStart)
	        StartCoroutine(randomStart());
	}

    public void emitOneTime()
    {
        emitAllpraticles();
    }

    public void stopLoopEmit()
    {
        print("set false  " + Time.time );
        isEmittingEnabled = false;
    }
	
    // play all particles
    void emitAllpraticles() 
    {
        // enable light if exists
        if(m_light)
            m_light.enableLight();

        // play random audio
        if(randomAudio)
            randomAudio.playRandomAudioNow();

        for(int i = 0; i < allShurikens.Length; i++)
        {   
            // Restarting each system from time zero before Play makes a retrigger start the effect
            // fresh instead of carrying on from where it was.
            allShurikens[i].Simulate(0, false, true);
            allShurikens[i].Play();
        }
    }

    // wait random time before start and continue
    IEnumerator randomStart() 
    {
        // set future of starting emit
        isEmittingEnabled = true;
        print("set true  " + Time.time );

        if(allShurikens.Length > 0)
        {
            // wait random start time
            yield return new WaitForSeconds(allShurikens[0].duration * Random.value * .75f);

            StartCoroutine(randomlyRestartEffect());
        }
    }

    // play particles after the random time is end
    IEnumerator randomlyRestartEffect() 
    {
        // The loop ends once stopLoopEmit clears the flag. With no child systems, nothing is ever
        // emitted.
        while (allShurikens.Length > 0 && isEmittingEnabled)
        {
            emitAllpraticles();

            if(oneTimeRandom) break;

            // The delay scales with the first system's duration. With the defaults 0.9–1.1 and a 2
            // s duration, the next emit comes 1.8–2.2 s later.
            float newTime = Random.Range(minDelay, maxDelay) * allShurikens[0].duration;
            yield return new WaitForSeconds(newTime);
        }
    }

    public void emitLoop()
    {
        isEmittingEnabled = true;
        StartCoroutine(randomlyRestartEffect());
    }
}
