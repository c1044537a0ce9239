/*
 * In the limited free version, half a second after start, shows the first BuyFullMenu under PlayUI
 * and stops game time.
 */
using UnityEngine;

public class BuyFullGame : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (OH.oh.limitedFreeVersion)
		{
			Invoke("DelayStart", 0.5f);
		}
	}

	void DelayStart()
	{
		BuyFullMenu menu = PlayUI.ui.transform.GetComponentsInChildren<BuyFullMenu>(true)[0];
		menu.gameObject.SetActive(true);				
		Time.timeScale = 0;
	}
}
