using UnityEngine;
using UnityEngine.UI;

public class UIMenuLevelLabel : MonoBehaviour 
{

	public Text title;
	public GameObject closedGO;

	public Image[] stars;

	public int myLevelNum;

	public void Pressed()
	{
		// Levels are numbered from 1, 15 per episode; e.g. episode 1, slot 4 plays level 20.
		int level = UIMainMenu.instance.episodeNum* 15 + myLevelNum + 1;
        OH.oh.playLevel(level);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
