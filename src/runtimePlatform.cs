/*
 * Static helpers that detect the running platform, cache device hardware figures and estimate the
 * screen diagonal. fcGetPlatform maps Application.platform to a numeric code and a type (1 for
 * editor and standalone players, 2 for web players, 3 for handheld players, 0 for WSA) and stores
 * both. fcGetPlatformType and fcGetLenghtOfDiagonalInInch read the stored type, so fcGetPlatform
 * must be called before them.
 */
using UnityEngine;
using UnityEngine.UI;

public static class runtimePlatform
{		
	private static int platform;
	private static int platformType;
	
	private static float diagonalInInch;
	public static float dpi;
	
	public static int systemMemorySize;
	public static int graphicsMemorySize;
	
	public static int processorCount;
	public static string processorType;
	
	public static string graphicsDeviceName;
	
	public static string deviceModel;
	
	/// <summary>
	/// An unmatched platform leaves both stored values as they were, which is initially 0.
	/// </summary>
	public static int fcGetPlatform()
	{
		if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
        {        			
			platform = 1;
			platformType = 1;
        }
		
		
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {        			
			platform = 2;
			platformType = 1;
        }
		
		
        else if (Application.platform == RuntimePlatform.LinuxPlayer)
        {        			
			platform = 3;
			platformType = 1;					
        }	
		
		
		else if (Application.platform == RuntimePlatform.OSXPlayer)
        {        			
			platform = 4;
			platformType = 1;
        }
		
		
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {        			
			platform = 5;
			platformType = 2;
        }
		
		
		else if (Application.platform == RuntimePlatform.OSXWebPlayer)
        {        			
			platform = 6;
			platformType = 2;
        }
        

		else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {        			
			platform = 7;
			platformType = 2;
        }
        
		
		
		else if (Application.platform == RuntimePlatform.Android)
        {
			platform = 8;
			platformType = 3;
        }
        
		
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {        
			platform = 9;
			platformType = 3;
        }
        
		
		else if (Application.platform == RuntimePlatform.WP8Player)
        {        
			platform = 10;
			platformType = 3;
        }
        
		
		else if (Application.platform == RuntimePlatform.BB10Player)
        {		
			platform = 11;
			platformType = 3;
        }
        
		
		else if (Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.WSAPlayerX64)
        {		
			
			platform = 12;
			platformType = 0;
			
        }		
						
		return platform;
	}	
	
	public static int fcGetPlatformType()
	{		
		return platformType;	
	}
	
	
	
	
	
	
	public static void fcGetSystemInfo()
	{
		systemMemorySize = SystemInfo.systemMemorySize;
		graphicsMemorySize = SystemInfo.graphicsMemorySize;	
		
		processorCount = SystemInfo.processorCount;
		processorType = SystemInfo.processorType;
		
		graphicsDeviceName = SystemInfo.graphicsDeviceName;
		
		deviceModel = SystemInfo.deviceModel;
		
	}
	
	
	
	/// <summary>
	/// Handheld types scale dpi by the saved resolution setting. Level 0 halves it, level 1 takes
	/// three quarters (320 becomes 240), and the default level 2 keeps it.
	/// </summary>
	public static float fcGetLenghtOfDiagonalInInch()
	{
		dpi = Screen.dpi;
		
		if (platformType == 3)
		{
			int androidResolutionQuality 	= PlayerPrefs.GetInt ("screenResolutionData",2);
			
			
			
			if (androidResolutionQuality == 0)	
			{
				dpi = dpi/2;				
			}
			
			
			if (androidResolutionQuality == 1)	
			{
				dpi = dpi/4*3;				
			}
		}
		
		
		
		// Screen.dpi is 0 when it is unknown, and a halved zero is still zero, so 100 is used
		// instead to avoid dividing by zero.
		if (dpi == 0)
		{
			dpi = 100;
		}
		
		
		
		// Example: 1920 by 1080 at 100 dpi gives 19.2 and 10.8 inches, for a diagonal of about
		// 22.03.
		float x = Screen.width/dpi;
		float y = Screen.height/dpi;
		
		diagonalInInch = (Mathf.Sqrt((x*x) + (y*y)));
		
		return diagonalInInch;
		
	}
	
	
}
