/*
 * Spins the assigned Rigidbody about direction, with torque scaled by its mass and addForcePower.
 * Start caps its angular speed; addTorque applies a continuous relative torque in local mode, or a
 * world-space impulse otherwise.
 */
using UnityEngine;

public class AddTorque : MonoBehaviour
{
    public float maxAngularVelocity;
    public bool modeLocal;
    public Rigidbody rig;
    public float addForcePower = 10;
    public Vector3 direction = new Vector3(0, 1, 0);

    void Start()
    {
        rig.maxAngularVelocity = maxAngularVelocity;
    }

    public void addTorque()
    {
        int mul = 1;

        // Flip y to follow the current spin, so a y velocity of -2 turns direction (0,1,0) into
        // (0,-1,0).
        if (rig.angularVelocity.y < 0)
            mul = -1;

        if (modeLocal == true)
        {
            rig.AddRelativeTorque(new Vector3(direction.x, direction.y * mul, direction.z) * addForcePower * rig.mass,
                ForceMode.Force //-> forceMode will affect Differently by fixedDeltaTime 
                );
        }
        else
            rig.AddTorque(new Vector3(direction.x, direction.y * mul, direction.z) * addForcePower * rig.mass,
                ForceMode.Impulse
                );
    }

    private void FixedUpdate()
    {
        
    }
}
