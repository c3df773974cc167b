using UnityEngine;
using System.Collections;

public class SequentiallyEmitting : MonoBehaviour {

    public  TimeStatus  currStatus = TimeStatus.Start;
    public  EffectProperties[]  effects = new EffectProperties[0]; // all effects
    public  bool        playOnAwake;
    public  bool        isLooped; // is loop effect, if true - looped
    /// <summary>
    /// isCanceled and canEmit are ints used as flags. An isCanceled of 1 stops looping, and a
    /// canEmit of 0 blocks Update.
    /// </summary>
    public  int         isCanceled;
    int canEmit;
    public  bool        destroyThisComponent;  
    // delay between looped emit
    public  float       minCD = 2f;
    public  float       maxCD = 3f;
    private float       nextEmitTime = -1f;

    void Start()
	{
        // if need, play on start
        if (playOnAwake)
            StartCoroutine(startEmit());
	}
	
	// Update is called once per frame
	void Update() 
    {
        if (canEmit == 0)
            return;

        // if stop effect
	   if(isCanceled == 1)
            return;

        // if is looped effect
	   if(isLooped && nextEmitTime < Time.time && nextEmitTime >= 0)
	   {
	       StartCoroutine(startEmit());
	       // The next start is timed from this moment, not from the end of the sequence. If the
	       // waits in a sequence add up to more than minCD–maxCD, runs overlap.
	       nextEmitTime = Time.time + Random.Range(minCD, maxCD);
	       print("se update");
	   }
	}

    public  void    fcCanEmit(int _emit)
    {
        canEmit = _emit;
    }

    public  void    fcExucuteFunctions()
    {
        if (currStatus == TimeStatus.Start)
            StartCoroutine(startEmit());
        else if (currStatus == TimeStatus.End)
            StartCoroutine(stopEmit());
    }

    // starting play all effect
    public IEnumerator startEmit()
    {
        print("start emit");
        // set status to uncenceled
        isCanceled = 0;

        int counter = 0;
        while (effects.Length > counter)
        {
            // wait effect emitting time
            yield return new WaitForSeconds(effects[counter].waitTime);

            if (counter >= effects.Length)
                counter--;

            // play current effect
            if(effects[counter].isLooped)
                effects[counter].effect.SendMessage("emitLoop", false, SendMessageOptions.DontRequireReceiver);
            else
                effects[counter].effect.SendMessage("emitOneTime", SendMessageOptions.DontRequireReceiver);
            counter++;
        }

        // Only this component is destroyed; the GameObject and its effects remain.
        if(destroyThisComponent)
            Destroy(this);

        // setup delatime between emit
        if (isLooped)
            nextEmitTime = Time.time + Random.Range(minCD, maxCD);
    }

    // stopping play all effect
    public IEnumerator stopEmit()
    {
        int counter = 0;
        while(effects.Length > counter)
        {
            // wait effect emitting time
            yield return new WaitForSeconds(effects[counter].waitTime);

            // stop current effect
            effects[counter].effect.SendMessage("stopEmit", SendMessageOptions.DontRequireReceiver);
            counter++;
            // Setting this flag stops Update from rescheduling until startEmit resets it to 0.
            isCanceled = 1;
        }

        if(destroyThisComponent)
            Destroy(this);
    }

    // show gizmo if need
    void    OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        for(int i = 0; i < effects.Length; i++)
        {
            // if effects is nulled, continue
            if(!effects[i].effect)
                continue;

            Gizmos.DrawLine(transform.position, effects[i].effect.transform.position);
        }
    }

    // data about effects
    [System.Serializable]
    public class EffectProperties
    {
        public Transform    effect;
        public bool         isLooped;
        public float        waitTime;
    }
}
