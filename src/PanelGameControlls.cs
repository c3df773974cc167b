/*
 * Turns a click or a newly begun touch that hits colliderPanel into an actionPerformed event
 * carrying the world hit point, but only while the panel is active. setObjectActive switches the
 * input handling and the canvas raycaster together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameControlls : MonoBehaviour {
	public BoxCollider colliderPanel;
	public bool isActive = false;
	public GraphicRaycaster panelCanvas;
	
	void Start(){
		panelCanvas.enabled = false;
	}
	
	public delegate void EventHendler(Vector3 pos);
	public event EventHendler actionPerformed;
	
	void Update(){
		if (!isActive){
			return;
		}
		// (-1,-1,-1) means no press began this frame; when touches exist, only the first touch in
		// its Began phase counts and the mouse is ignored.
		Vector3 touchPos = Vector3.one * -1;
		if (Input.touchCount == 0){
			if (Input.GetMouseButtonDown(0)){
				touchPos = Input.mousePosition;
			}
		}else{
			for (int i=0; i < Input.touchCount; ++i){
				if (Input.touches[i].phase == TouchPhase.Began){
					touchPos = Input.GetTouch(i).position; 
					break;
				}
			}
		}
		if (touchPos != Vector3.one * -1){
			Ray touchRay = Camera.main.ScreenPointToRay(touchPos);
			RaycastHit hit;
			// A press counts only if the ray hits this exact collider within 5 units of the main
			// camera.
			if(Physics.Raycast(touchRay, out hit, 5) && hit.collider == colliderPanel){				
				mouseClicked(hit.point);
			}
		}
	}
	
	void mouseClicked(Vector3 pos){
		if (isActive){
			// Needs a subscriber, such as PongManager.platformMove, attached before the panel is
			// activated.
			actionPerformed(pos);
		}
	}
	
	public void setObjectActive(bool _active){
		isActive = _active;
		panelCanvas.enabled = _active;
	}
}
