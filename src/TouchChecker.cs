/*
 * Splits the screen into left and right touch pads, hands each new touch to the pad it lands in,
 * and keeps the stored touch indices of pads and buttons aligned with Unity's touch list as
 * touches start and end. When a touch begins, existing indices at or above it are shifted up
 * before the pad takes it. When a touch ends, the pad is released and indices above it are shifted
 * down at the end of the frame. After routing, every pad recomputes its axis each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class TouchChecker : MonoBehaviour
{
	public static TouchChecker staticTC;
	public CanvasScaler UIBtnsScaler;
	public CanvasScaler UITextScaler;
	
	public UITouchPad[] pady = new UITouchPad[0];
	public UIButton[] btn = new UIButton[0];
	
	public GUISkin st;
	
	void Awake () 
	{
		staticTC = this;
	}

	void Start ()
	{
		var w = ScreenScript.screenWidth;
		var h = ScreenScript.screenHeight;
		
		// Start writes to the first two pads, so pady needs at least two entries.
		pady[0].rect = new Rect(0, 0, w/2, h);
		pady[1].rect = new Rect(w/2, 0, w/2, h);
	
		// Reference resolution is multiplied by UIScale, e.g. 800x600 with scale 1.5 becomes
		// 1200x900; the text scaler copies the result.
		UIBtnsScaler.referenceResolution = new Vector2(UIBtnsScaler.referenceResolution.x * ScreenScript.UIScale, UIBtnsScaler.referenceResolution.y * ScreenScript.UIScale);
		UITextScaler.referenceResolution = UIBtnsScaler.referenceResolution;
	}

	void Update () 
	{
		for (int t = 0; t < Input.touchCount; t++)
		{
			if (Input.GetTouch(t).phase == TouchPhase.Began) 
			{
				for(int r=0; r<pady.Length;r++)
				{
					if (pady[r].rect.Contains(Input.GetTouch(t).position)) 
					{
						IncreaseDecreasedTouchesID(t);
						pady[r].Pressed(t);
					}
				}
			}
			else if(Input.GetTouch(t).phase == TouchPhase.Ended || Input.GetTouch(t).phase == TouchPhase.Canceled) 
			{
				for(int r=0; r<pady.Length;r++)
				{
					if(pady[r].m_Id == t)
					{
						pady[r].Released();

						// Deferring the shift keeps the other pads' indices unchanged while this
						// frame's loops and CalculateAxis still run.
						StartCoroutine(DecreaseHigherTouchID(t));
					}
				}
			}	
		}
		
		for(int r=0; r<pady.Length;r++)
		{
			pady[r].CalculateAxis();
		}
	}

	public void IncreaseDecreasedTouchesID( int _id ) 
	{
		for(int r=0; r<pady.Length;r++)
		{
			// Uses >= so a tracked index equal to the new touch's index is moved up too.
			if(pady[r].m_Id >= _id) pady[r].m_Id++;
		}
		
		for(int t=0;t<btn.Length;t++)
		{
			if(btn[t].m_Id >= _id) btn[t].m_Id++;
		}
	}

	public IEnumerator DecreaseHigherTouchID ( int _id ) 
	{
		yield return new WaitForEndOfFrame();
		DecreaseTouchesNow(_id);
	}

	public void DecreaseTouchesNow( int _id ) 
	{
		for(int r=0; r<pady.Length;r++)
		{
			if(pady[r].m_Id > _id) pady[r].m_Id--;
		}
		
		for(int t=0;t<btn.Length;t++)
		{
			if(btn[t].m_Id > _id ) btn[t].m_Id--;
		}
	}
	
	void OnDestroy()
	{
		PlayerInputs.deleteArrays();
	}
}
