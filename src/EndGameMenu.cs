/*
 * End-of-level screen. On enable it picks the money text format, fills three stars from the level
 * score pp, and enables Next only when another level exists and pp beats the success threshold.
 * The doubled-reward button also needs a ready rewarded video and an expired cooldown. A finished
 * video adds lastMoney to saved money, disables both buttons and counts the label up to double. It
 * then goes on through onNext, which may show the rate-us menu first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class EndGameMenu : Menu 
{
	public string key = "GOLD_END";
	public UILabel money;
	public UIButton con;
	private string format;
	
	public float pp;
	
	public UISprite[] stars;
	
	public UIButton nextX2Btn;
	
	public AudioClip moneyClip;
	public string videoType = "rewardedVideo";
		
	void OnEnable()
	{
		int lvl = GameController.levelid;
		// Levels are scenes named Test_ plus a number, and the next one must be loadable for Next
		// to be offered.
		bool hasNextLevel = CanLoadLevel("Test_" + (lvl + 1));
		
		if (!hasNextLevel)
		{
			key = "GAME OVER";
		}
		
		format = Localization.Get(key);
		money.text = string.Format(format, GameController.gameController.money);
		float succ = OH.oh.SuccessPercent;
		// The third-star threshold is twice the success percent, capped at 1: 0.3 gives 0.6, and
		// 0.7 gives 1.
		float succ2 = Mathf.Min(1, OH.oh.SuccessPercent * 2);
		
		stars[0].spriteName = PlayLevelMenu.starSprite[pp > 0 ? 1 : 0]; 
		stars[1].spriteName = PlayLevelMenu.starSprite[pp > succ ? 1 : 0]; 
		stars[2].spriteName = PlayLevelMenu.starSprite[pp > succ2 ? 1 : 0];
		
		con.isEnabled = hasNextLevel && pp > OH.oh.SuccessPercent;
		nextX2Btn.isEnabled = con.isEnabled && Advertisement.IsReady(videoType) && OH.oh.nextVideoTime < OH.oh.currentTime;		
		nextX2Btn.GetComponentInChildren<Animator>().enabled = nextX2Btn.isEnabled;
	}
	
	private bool CanLoadLevel(string name)
	{
		return Application.CanStreamedLevelBeLoaded(name);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	
	public void onExit()
	{
		Application.LoadLevel("MainMenu");	
	}
	
	public void onNext()
	{
		// Example: levelid 3 gives 3/3 = 1, so from level 3 on the rate-us menu replaces the next
		// level until OH.rateus is set.
		if (!OH.rateus && GameController.levelid/3 >= 1) 
		{
			PlayUI.ui.open(PlayUI.ui.rateus);
			return;
		}
		OH.oh.playLevel(GameController.levelid + 1);	
	}

    private void HandleSkipResult(ShowResult result)
    {
		if (result != ShowResult.Finished)
			 return;

		OH.oh.nextVideoTime = OH.oh.currentTime + OH.oh.videoDelayX2;							
		OH.oh.money += GameController.gameController.lastMoney;			
		con.isEnabled = false;
		nextX2Btn.isEnabled = false;	
		StartCoroutine(_MoneyUp());
    }

	IEnumerator _MoneyUp()
	{
		int lastMoney = GameController.gameController.lastMoney;
		int newMoney = lastMoney * 2;
		// Counts up one unit every 0.2 s; lastMoney 5 ticks through 6 to 10 in about a second.
		while (lastMoney < newMoney)
		{
			lastMoney++;
			money.text = string.Format(format, lastMoney);
			yield return new WaitForSeconds(0.2f);
			if (moneyClip)
			{
				NGUITools.PlaySound(moneyClip);
			}
		}
		yield return new WaitForSeconds(0.2f);
		onNext();
	}

	public void onNextReward()
	{
		if (Advertisement.IsReady(videoType))
        {
            var options = new ShowOptions {resultCallback = HandleSkipResult};
            Advertisement.Show(videoType, options);
        }
	}
}
