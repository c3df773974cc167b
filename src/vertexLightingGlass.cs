/*
 * When the saved rendering path is 0, replaces this renderer's material shader with the one found
 * by the name "GUI/Text Shader". Other paths keep the material unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class vertexLightingGlass : MonoBehaviour
{	
	public Shader vertexLightingShader;
	
	public int renderingPath;
	
	
	void Start ()
	{					
		renderingPath 		= PlayerPrefs.GetInt ("renderingPathData",1);	
						
		if (renderingPath == 0)
		{
			Renderer rendererObject = GetComponent <Renderer>();
					
			vertexLightingShader = Shader.Find("GUI/Text Shader");
				
			rendererObject.material.shader = vertexLightingShader;	
		}
	}	
}
