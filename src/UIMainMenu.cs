/*
 * Holds three menu panels and shows exactly one at a time through a static instance set in Awake.
 * It also keeps episodeNum, which episode labels set before opening the levels panel, and the star
 * sprites shared by the level labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject episodesMenu;
	public GameObject levelsMenu;

	public static UIMainMenu instance;

	public int episodeNum;
	public int levelNum;

	public Sprite fullStar;
	public Sprite emptyStar;

	void Awake()
	{
		instance = this;
	}

	public void ShowMainMenu()
	{
		mainMenu.SetActive(true);
		episodesMenu.SetActive(false);
		levelsMenu.SetActive(false);
	}

	public void ShowEpisodesMenu()
	{
		mainMenu.SetActive(false);
		episodesMenu.SetActive(true);
		levelsMenu.SetActive(false);
	}

	public void ShowLevelsMenu()
	{
		mainMenu.SetActive(false);
		episodesMenu.SetActive(false);
		levelsMenu.SetActive(true);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
