using UnityEngine;

public class TutorialKill : MonoBehaviour 
{
	public GameObject enemy;
	protected float _noBalltime;

	void Update()
	{
		// Once the enemy is destroyed and the player has stopped, running resumes and this script
		// removes itself.
		if (!enemy && !GameController.gameController.playerScript.isRunning)
		{
			GameController.gameController.playerScript.RunTheWheels();
			Destroy(this);
		}
		if (!GameController.gameController.playerScript.hasBall)
		{
			// Zero means "no timer set"; the first frame without a ball arms a 2 second delay.
			if (_noBalltime == 0)
			{
				_noBalltime = Time.time + 2;
			}
			else
			if (_noBalltime < Time.time)
			{
				// Resetting the timer arms a new delay the next time the ball is missing.
				GameController.gameController.playerScript.GiveBall(BallType.BALL, false);
				_noBalltime = 0;
			}
		}
	}
}
