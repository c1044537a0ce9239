/*
 * Drives a VR pointer. LateUpdate moves it with the camera or the right-hand tracked node, then
 * raycasts 40 units forward, tracks currentCollider and sends enter and exit messages. Update
 * polls GetActionState, which reads the mouse, joystick buttons or a gaze dwell timer by
 * actionButtonType. On a true state it sends the main action to currentCollider and sets
 * uiInteractive.buttonState and fireGO. ChangeControlType runs in Start, after the initial local
 * pose is recorded.
 */
using UnityEngine;
using UnityEngine.VR;
using UnityEngine.UI;

public class VRcontrollerScript : MonoBehaviour {
	public enum ControlType
	{
		mountedToCamera,
		viveController,
		oculusController,
		dayDreamController
	}
		
	public enum ActionButtonType
	{
		mouseDown,
		controller,
		sight
	}

	public ControlType controlType;
	public ActionButtonType actionButtonType;
	public Vector3 additionalRotVector;
	public Transform cameraTransform;
	Vector3 initLocalPosition;
	Quaternion initLocalRotation;
	public Transform actionTransform;
	public UILaserInteractive uiInteractive;

	public Collider currentCollider;

	public GameObject fireGO;

	/// <summary>
	/// VR on a Windows editor or player gives viveController with controller buttons. No VR on
	/// Android or iOS gives mountedToCamera with sight. Otherwise, only in the editor, it gives
	/// mountedToCamera with mouseDown. Any other case, such as VR on Android, keeps the inspector
	/// values.
	/// </summary>
	public void ChangeControlType()
	{
		if (VRSettings.enabled)
		{
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
			{
				controlType = ControlType.viveController;
			    actionButtonType =ActionButtonType.controller;
				return;
			}
		}

		if (!VRSettings.enabled)
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				controlType = ControlType.mountedToCamera;
				actionButtonType = ActionButtonType.sight;
				return;
			}
		}

		if (Application.isEditor)
		{
			controlType = ControlType.mountedToCamera;
			actionButtonType = ActionButtonType.mouseDown;
		}
	}

    public static VRcontrollerScript instance;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
		// LateUpdate uses this pose as the offset from the camera in mountedToCamera mode.
		initLocalPosition = transform.localPosition;
		initLocalRotation = transform.localRotation;
		RecountCharacterJoints();
		ChangeControlType();	
		// Setting this five seconds back lets gaze dwell work from the first frame instead of
		// being blocked for five seconds.
		lastUseButton = Time.time - 5;
	}

	public void RecountCharacterJoints()
	{
        // Finds every active CharacterJoint in the loaded scenes and caches them in ropesJoints.
        ropesJoints = FindObjectsOfType<CharacterJoint>();
	}

	CharacterJoint[] ropesJoints;
	public float PointToLineDistance(Vector3 lineO, Vector3 lineDir, Vector3 point)
	{
		// Dividing the cross product by lineDir's length means lineDir need not be normalized.
		// Origin, direction (2,0,0) and point (1,3,0) give 6/2 = 3. A zero lineDir gives 0/0,
		// which is NaN.
		return Mathf.Abs(Vector3.Cross(point-lineO, lineDir).magnitude)/lineDir.magnitude;
	}

	void DoMainAction()
	{
		if (currentCollider != null)
		{
			// With DontRequireReceiver, colliders without a handler are ignored.
			currentCollider.SendMessage("OnVrControllerMainAction", SendMessageOptions.DontRequireReceiver);
		}
	}

	Vector3 lastPointPos;
	float angleSpeed;

	float timerPressButton;

	float timestartPress;

	float lastUseButton;

	public Transform sightButtonPointer;


	public bool GetActionState()
	{
		//mousedown
		if (actionButtonType == ActionButtonType.mouseDown)
		{
			if (Input.GetMouseButton(0))
			{
				return true;
			}
		}

		//viveController
		if (actionButtonType == ActionButtonType.controller && controlType == ControlType.viveController)
		{
			// Any of joystick buttons 0 to 19, or the left mouse button, counts as pressed.
			bool cond = Input.GetKey(KeyCode.JoystickButton0) ||
				Input.GetKey(KeyCode.JoystickButton1) ||
				Input.GetKey(KeyCode.JoystickButton2) ||
				Input.GetKey(KeyCode.JoystickButton3) ||
				Input.GetKey(KeyCode.JoystickButton4) ||
				Input.GetKey(KeyCode.JoystickButton5) ||
				Input.GetKey(KeyCode.JoystickButton6) ||
				Input.GetKey(KeyCode.JoystickButton7) ||
				Input.GetKey(KeyCode.JoystickButton8) ||
				Input.GetKey(KeyCode.JoystickButton9) ||
				Input.GetKey(KeyCode.JoystickButton10) ||
				Input.GetKey(KeyCode.JoystickButton11) ||
				Input.GetKey(KeyCode.JoystickButton12) ||
				Input.GetKey(KeyCode.JoystickButton13) ||
				Input.GetKey(KeyCode.JoystickButton14) ||
				Input.GetKey(KeyCode.JoystickButton15) ||
				Input.GetKey(KeyCode.JoystickButton16) ||
				Input.GetKey(KeyCode.JoystickButton17) ||
				Input.GetKey(KeyCode.JoystickButton18) ||
				Input.GetKey(KeyCode.JoystickButton19) ||
				Input.GetMouseButton(0);
			return cond;
		}

		//sight
		if (actionButtonType == ActionButtonType.sight)
		{
			// Sight mode uses the same button check. A real press also stamps lastUseButton, which
			// turns off gaze selection for five seconds after the last press.
			bool cond = Input.GetKey(KeyCode.JoystickButton0) ||
				Input.GetKey(KeyCode.JoystickButton1) ||
				Input.GetKey(KeyCode.JoystickButton2) ||
				Input.GetKey(KeyCode.JoystickButton3) ||
				Input.GetKey(KeyCode.JoystickButton4) ||
				Input.GetKey(KeyCode.JoystickButton5) ||
				Input.GetKey(KeyCode.JoystickButton6) ||
				Input.GetKey(KeyCode.JoystickButton7) ||
				Input.GetKey(KeyCode.JoystickButton8) ||
				Input.GetKey(KeyCode.JoystickButton9) ||
				Input.GetKey(KeyCode.JoystickButton10) ||
				Input.GetKey(KeyCode.JoystickButton11) ||
				Input.GetKey(KeyCode.JoystickButton12) ||
				Input.GetKey(KeyCode.JoystickButton13) ||
				Input.GetKey(KeyCode.JoystickButton14) ||
				Input.GetKey(KeyCode.JoystickButton15) ||
				Input.GetKey(KeyCode.JoystickButton16) ||
				Input.GetKey(KeyCode.JoystickButton17) ||
				Input.GetKey(KeyCode.JoystickButton18) ||
				Input.GetKey(KeyCode.JoystickButton19) ||
				Input.GetMouseButton(0);

			if (cond)
			{
				lastUseButton = Time.time;
                return true;
			}
		    else if (Time.time - lastUseButton<5)
			{
				return false;
			}

            // For one second after a dwell completes the state stays true, so a gaze click is held
            // rather than lasting one frame.
            if (Time.time - timestartPress < 1)
                return true;

            // While controlGO has a Button, timerPressButton accumulates frame time and scales
            // sightButtonPointer up from zero; at 0.75 s it is half of (3,0.1,3). At 1.5 s it
            // fires. Staring at one button therefore clicks every 2.5 s: 1.5 s of dwell plus the 1
            // s hold.
            if (UILaserInteractive.instance.controlGO != null)
			{
				if(UILaserInteractive.instance.controlGO.GetComponent<Button>() != null)
				{
					timerPressButton+= Time.deltaTime;
					sightButtonPointer.localScale = Vector3.Lerp(Vector3.zero, new Vector3(3,0.1f,3),timerPressButton/1.5f);
					if (timerPressButton>1.5f)
					{
						timestartPress = Time.time;
						timerPressButton = 0;
						return true;
					}
				}
				else
				{
						timerPressButton = 0;
						sightButtonPointer.localScale =Vector3.zero;
				}
			}
			else
			{
				timerPressButton = 0;
				sightButtonPointer.localScale =Vector3.zero;
			}

		}

		return false;
	}

	void Update () {
		// While the state stays true, the main action message is sent every frame, not once per
		// press.
		if (GetActionState())
		{
			DoMainAction();
			uiInteractive.buttonState = true;
			if (fireGO != null)
			{
				fireGO.SetActive(true);
			}
		}
		else
		{
			uiInteractive.buttonState = false;
			if (fireGO != null)
			{
				fireGO.SetActive(false);
			}
		}
	}

	public bool useAdditionalRot = true;

	void LateUpdate()
	{
		if (controlType == ControlType.mountedToCamera)
		{
            // Re-applies the start pose relative to the camera, so the pointer follows the head as
            // if parented to it.
            transform.position = cameraTransform.position + cameraTransform.TransformDirection( initLocalPosition);
			transform.rotation = cameraTransform.rotation*initLocalRotation;

            if (useAdditionalRot)
            {
                // Quaternion.EulerAngles takes radians, unlike Quaternion.Euler, so
                // additionalRotVector is read as radians.
                transform.rotation = transform.rotation * Quaternion.EulerAngles(additionalRotVector);
            }
        }
		if (controlType == ControlType.viveController)
		{
			// The tracked pose is local, so it is applied in the parent's space.
			transform.localPosition = InputTracking.GetLocalPosition(VRNode.RightHand);
			transform.localRotation = InputTracking.GetLocalRotation(VRNode.RightHand);
		}

		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.TransformDirection (Vector3.forward), out hit, 40))
		{
			// Messages fire only when the hit collider changes: the old one gets exit before the
			// new one gets enter, and the dwell timer restarts.
			if (currentCollider != hit.collider)
			{
				//old controller
				if (currentCollider != null)
				{
					currentCollider.gameObject.SendMessage("OnVrControllerExit", SendMessageOptions.DontRequireReceiver);
				}
				//new controller
				currentCollider = hit.collider;
				timerPressButton = 0;
				//enter
				currentCollider.gameObject.SendMessage("OnVrControllerEnter", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// A miss sends exit and clears currentCollider, so DoMainAction then has no target.
			if (currentCollider != null)
			{
				currentCollider.gameObject.SendMessage("OnVrControllerExit", SendMessageOptions.DontRequireReceiver);
				currentCollider = null;
				timerPressButton = 0;
			}
		}

	}
}
