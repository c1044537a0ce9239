using UnityEngine;

public class CameraController : MonoBehaviour
{
	/// <summary>
	/// Turns the camera to yaw y, in degrees.
	/// </summary>
	public void LookRotate(float y)
	{
		transform.rotation = Quaternion.Euler(new Vector3(0, y, 0));
	}
}
