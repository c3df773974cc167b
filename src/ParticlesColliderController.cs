using UnityEngine;

[RequireComponent(typeof(TriggerColliderParent))]
public class ParticlesColliderController : MonoBehaviour {

    // collider transform and collider
    public Transform tCollider;
    private SphereCollider m_Collider;
    // start and end of movement
    public Transform pointA;
    public Transform pointB;
    // trigger object component
    private TriggedObjects triggedObjects;

    [SerializeField] bool  applyDamage;
    // curve of movement
    public  AnimationCurve 		positionCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    private float               startTime = -1f;	// start animate time
    [SerializeField] private float animationTime = 1f;
    [SerializeField] float  startRadius = 1f;
    [SerializeField] float  endRadius = 1f;
    [SerializeField] float  maxForce = 1f; // max force applying for object
    [SerializeField] float  damageMultiplier = 2f; // multiplier of damage (from object velocity)
    public float radius = 5f;
    public float power = 10f;

    void Start() 
    {
        if(!triggedObjects)
            triggedObjects = GetComponent<TriggedObjects>();
        // get collider and deactivate
        m_Collider = tCollider.GetComponent<SphereCollider>();
        // The collider stays disabled until startAnimation enables it.
        m_Collider.enabled = false;
    }

    void FixedUpdate() 
	{  
        // movement
		if (startTime!=-1) 
		{
            // A startTime of -1 means idle, so the movement block runs only after startAnimation.
            float dt = Time.time-startTime;
			float pos = positionCurve.Evaluate(Mathf.Clamp(dt/animationTime,0,1));
			// set position
			tCollider.position = Vector3.Lerp(pointA.position,pointB.position,pos);
            // scaling
            m_Collider.radius = Mathf.Lerp(startRadius, endRadius, dt / animationTime);
            // if animation is end
            if(dt >= animationTime)
            {
                startTime = -1;
                m_Collider.enabled = false;
                // At the end of the run the collider is lifted 50 units above its end point.
                tCollider.position = tCollider.position + Vector3.up * 50f;
            }
		}

        // apply force for objects
        for(int i = 0; i < triggedObjects.triggerObjects.Length; i++)
            calculateApplyForce(triggedObjects.triggerObjects[i], ForceMode.VelocityChange);
	}

    // call this for start trigger
	public void startAnimation()
	{
        // set part elements
		startTime = Time.time;
		m_Collider.enabled = true;
        m_Collider.radius = startRadius;
		tCollider.position = pointA.position;
        // set force for objects in explosion
        explosionForce();
	}

    // apply force for object
    void calculateApplyForce(Transform other, ForceMode mode)
    {
        // object rigidbody
        Rigidbody rb = other.GetComponent<Rigidbody>();
        // Kinematic bodies get no force and no damage.
        if(rb.isKinematic)
            return;
        // direction from center to object
        Vector3  forceDirection = (other.transform.position - tCollider.position).normalized;
        // calculate value of force
        float valueForce = Mathf.Lerp(1f, .0f, (other.transform.position - tCollider.position).magnitude / (m_Collider.radius + .45f)) * maxForce;
        // add force
        rb.AddForce(forceDirection * valueForce, mode);
        // if player run damage via mass
        if(applyDamage && other.tag == "Player")
        {
            // Damage is the applied force times damageMultiplier. For example, a force of 0.5 with
            // the default multiplier 2 gives 1.
            other.SendMessage("fcStartPlayerDamageOnce", valueForce * damageMultiplier);
        }
    }

    // apply  explosion force
    void explosionForce()
    {
        // explotion pos
        Vector3 explosionPos = transform.position;
        // apply explotion force
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        // The explosion is centred on this object, not on the moving collider, and it reaches only
        // rigidbodies within radius. The 3.0 upwards modifier lifts them.
        foreach (Collider hit in colliders)
        {
            // attach rigidbody
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            // if this is rigidbody
            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
        }
    }
}
