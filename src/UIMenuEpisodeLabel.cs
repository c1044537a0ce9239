using UnityEngine;
using UnityEngine.UI;

public class UIMenuEpisodeLabel : MonoBehaviour {

	public GameObject closedGO;
	public Text title;
	
	public int myEpisodeNum;


	/// <summary>
	/// Picks this episode and opens its level list.
	/// </summary>
	public void Pressed()
	{
		UIMainMenu.instance.episodeNum = myEpisodeNum;
		UIMainMenu.instance.ShowLevelsMenu();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
