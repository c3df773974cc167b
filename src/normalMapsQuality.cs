/*
 * Reads the saved normal-map setting at startup (default 1) and, when it is 0, clears the _BumpMap
 * texture on this object's MeshRenderer material.
 */
using UnityEngine;
using UnityEngine.UI;

public class normalMapsQuality : MonoBehaviour
{	
	public int normalMaps;
	public MeshRenderer meshRendererObject;
	
	
	void Start ()
	{					
		normalMaps = PlayerPrefs.GetInt ("normalMapsData", 1);	
		
		if (normalMaps == 0)
		{
			meshRendererObject = GetComponent <MeshRenderer>();
			if (meshRendererObject != null)
			{					
				meshRendererObject.material.SetTexture("_BumpMap",null);				
			}
		}
	}	
	
	
	void Update ()
	{

	}
}
