/*
 * Loads saved graphics options from PlayerPrefs and applies them to the camera, the image effects,
 * the scene lights and the child renderers. Awake registers the instance in the static qs,
 * disables the three effect components and reads every setting. Start then runs setQuality, which
 * yields once, gathers lights and mesh renderers under the two parent objects, and sets each
 * feature from its 0/1 flag or numbered level. Normal maps are turned off by broadcasting
 * fcSetMyShader to the renderer hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class qualitySettings : MonoBehaviour
{
	public GameObject lightingParent;
	public GameObject meshRenderersParent;
	
	public MonoBehaviour myCamMotBlur;
	public MonoBehaviour myBloom;
	public MonoBehaviour myAO;
	
	public int cameraMotionBlur;
	public int bloom;
	public int ssao;	
	public int softParticles;	
	
	public Camera mainCamera;
	
	public int renderingPath;
	
	public int lightingQuality;
	public Color ambientColor;
	
	public int shadowQuality;
	
	public int normalMaps;
	
	public Shader myStandardShader;
	public Shader myStandardShaderSpecular;
	
	
	/// <summary>
	/// Set in Awake so that other components can read the shader fields from their Start, which
	/// Unity runs after the Awake calls.
	/// </summary>
	public static qualitySettings qs;
	
	public int hdrQuality;
	
	public Light[] sceneLights;
	public MeshRenderer[] sceneMeshRenderers;
	
	
	void Awake() 
	{		
		qs = this;
				
		myCamMotBlur.enabled = false;		
		myBloom.enabled = false;
		myAO.enabled = false;			
					
		cameraMotionBlur 	= PlayerPrefs.GetInt ("cameraMotionData",0); 
		ssao 				= PlayerPrefs.GetInt ("ssaoData",0);
		bloom 				= PlayerPrefs.GetInt ("bloomData",0);	
		softParticles 		= PlayerPrefs.GetInt ("softParticlesData",0);	
		
		renderingPath 		= PlayerPrefs.GetInt ("renderingPathData",1);
			
		lightingQuality 	= PlayerPrefs.GetInt ("lightingQualityData",1);
			
		shadowQuality 	= PlayerPrefs.GetInt ("shadowQualityData",0);
		
		normalMaps 			= PlayerPrefs.GetInt ("normalMapsData",1);				
		
		hdrQuality			= PlayerPrefs.GetInt ("hdrData",0);
		
		// Overrides the loaded value, so setQuality leaves myAO disabled unless ssao is changed
		// before it runs.
		ssao =0;
	
	}
	
	
	void Start() 
	{		
		StartCoroutine(setQuality());
		RenderSettings.ambientLight = ambientColor;
	}
	
	IEnumerator setQuality() 
	{
		// Start continues past this yield and sets the ambient light before the remaining settings
		// are applied.
		yield return new WaitForSeconds(0f);   
		
		// Passing true includes inactive children in both arrays.
		sceneLights = lightingParent.GetComponentsInChildren<Light>(true);
		sceneMeshRenderers = meshRenderersParent.GetComponentsInChildren<MeshRenderer>(true);
		
		if (cameraMotionBlur == 1)
		{
			myCamMotBlur.enabled = true;		
		}
		else
		{
			myCamMotBlur.enabled = false;					
		}
		
		if (bloom == 1)
		{
			myBloom.enabled = true;		
		}
		else
		{
			myBloom.enabled = false;					
		}	
		
		
		// Soft particles need a camera depth texture. With normal maps on, the combined
		// depth-normals texture is requested instead.
		if (softParticles == 1)
		{
			if (normalMaps == 1)
			{
				mainCamera.depthTextureMode = DepthTextureMode.DepthNormals;	
			}
			else
			{					
				mainCamera.depthTextureMode = DepthTextureMode.Depth;	
			}
			
		}
		else
		{					
			mainCamera.depthTextureMode = DepthTextureMode.None;	
		}	
		
		if (normalMaps == 0)
		{
			fcTurnOffNormalMaps();			
		}
		
		if (hdrQuality == 1)
		{
			mainCamera.hdr = true;
		}
		else
		{
			mainCamera.hdr = false;					
		}
		
		
		if (ssao == 1)
		{
			myAO.enabled = true;		
		}
		else
		{
			myAO.enabled = false;					
		}
		
		// Values outside 0 to 3 leave the camera's rendering path unchanged.
		if (renderingPath == 0)
		{
			mainCamera.renderingPath = RenderingPath.VertexLit;				
		}
		
		if (renderingPath == 1)
		{
			mainCamera.renderingPath = RenderingPath.Forward;				
		}
		
		if (renderingPath == 2)
		{
			mainCamera.renderingPath = RenderingPath.DeferredLighting;				
		}
		
		if (renderingPath == 3)
		{
			mainCamera.renderingPath = RenderingPath.DeferredShading;				
		}
		
		foreach(Light lightX in sceneLights) 
		{
			// Level 0 disables every light; level 1 forces vertex lighting and level 2 pixel lighting.
			if (lightingQuality == 0)
			{
				lightX.enabled = false;				
			}
			else if (lightingQuality > 0)
			{
				lightX.enabled = true;
				if (lightingQuality == 1)
				{
					lightX.renderMode = LightRenderMode.ForceVertex;	
				}
					
				if (lightingQuality == 2)
				{
					lightX.renderMode = LightRenderMode.ForcePixel;									
				}
				
				
				
				// Shadows are set only for enabled lights, and a level outside 0 to 2 keeps the
				// light's current shadow type.
				if (shadowQuality == 0)
				{
					lightX.shadows = LightShadows.None;
				}
				
				if (shadowQuality == 1)
				{					
					lightX.shadows = LightShadows.Hard;
				}
				
				if (shadowQuality == 2)
				{			
					lightX.shadows = LightShadows.Soft;									
				}
			}
		}
	}
	
	/// <summary>
	/// Clones every light at its own position and rotation and destroys the original object. It
	/// also turns off shadow casting on renderers not tagged DynamicObject, and that renderer pass
	/// repeats once per light.
	/// </summary>
	void fcDublicateLightsForDynamicShadows()
	{		
		foreach(Light lightX in sceneLights) 
		{
			Light LightXDuplicatedForDynamicShadows = Instantiate(lightX,lightX.transform.position,lightX.transform.rotation) as Light;				
			
			Destroy(lightX.gameObject);
			
			foreach(MeshRenderer meshRendererX in sceneMeshRenderers) 
			{
				if(!meshRendererX.gameObject.CompareTag("DynamicObject"))
				{					
					meshRendererX.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
			}	
		}
	}		
	
	void fcTurnOffNormalMaps()
	{
		// Every component under meshRenderersParent that defines fcSetMyShader receives this call.
		meshRenderersParent.BroadcastMessage("fcSetMyShader");	
	}
	
	
	void Update ()
	{			
	}
}
