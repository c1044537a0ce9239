/*
 * In-play status display that shows lives and combined coins and lights up to three stars.
 * UpdateStatus runs once a second, and also every frame while time is paused.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
	public UILabel live;
	public UILabel money;
	public UISprite[] starts;
	
	/// <summary>
	/// Starting at -1 makes the first UpdateStatus differ from any nonnegative total, so it draws.
	/// </summary>
	protected int _coins = -1;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("UpdateStatus", 0.1f, 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// InvokeRepeating follows Time.timeScale, so at 0 the repeat stalls and Update drives the
		// refresh instead.
		if (Time.timeScale == 0)
			UpdateStatus();
	}
		
	void UpdateStatus()
	{
		if (OH.oh == null) 
			return;
		live.text = OH.oh.live.ToString();
		
		int curCoins = GameController.gameController.money + OH.oh.money;
		
		if (_coins != curCoins)
		{
			_coins = curCoins;
			money.text = curCoins.ToString();
			
			float succ = OH.oh.SuccessPercent;
			float succ2 = Mathf.Min(1, OH.oh.SuccessPercent * 2);
			
			// Fraction of initialCoins gained this level, tested against the same thresholds as
			// EndGameMenu's stars.
			float gained = (float)GameController.gameController.money / GameController.gameController.initialCoins;			
			starts[0].spriteName = PlayLevelMenu.starSprite[gained > 0 ? 1 : 0]; 
			starts[1].spriteName = PlayLevelMenu.starSprite[gained > succ ? 1 : 0]; 
			starts[2].spriteName = PlayLevelMenu.starSprite[gained > succ2 ? 1 : 0]; 
		}

	}
}
