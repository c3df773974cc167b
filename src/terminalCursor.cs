/*
 * Makes a terminal's screen usable while the player stands in its trigger: entry enables the
 * canvas raycaster and interaction, selects the first button and notifies parents and objectRoot,
 * and exit reverses all of it. On screens under 4.9 inches diagonal, Update also narrows the main
 * camera's field of view while the player faces the display, then widens it back after the player
 * looks away or leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class terminalCursor : MonoBehaviour {
	public enum cameraStateEnum {
        ZoomingIn,
        ZoomingOut,
        Zoomed,
        Unzoomed
    }

    public int platform;
    public int platformType;
    public CanvasGroup displayCanvas;
    public GameObject firtsTerminalButton;
    public Transform playerInventory;
    public Camera mainCamera;
    public cameraStateEnum currentCameraState = cameraStateEnum.Unzoomed;
    public float originalFov;
    public float triggerFov;
	public bool changeFOV = true;

    public GraphicRaycaster canvasUISide;

    public Transform objectRoot;

    public bool isDisplayTrigged = false;

    /// <summary>
    /// The default of 5 keeps zooming off until Start reads the real diagonal.
    /// </summary>
    private float diagonalInInch = 5f;

 	void Awake () {
		platform = runtimePlatform.fcGetPlatform();
        platformType = runtimePlatform.fcGetPlatformType();
	}

	void Start () {
		canvasUISide.enabled = false;

		mainCamera = Camera.main;
        
        if(changeFOV == true) {
        	originalFov = mainCamera.fieldOfView;
        	// The zoomed view is two thirds of the original, so 60 gives 40.
        	triggerFov = (originalFov / 3) * 2;
        }

        playerInventory = GameObject.FindGameObjectWithTag("playerInventory").transform;
        displayCanvas.interactable = false;

        diagonalInInch = runtimePlatform.fcGetLenghtOfDiagonalInInch();

	}
	
	void Update () {
		if(changeFOV == true  && diagonalInInch < 4.9f) {
			if(isDisplayTrigged) {
				float cameraYFov = MathfX.uhelX(mainCamera.transform.position, canvasUISide.transform.position);
				float cameraXEulerAngle = mainCamera.transform.eulerAngles.x;

				// Euler angles run 0..360; 350 becomes -10 so small upward and downward tilts
				// compare symmetrically.
				if(cameraXEulerAngle > 180){
					cameraXEulerAngle = cameraXEulerAngle - 360;
				}
				
				float difY = cameraYFov - cameraXEulerAngle;
				
				float direction = Mathf.Atan2(canvasUISide.transform.position.x - mainCamera.transform.position.x, canvasUISide.transform.position.z - mainCamera.transform.position.z) * Mathf.Rad2Deg - mainCamera.transform.eulerAngles.y;
		
				// Wraps the heading difference into -180..180 so a display just left of the view
				// reads as a small negative value.
				if(direction > 180) {
					direction -= 360;
				} else if (direction < - 180) {
					direction += 360;
				}
				
				print(direction);

				// The zoom holds only while both offsets stay within 20.
				if( Mathf.Abs(difY) > 20 || Mathf.Abs(direction) > 20) {
					zoomCameraOut();
				} else {
					zoomCameraIn();
				}
			} else {
				// After leaving, the zoom-out continues until zoomCameraOut reaches the original
				// value and marks the state Unzoomed.
				if(currentCameraState == cameraStateEnum.ZoomingOut) {
					zoomCameraOut();
				}
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player")) {
			isDisplayTrigged = true;
			SendMessageUpwards("interactionInputOn", SendMessageOptions.DontRequireReceiver);
			currentCameraState = cameraStateEnum.ZoomingIn;
		
			displayCanvas.interactable = true;

			if(firtsTerminalButton != null) {
				EventSystem.current.SetSelectedGameObject(firtsTerminalButton);
			}	
			canvasUISide.enabled = true;
			
			if(objectRoot != null) {
				objectRoot.BroadcastMessage("interactionOn", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.CompareTag("Player")) {
			isDisplayTrigged = false;
			SendMessageUpwards("interactionInputOff", SendMessageOptions.DontRequireReceiver);
			currentCameraState = cameraStateEnum.ZoomingOut;

			displayCanvas.interactable = false;
			
			canvasUISide.enabled = false;
			if(objectRoot != null) {
				objectRoot.BroadcastMessage("interactionOff", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void zoomCameraIn() {

		// At 50 per second, 60 down to 40 takes 0.4 s; the clamp stops exactly at triggerFov.
		if(mainCamera.fieldOfView > triggerFov) {
			mainCamera.fieldOfView = Mathf.Clamp(mainCamera.fieldOfView - Time.deltaTime * 50f, triggerFov, originalFov);
			
		}
	}

	/// <summary>
	/// Widens at 75 per second, 40 back to 60 in about 0.27 s; once at the original value the state
	/// becomes Unzoomed.
	/// </summary>
	void zoomCameraOut() {
		if(mainCamera.fieldOfView < originalFov) {
			mainCamera.fieldOfView = Mathf.Clamp(mainCamera.fieldOfView + Time.deltaTime * 75f, triggerFov, originalFov);
		} else {
			currentCameraState = cameraStateEnum.Unzoomed;
		}
		
	}

	/// <summary>
	/// Takes effect on the next trigger entry, where this button gets selected.
	/// </summary>
	void fcSetFirstSelectedButton(GameObject _button) {
		firtsTerminalButton = _button;
	}
}
