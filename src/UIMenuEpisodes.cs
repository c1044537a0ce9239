/*
 * Awake builds maxEpisodes labels from a template. Init titles them from 1, gives them zero-based
 * numbers and shows the closed overlay on each episode past the one OH.oh.maxLevel reaches.
 */
using UnityEngine;

public class UIMenuEpisodes : MonoBehaviour 
{
	public UIMenuEpisodeLabel[] episodes;

	public GameObject episodeLabelExample;
	public Transform episodesGridParent;

	public int maxEpisodes;
	 
	void Awake()
	{
		episodes = new UIMenuEpisodeLabel[maxEpisodes];
		for (int i = 0;i < maxEpisodes;i++)
		{
			episodes[i] = ((GameObject)Instantiate(episodeLabelExample, episodesGridParent )).GetComponent<UIMenuEpisodeLabel>();
			episodes[i].gameObject.SetActive(true);
		}
		Init();
	}

	void OnEnable()
	{
		// Init also runs on each enable, so the locks follow maxLevel whenever the panel reopens.
		Init();
	}

	void Start ()
	{
		Init();
	}

	void Init()
	{
		// 15 levels per episode; integer division floors, e.g. maxLevel 31
		// unlocks episodes 0 to 2.
		int maxEpisode = OH.oh.maxLevel/15;
		for (int i = 0;i < episodes.Length;i++)
		{
			episodes[i].title.text = "Episode " + (i+1);
			episodes[i].myEpisodeNum = i;
			if ( i> maxEpisode)
			{
				episodes[i].closedGO.SetActive(true);
			}
			else
			{
				episodes[i].closedGO.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
