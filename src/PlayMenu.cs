using UnityEngine;

public class PlayMenu : Menu 
{
	public UIButton[] epizodes = null;
	
	// Use this for initialization
	void Start () 
	{
		OnEnable();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	void OnEnable() 
	{
		// The fourth episode button is always hidden, so at least four must be assigned.
		epizodes[3].gameObject.SetActive(false);
		
		int mapsInEpizode = ((PlayLevelMenu)GameUI.ui.playLevel).mapsInEpizode;
		
		// Integer division floors; maxLevel 45 with 20 maps gives episode index 2.
		int last = OH.oh.maxLevel/mapsInEpizode;
		for(int i=0;i<epizodes.Length;i++)
		{
			int startEpizodeLevel = i * mapsInEpizode + 1;
			epizodes[i].GetComponent<LockButton>().locked = i > last || !Application.CanStreamedLevelBeLoaded("Test_" + startEpizodeLevel);
		}
	}
	
	public void onPlay()
	{
		UIButton bt = UIButton.current;
		int index = System.Array.IndexOf(epizodes, bt);
			
		((PlayLevelMenu)GameUI.ui.playLevel).Epizode(index);
		GameUI.ui.open(GameUI.ui.playLevel);
	}
}
