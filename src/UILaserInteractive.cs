using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Presses the UI button under the VR pointer when the action goes down.
/// </summary>
public class UILaserInteractive : MonoBehaviour
{
	public static UILaserInteractive instance;

	protected bool _buttonState;

	void Awake()
	{
		instance = this;
	}

	public GameObject controlGO
	{
		get
		{
			Collider current = VRcontrollerScript.instance.currentCollider;
			return current ? current.gameObject : null;
		}
	}

	public bool buttonState
	{
		get { return _buttonState; }
		set
		{
			if (value && !_buttonState && controlGO && controlGO.GetComponent<Button>())
			{
				controlGO.GetComponent<Button>().onClick.Invoke();
			}
			_buttonState = value;
		}
	}
}
