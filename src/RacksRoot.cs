/*
 * Gives each listed rack its array index as its ID on Awake.
 */
using UnityEngine;

public class RacksRoot : MonoBehaviour {


	public RackScript[] racks = new RackScript[0];

	void Awake () {
		for (int r = 0; r < racks.Length; r++) {
			racks[r].setRackID(r);
		}
	}
}
