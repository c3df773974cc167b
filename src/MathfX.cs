/*
 * Static helpers that turn bools into 0/1 and back, and give the vertical angle in degrees from a
 * target up to a position.
 */
using UnityEngine;

public class MathfX : MonoBehaviour {
	
	
	public static int boolToInt(bool value){
		if(value){
			return 1;
		}
		return 0;
	}

	public static bool intToBool(int value){
		// Only exactly 1 maps to true; 2 or -1 give false.
		if(value == 1){
			return true;
		}
		return false;
	}
	
	public static float uhelX(Vector3 myPosition, Vector3 targetPosition){
		//Angle between myTransform and target in the y-axis (degrees)
		float dist = Vector3.Distance(myPosition, targetPosition);
		if(dist==0)return 0;
		float dy = myPosition.y - targetPosition.y;
		// With the position 1 unit above the target at distance 2, asin(0.5) gives 30 degrees;
		// below the target the angle is negative.
		float angle = Mathf.Asin(dy/dist) * 180 / Mathf.PI;
		return angle;
	}
}
