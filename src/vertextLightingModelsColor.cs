/*
 * Adapts one model to the quality settings. At startup it recolors the material when the saved
 * rendering path is 0. On the fcSetMyShader broadcast it removes normal mapping and switches to
 * the shared standard shader taken from qualitySettings.qs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class vertextLightingModelsColor : MonoBehaviour
{	
	public Color vertextLightingNewColor;
	
	
	public int renderingPath;
	
	
	
	
	public Shader myShader;
	
	void Start ()
	{					
		myShader = qualitySettings.qs.myStandardShader;
				
		renderingPath 		= PlayerPrefs.GetInt ("renderingPathData",1);	
						
		if (renderingPath == 0)
		{
			Renderer rendererObject = GetComponent <Renderer>();
				
			rendererObject.material.SetColor("_Color",vertextLightingNewColor);						
		}
	}	
	
	
	
	
	public void fcSetMyShader()
	{
		StartCoroutine(disableNormalMaps());
	}
	
	
	
	
	IEnumerator disableNormalMaps()
	{
		
		MeshRenderer myMeshRenderer = GetComponent<MeshRenderer>();
		SkinnedMeshRenderer mySkinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		
		
		
		// Both renderers are looked up before the 0.2 second wait. A MeshRenderer takes precedence
		// over a SkinnedMeshRenderer, and with neither present nothing changes.
		yield return new WaitForSeconds(.2f);   
		
		if (myMeshRenderer != null)
		{		
			myMeshRenderer.material.SetFloat ("_BumpScale",0.0f);
			myMeshRenderer.material.SetTexture ("_BumpMap",null);														
			myMeshRenderer.material.shader = myShader;		
		}	
		else if (mySkinnedMeshRenderer != null)
		{
			mySkinnedMeshRenderer.material.SetFloat ("_BumpScale",0.0f);
			mySkinnedMeshRenderer.material.SetTexture ("_BumpMap",null);														
			mySkinnedMeshRenderer.material.shader = myShader;		
		}
	}
}
