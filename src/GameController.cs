using UnityEngine;

/// <summary>
/// One per level: the level's coins, its end and the player's restarts.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController gameController;
	public static int levelid;

	public PlayerMove playerScript;
	public CameraController cam;

	public int money;
	public int lastMoney;
	public int initialCoins;
	public bool complete;

	void Awake()
	{
		gameController = this;
	}

	void Start()
	{
		initialCoins = GameObject.FindGameObjectsWithTag("Coin").Length;
	}

	public void Restart()
	{
		OH.oh.numRestart++;
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// The player runs on from where it stopped.
	/// </summary>
	public void Revive()
	{
		OH.oh.numRestart++;
		PlayUI.ui.closeAll();
		playerScript.RunTheWheels();
	}

	/// <summary>
	/// Saves the score, and the progress when it passes, then shows the end; without the ball the
	/// level fails instead.
	/// </summary>
	public void Finish()
	{
		if (!playerScript.hasBall)
		{
			Fail(RestartReason.noball);
			return;
		}
		complete = true;
		playerScript.isRunning = false;
		float pp = (float)money / initialCoins;
		lastMoney = money;
		OH.oh.money += money;
		string key = "levelScore" + levelid;
		if (pp > PlayerPrefs.GetFloat(key))
		{
			PlayerPrefs.SetFloat(key, pp);
		}
		if (pp > OH.oh.SuccessPercent)
		{
			PlayerPrefs.SetInt("levelDone", Mathf.Max(OH.oh.maxLevel, levelid));
		}
		UIGameplay.instance.ShowEndGame(pp);
	}

	public void Fail(RestartReason reason)
	{
		playerScript.isRunning = false;
		UIGameplay.instance.ShowRestartGame((float)money / initialCoins, reason);
	}

	/// <summary>
	/// Direction to the nearest enemy within distance and angle of dir, else dir.
	/// </summary>
	public static Vector3 AutoAim(Vector3 from, Vector3 dir, float distance, float angle)
	{
		Vector3 aim = dir;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Vector3 to = enemy.transform.position - from;
			if (to.magnitude < distance && Vector3.Angle(dir, to) <= angle)
			{
				distance = to.magnitude;
				aim = to.normalized;
			}
		}
		return aim;
	}
}
