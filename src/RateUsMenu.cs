/*
 * Rate prompt whose three buttons each hide the menu and play the next level. ok and bad also set
 * OH.rateus and send a rate event of 1 or -1, and ok first opens the store page for url.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RateUsMenu : Menu
{
	public string url = "com.example.crazyfun2";
	
	public void onOk()
	{
		Application.OpenURL("market://details?id=" + url);
		Rate(1);
		Next();
	}
	
	private void Next()
	{
		gameObject.SetActive(false);
		OH.oh.playLevel(GameController.levelid+1);
	}
	
	public void onBad()
	{
		Rate(-1);
		Next();
	}
	
	public void onClose()
	{
		Next();
	}
	
	private void Rate(int v)
	{
		OH.rateus = true;		
				
		Dictionary<string, object> d = new Dictionary<string, object>();
		d.Add("v", v);
		Analytics.CustomEvent("rate", d);
	}
}
