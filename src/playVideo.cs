using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; both callbacks are empty.
/// </summary>
public class playVideo : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{			
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{	
		
	}
	
	
	
	
	
}
