/*
 * Relays this collider's trigger events as C# events that carry the transform
 * GenericFunctions.getTopParent<Rigidbody> returns for the other collider, ignoring other triggers
 * and null results; enter events are also filtered by tag and an optional TriggedObjects list.
 */
using UnityEngine;

public class TriggerColliderChild : MonoBehaviour {
    public delegate void EventHendler(Transform other);
    private TriggedObjects triggedObjects;
    /// <summary>
    /// It starts empty, so no enter event fires until tags are assigned.
    /// </summary>
    public string[] reactTags = new string[0];

    public event EventHendler ChildTriggerEnter;
    public event EventHendler ChildTriggerExit;

    public void setTriggedObjects(TriggedObjects tO)
    {
        triggedObjects = tO;
    }

    void OnTriggerEnter(Collider other)
    {
        Transform topParent = GenericFunctions.getTopParent<Rigidbody>(other.transform);
        if (topParent == null)
            return;

        if (other.isTrigger == false)
        {
            bool react = false;
            for(int i = 0; i < reactTags.Length; i++)
                if (reactTags[i] == other.tag)
                    react = true;
            if (!react)
                return;

            // With no TriggedObjects assigned, every tag-matching object raises the event; with
            // one, objects that findTransform reports are skipped.
            if (triggedObjects != null)
            {
                if (!triggedObjects.findTransform(topParent))
                    ChildTriggerEnter(topParent);
                else
                    return;
            }
            else
                ChildTriggerEnter(topParent);
        }
    }
    void OnTriggerExit(Collider other)
    {
        // The exit path has no tag or list check, so it can fire for objects whose enter was
        // filtered out.
        if (other.isTrigger == false)
        {
            Transform topParent = GenericFunctions.getTopParent<Rigidbody>(other.transform);
            if (topParent == null)
                return;
            
            ChildTriggerExit(topParent);
        }
    }
}
