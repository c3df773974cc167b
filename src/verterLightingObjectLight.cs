/*
 * When the saved rendering path is 0, swaps this object's material shader to the legacy vertex-lit
 * shader. Any other path, including the default of 1, leaves the material alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class verterLightingObjectLight : MonoBehaviour
{	
	public Shader vertexLightingShader;
	
	public int renderingPath;	
	
	
	void Start ()
	{					
		renderingPath 		= PlayerPrefs.GetInt ("renderingPathData",1);	
						
		if (renderingPath == 0)
		{
			Renderer rendererObject = GetComponent <Renderer>();
					
			vertexLightingShader = Shader.Find("Legacy Shaders/VertexLit");
				
			rendererObject.material.shader = vertexLightingShader;							
		}
	}	
	
	
	void Update ()
	{
	}
}
