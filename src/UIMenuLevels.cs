/*
 * Awake builds maxLevels labels from a template. Init sets each label's title, lock overlay and
 * stars for the episode chosen in UIMainMenu.instance. Init runs again on every enable, so
 * reopening after choosing another episode refreshes it.
 */
using UnityEngine;

public class UIMenuLevels : MonoBehaviour {

	public UIMenuLevelLabel[] levels;
	
	public GameObject levelLabelExample;
	public Transform levelsGridParent;

	public int maxLevels;
	 									
	void Awake()
	{
		levels = new UIMenuLevelLabel[maxLevels];
		for (int i = 0;i < maxLevels;i++)
		{
			levels[i] = ((GameObject)Instantiate(levelLabelExample, levelsGridParent )).GetComponent<UIMenuLevelLabel>();
			levels[i].myLevelNum = i;
			levels[i].gameObject.SetActive(true);
		}
		Init();
	}

	void OnEnable()
	{
		Init();
	}

	void Start()
	{
		Init(); 
	}

	void Init()
	{
		int maxLevel = OH.oh.maxLevel;
		for (int i= 0 ;i < levels.Length;i++)
		{
			// This is a zero-based level index across episodes. Episode 1, slot 4 gives 19: it is
			// locked while maxLevel is below 19, and its score is read from levelScore20.
			int levelCount = UIMainMenu.instance.episodeNum*15 + i ;
			levels[i].title.text = ""+(i+1);
			if (levelCount > maxLevel)
			{
				levels[i].closedGO.SetActive(true);
			}
			else
			{
				levels[i].closedGO.SetActive(false);
			}

            // A missing key reads as 0, so an unplayed level shows three empty stars.
            float pp = PlayerPrefs.GetFloat("levelScore" + (levelCount +1).ToString());

			levels[i].stars[0].sprite = pp > 0.3f ? UIMainMenu.instance.fullStar : UIMainMenu.instance.emptyStar;
			levels[i].stars[1].sprite = pp > 0.6f ? UIMainMenu.instance.fullStar : UIMainMenu.instance.emptyStar;
			levels[i].stars[2].sprite = pp > 0.9f ? UIMainMenu.instance.fullStar : UIMainMenu.instance.emptyStar;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
