/*
 * Switches two inspector lists of GameObjects. fcSetActive activates every activeTrue entry and
 * deactivates every activeFalse entry, while setObjectActive does only one of the two, and Start
 * can deactivate either list first. In the editor, gizmo lines link this object to its non-null
 * targets, green for activeTrue and red for activeFalse.
 */
using UnityEngine;

public class SetObjectActive : MonoBehaviour {

	public GameObject[] activeTrue  = new GameObject[0];
	public GameObject[] activeFalse = new GameObject[0];
	public bool deactiveTrueOnStart;

	public bool deactiveFalseOnStart;

	// Use this for initialization
	void Start () {
		if(deactiveTrueOnStart)
			setActiveTrueToFalse();
		
		if(deactiveFalseOnStart)
			setActiveFalse();
	}
	
	void fcSetActive() {
		setActiveTrue();
		setActiveFalse();
	}
	
	public void setActiveTrue() {
		for(int i=0;i<activeTrue.Length;i++)
			activeTrue[i].SetActive(true);
	}
	
	public void setActiveTrueToFalse() {
		for(int i=0;i<activeTrue.Length;i++)
			activeTrue[i].SetActive(false);
	}
	
	public void setActiveFalse() {
		for(int i=0;i<activeFalse.Length;i++)
			activeFalse[i].SetActive(false);
	}
	
	/// <summary>
	/// Passing false only deactivates activeFalse and leaves activeTrue as it is.
	/// </summary>
	public void setObjectActive(bool active) {
		if(active)
			setActiveTrue();
		else
			setActiveFalse();
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		
		for(int i=0;i<activeTrue.Length;i++){
			if(!activeTrue[i])
				continue;
			
			Gizmos.DrawLine(transform.position, activeTrue[i].transform.position);
		}
		
		
		Gizmos.color = Color.red;
		
		for(int i=0;i<activeFalse.Length;i++){
			if(!activeFalse[i])
				continue;
			
			Gizmos.DrawLine(transform.position, activeFalse[i].transform.position);
		}
	}
}
