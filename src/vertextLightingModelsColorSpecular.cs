/*
 * Gives the same startup recolor as the standard variant. Here fcSetMyShader uses the specular
 * shader from qualitySettings.qs and applies at once, without a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class vertextLightingModelsColorSpecular : MonoBehaviour
{	
	public Color vertextLightingNewColor;
	
	
	public int renderingPath;
	
	
	
	
	public Shader myShader;
	
	void Start ()
	{					
		myShader = qualitySettings.qs.myStandardShaderSpecular;
				
		renderingPath 		= PlayerPrefs.GetInt ("renderingPathData",1);	
						
		if (renderingPath == 0)
		{
			Renderer rendererObject = GetComponent <Renderer>();
				
			rendererObject.material.SetColor("_Color",vertextLightingNewColor);						
		}
	}	
	
	
	
	
	public void fcSetMyShader()
	{
		
		MeshRenderer myMeshRenderer = GetComponent<MeshRenderer>();
		SkinnedMeshRenderer mySkinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		
		
		
		
		if (myMeshRenderer != null)
		{		
			myMeshRenderer.material.SetFloat ("_BumpScale",0.0f);
			myMeshRenderer.material.SetTexture ("_BumpMap",null);														
			myMeshRenderer.material.shader = myShader;		
		}	
		else if (mySkinnedMeshRenderer != null)
		{
			mySkinnedMeshRenderer.material.SetFloat ("_BumpScale",0.0f);
		}
	}	
}
