/*
 * Level picker for one episode: a grid of mapsInEpizode buttons, each locked, unlocked or offered
 * as a paid skip, with three stars from the saved score. Epizode sets which episode to show before
 * the menu opens, and every enable redraws the grid. onPlay turns the pressed button's index into
 * a level number and plays it. It charges skipPrice for the one level just past the unlocked
 * range, or opens the bank when money is short.
 */
using UnityEngine;

public class PlayLevelMenu : Menu 
{
	public UILabel title;
	public UIGrid grid;
	public UIButton buttonPrefab;
	public UIButton[] buttons;
	protected int _epizode;
	public int mapsInEpizode = 20;
		
	private void Collect()
	{
		buttons = grid.gameObject.GetComponentsInChildren<UIButton>();		
		
		// Tops the grid up with prefab buttons until it holds mapsInEpizode, wiring each new one
		// to onPlay; existing children are kept.
		for(int i=buttons.Length;i<mapsInEpizode;i++)
		{			
			GameObject g = NGUITools.AddChild(grid.gameObject, buttonPrefab.gameObject);
			g.name = "Round" + i;					
			EventDelegate.Add(g.GetComponent<UIButton>().onClick, new EventDelegate(this.onPlay));
		}
		
		buttons = grid.gameObject.GetComponentsInChildren<UIButton>();
		grid.Reposition();
	}
	
	// Use this for initialization
	void Start () 
	{
		ShowUp();
	}

	public static string[] starSprite = new string[]
	{
		"star_0",
		"star_1"
	};

	void ShowUp()
	{
		if (buttons == null || buttons.Length == 0)
		{
			Collect();
		}
		title.text = Localization.Get((_epizode+1) + "_EPIZOD");
		
		int lvlsCnt = OH.oh.maxLevel;
		float succ = 1;
		int nextLevel = OH.oh.maxLevel;
		for(int i=0;i<mapsInEpizode;i++)
		{
			UILabel lbl = buttons[i].GetComponentInChildren<UILabel>(true);
			if (lbl) 
			{
				lbl.text = (i+1).ToString();
			}
			
			
			// Zero-based; the scene name and score key use curLevel+1, so episode 1, slot 4 with
			// 20 maps is level 25.
			int curLevel = _epizode * mapsInEpizode + i;
			
			LockButton lockedButton = buttons[i].GetComponent<LockButton>();
			lockedButton.showunlock = curLevel == lvlsCnt + 1;
			if (lockedButton.showunlock)
			{
				lockedButton.unlocker.GetComponentInChildren<UILabel>(true).text = OH.oh.skipPrice.ToString();
			}			
			// succ holds the previous level's saved score. A level stays locked unless it is
			// within maxLevel and the one before reached SuccessPercent; the first slot starts
			// from 1.
			lockedButton.locked = curLevel > lvlsCnt || succ < OH.oh.SuccessPercent
				// Check level availability
				||!Application.CanStreamedLevelBeLoaded("Test_" + (curLevel+1));
												
			lbl.gameObject.SetActive(!lockedButton.locked);
			
			succ = PlayerPrefs.GetFloat("levelScore" + (curLevel+1).ToString());
			
			float succ1 = OH.oh.SuccessPercent;
			float succ2 = Mathf.Min(1, OH.oh.SuccessPercent * 2);
			
			lockedButton.starts[0].spriteName = starSprite[succ > 0 ? 1 : 0]; 
			lockedButton.starts[1].spriteName = starSprite[succ > succ1 ? 1 : 0]; 
			lockedButton.starts[2].spriteName = starSprite[succ > succ2 ? 1 : 0]; 
				
				
			// A level below maxLevel with no saved score counts as passed, so it does not lock the
			// next slot.
			if (succ == 0 && nextLevel > curLevel)
			{
				succ = 1;
			}
		}		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
		
	void OnEnable()
	{
		ShowUp();
	}
	
	public void Epizode(int epizode)
	{
		_epizode = epizode;		
	}
	
	public void onPlay()
	{
		UIButton btn = UIButton.current;
		int index = System.Array.IndexOf(buttons, btn);
		int cur = _epizode * mapsInEpizode + index + 1;
			
		if (cur > OH.oh.maxLevel + 1 && OH.oh.money < OH.oh.skipPrice)
		{
			GameUI.ui.onBank();
			return;			
		} 
			
		if (cur == OH.oh.maxLevel + 2) 
		{
			OH.oh.money -= OH.oh.skipPrice;
			PlayerPrefs.SetInt("levelDone", Mathf.Max(OH.oh.maxLevel, cur-1));
		}
			
		OH.oh.playLevel(cur);
	}
}
