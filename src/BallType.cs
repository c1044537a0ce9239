/// <summary>
/// Ball kinds for BallBase and GiveBall; BALL is the only one.
/// </summary>
public enum BallType
{
	BALL
}
