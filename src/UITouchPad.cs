using UnityEngine;
using UnityEngine.EventSystems;

public class UITouchPad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public enum AxisOption
	{
		// Options for which axes to use
		Both, // Use both
		OnlyHorizontal, // Only horizontal
		OnlyVertical // Only vertical
	}

	public enum ControlStyle
	{
		Absolute,
		Relative,
		Swipe,
	}

	public TouchChecker tc;
	public AxisOption axesToUse; // The options for the axes that the still will use
	public ControlStyle controlStyle; // Control style to use
	public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
	public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
	public float Xsensitivity = 1f;
	public float Ysensitivity = 1f;
	public AnimationCurve curveHorizontal= new AnimationCurve(new Keyframe(0f,0f),new Keyframe(1f,1f));
	public AnimationCurve curveVertical= new AnimationCurve(new Keyframe(0f,0f),new Keyframe(1f,1f));

	
	public int m_Id = -1; // current touch id for handing touch down/up events
		
	private bool m_UseX; // Toggle for using the x axis
	private bool m_UseY; // Toggle for using the Y axis
	public bool m_Dragging;
	private Vector2 m_PreviousTouchPos; // Swipe style control touch
	
	private Vector3 m_Center;
	
	public float randiusCmRelative = 1f;
	
	private PlayerInputs.AxisClass horizontalAxis; // Reference to the joystick in the cross platform input
	private PlayerInputs.AxisClass verticalAxis;
	private float radiusPixels;
	public Rect rect;

	private float firstPressedFrame = -5f;// start is -5

	private float multipleSwipeByDPI;

	void Start ()
	{
		CreateVirtualAxes();
		
		var _dpi = ScreenScript.dpi;
		// Pixels per centimetre times radius. At 254 dpi a 1 cm radius is 100 pixels.
		radiusPixels = (_dpi/2.54f) * randiusCmRelative; 
		
		// Equals 300/dpi, scaling swipe deltas to a 300 dpi screen; at 600 dpi they are halved.
		multipleSwipeByDPI = 1 / (_dpi / 300f);
	}
	
	void CreateVirtualAxes ()
	{
		// set axes to use
		m_UseX = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal;
		m_UseY = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical;
		
		// create new joystick
		if (m_UseX) {
			// Only the used axes are created, and UpdateVirtualAxes checks the same flags before
			// writing them.
			horizontalAxis = new PlayerInputs.AxisClass(horizontalAxisName);
			PlayerInputs.addAxis(horizontalAxis);
		}
		if (m_UseY) {
			verticalAxis = new PlayerInputs.AxisClass( verticalAxisName);
			PlayerInputs.addAxis(verticalAxis);
		}
	}
	
	public void CalculateAxis()
	{
		
		if(m_Dragging==true)
		{
			// m_Id is a touch index, so it is checked against the current touch count before
			// indexing.
			if(Input.touchCount>m_Id && m_Id!=-1)
			{
				if (controlStyle == ControlStyle.Swipe) {
					// The centre becomes last frame's position, so Swipe outputs movement since
					// the previous frame.
					m_Center = m_PreviousTouchPos;
					m_PreviousTouchPos = Input.touches[m_Id].position;
				}
				
				// calculate the playerControl offset from the center
				Vector2 _playerControl  = new Vector2(Input.touches[m_Id].position.x - m_Center.x, Input.touches[m_Id].position.y - m_Center.y);
				_playerControl = new Vector2(_playerControl.x * Xsensitivity, _playerControl.y * Ysensitivity);
				
				if (controlStyle == ControlStyle.Relative) // use relative mode
				{
					var _magnitude = _playerControl.magnitude;
					// The offset is clamped to the radius. With radius 100, (50,-150) becomes
					// about (31.6,-94.9).
					if (_magnitude > radiusPixels) 
					{
						_playerControl = _playerControl / _magnitude * radiusPixels;
					}

					var _x = 0f;
					var _y = 0f;
					// Lerp from 0 to 1 just clamps the ratio, giving -1..1 per axis; the example
					// gives about (0.32,-0.95).
					if(_playerControl.x != 0) _x = Mathf.Lerp(0, 1, Mathf.Abs(_playerControl.x)/radiusPixels ) * Mathf.Sign(_playerControl.x);
					if(_playerControl.y != 0) _y = Mathf.Lerp(0, 1, Mathf.Abs(_playerControl.y)/radiusPixels ) * Mathf.Sign(_playerControl.y);
					_playerControl = new Vector2(_x, _y);
					
					
					// The curves shape each axis's size while keeping its sign.
					_playerControl = new Vector2(curveHorizontal.Evaluate(Mathf.Abs(_playerControl.x))*Mathf.Sign(_playerControl.x), curveVertical.Evaluate(Mathf.Abs(_playerControl.y))*Mathf.Sign(_playerControl.y));
					
				}
				
				else if(controlStyle == ControlStyle.Swipe)
				{
					_playerControl *= multipleSwipeByDPI;
				}

				// The output ramps up over the first 0.1 s after the press; at 0.05 s it is half
				// strength.
				_playerControl = Vector2.Lerp(Vector2.zero, _playerControl, (Time.time-firstPressedFrame)/0.1f);
				// update the virtual axes
				UpdateVirtualAxes(_playerControl);
			}
		}
		
	}
	
	void UpdateVirtualAxes (Vector2 value)
	{
		if (m_UseX)
			horizontalAxis.setValue(value.x);
		if (m_UseY)
			verticalAxis.setValue(value.y);
	}

	public void OnPointerDown(PointerEventData data)
	{
		

	}

	public void Pressed( int _id ) 
	{
		m_Dragging = true;
		m_Id = _id;

		firstPressedFrame = Time.time;
		
		// In Absolute mode the centre is never set, so it stays at zero and the raw touch position
		// is used.
		if (controlStyle != ControlStyle.Absolute)
		{
			m_Center = Input.GetTouch(m_Id).position;
			m_PreviousTouchPos = m_Center;
		}

	}
	
	public void OnPointerUp(PointerEventData data)
	{

	}
	
	public void Released()
	{
		m_Dragging = false;
		m_Id = -1;

		firstPressedFrame = -5f;

		// Axes are zeroed so nothing keeps moving after the finger lifts.
		UpdateVirtualAxes(Vector3.zero);
	}
	

}
