/*
 * In-game UI root that registers itself as the gameplay UI and opens pause, revive and end menus
 * for gameplay events. While the player has no ball, it points a navigator arrow at the nearest
 * ball. Escape sets pauseToggle to true when no menu is open and false otherwise; onPause reads
 * UIToggle.current to open pause or close every menu.
 */
using UnityEngine;

public class PlayUI : BaseUI, IUIGameplay 
{
	public UILabel live;
	public UILabel money;
		
	public UIToggle pauseToggle;
	
	public Menu pause;
	public ReviveMenu revive;
	public EndGameMenu endGame;	
	public Menu rateus;
	
	public GameObject navigator;
	
	public static PlayUI ui;
	
	protected GameObject _nearestBall;
	protected float _nextFind;

	void Awake () 
	{
		UIGameplay.instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Play begins with no menu, and the static ui field is published only here.
		_menu = null;
		if (OH.oh) 
		{
			live.text = OH.oh.live.ToString();
			money.text = OH.oh.money.ToString();
		}
		ui = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			pauseToggle.value = _menu == null;
		}
		
		if (GameController.gameController && !GameController.gameController.complete 
			&& GameController.gameController.playerScript && !GameController.gameController.playerScript.hasBall)
		{
			BallBase[] all = GameObject.FindObjectsOfType<BallBase>();
			PlayerMove player = GameController.gameController.playerScript;				
			
			float minDist = float.MaxValue;
			
			// The nearest ball is searched at most every 0.5 s, and only after the previous target
			// is gone, so a closer ball that appears later is not picked.
			if (_nearestBall == null && _nextFind < Time.time)
			{
				for(int i=0;i<all.Length;i++)
				{
					float dist = Vector3.Distance(all[i].transform.position, player.transform.position);
					if (dist < minDist)
					{
						_nearestBall = all[i].gameObject;
						minDist = dist;
					}
				}
				
				_nextFind = Time.time + 0.5f;
			}
			
			if (player && _nearestBall)
			{				
				// Aims from one up-unit above the player. The rotation relative to the player's
				// facing is applied in local space to turn the navigator.
				Vector3 targetDir = _nearestBall.transform.position - (player.transform.position + player.transform.up);
				Vector3 playerDir = player.transform.forward; 
				Quaternion diff = Quaternion.Inverse(Quaternion.LookRotation(playerDir)) * Quaternion.LookRotation(targetDir);
				navigator.transform.localRotation = diff;
				navigator.SetActive(true);
			}
		}
		else
		{
			navigator.SetActive(false);
		}

	}
		
	public void onDead()
	{
		revive.dead = true;
		open(revive);
	}
	
	public void onFail(float pp, RestartReason reason)
	{
		revive.dead = false;		
		revive.pp = pp;
		revive.reason = reason;
		open(revive);
	}
	
	public void onPause()
	{
		if (UIToggle.current.value)
		{
			open(pause);
		}
		else
		{
			closeAll();
		}
	}
	
	public void onMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	
	
	public void ShowEndGame(float pp)
	{
		endGame.pp = pp;
		open(ui.endGame);
	}

	public void ShowRestartGame(float pp, RestartReason reason)
	{
		endGame.pp = pp;
		onFail(pp, reason);
	}
}
