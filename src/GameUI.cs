/*
 * Main-menu UI root. It publishes itself in the static ui field for other menus, starts with main
 * as the current menu without pushing it, quits on Escape, and shows OH.oh.money when refresh is
 * called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameUI : BaseUI 
{
	public Menu main;
	public Menu shop;
	public Menu bank;
	public Menu play;
	public Menu playLevel;
	public Menu options;
	public Menu online;
	public Menu dev_online;
	public UILabel money;
	
	public static GameUI ui;
	
	// Use this for initialization
	void Awake () 
	{
		ui = this;
	}
	
	void OnDestroy() 
	{
		ui = null;
	}
	
	void Start()
	{
		_menu = main;
	}
		
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();			
			Debug.Log("Quit");
		}
	}
	
	public void onBank()
	{
		ui.open(ui.bank);		
	}
	
	public void refresh()
	{
		money.text = OH.oh.money.ToString();
	}
	
}
