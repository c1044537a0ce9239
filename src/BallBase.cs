using UnityEngine;

/// <summary>
/// A ball on the field; the player picks it up on touch.
/// </summary>
public class BallBase : MonoBehaviour
{
	public BallType type = BallType.BALL;
}
