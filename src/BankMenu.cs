/*
 * Bank screen that sells gold through an in-app purchase and pays money for a watched rewarded
 * video, with a countdown until the next video is allowed. Start calls OnEnable and then runs
 * Timer once a second. OnEnable and Timer read the cooldown fields on OH.oh. HandleShowResult
 * writes those fields after each video and then calls OnEnable again to refresh the buttons.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BankMenu : Menu 
{
	public Animator adsAnim;
	
	public UIButton goldButton;
	public UIButton adsButton;
	public UILabel timeAds;
	
	public string videoType = "rewardedVideo";
	
	// Use this for initialization
	void Start () 
	{
		OnEnable();
		InvokeRepeating("Timer", 0, 1);
	}
	
	void Timer()
	{		
		if (timeAds.gameObject.activeInHierarchy)
		{
			// Seconds left on the video cooldown, clamped so that a passed deadline shows 0
			// instead of a negative time.
			int left = Mathf.Max(0, OH.oh.nextVideoTime-OH.oh.currentTime);
			if (left == 0)
				adsButton.isEnabled = true;
			
			// Example: left = 125 gives 2 minutes 5 seconds, shown as 02:05; only the Minutes and
			// Seconds parts are printed.
			System.TimeSpan t = new System.TimeSpan(0, 0, 0, left); 
			string t2 = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);

			timeAds.GetComponentInChildren<UILabel>().text = t2;
		}
	}
	
	void OnEnable()
	{
		adsButton.isEnabled = OH.oh.nextVideoTime < OH.oh.currentTime && Advertisement.IsReady(videoType);
		
		timeAds.gameObject.SetActive(!adsButton.isEnabled);
		
		adsAnim.enabled = adsButton.isEnabled;
		

		goldButton.GetComponentInChildren<UILabel>().text = OH.ProductPrice(0);
		
	}	
	
	// Update is called once per frame
	void Update () 
	{
		GameUI.ui.refresh();
	}
	
	public void onGold()
	{
		OH.InitiatePurchase(0);
	}
	
    private void HandleShowResult(ShowResult result)
    {
		// The cooldown restarts on every result, not only Finished, so a skipped video still waits
		// videoDelay; only Finished pays adsPrice.
		OH.oh.nextVideoTime = OH.oh.currentTime + OH.oh.videoDelay;	            
        if (result == ShowResult.Finished) 
		{
			OH.oh.money += OH.oh.adsPrice;
        } 
        OnEnable();
    }

	
	public void onAds()
	{
		if (Advertisement.IsReady(videoType))
        {
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show(videoType, options);
        }
	}
}
