/*
 * On scene start, shows a tutorial step for five seconds in the scenes Test_1 and Test_2 and
 * stores the level number under _tutorial. With onlyOnce set, a level at or below the stored
 * number shows nothing.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour 
{

    public GameObject[] steps;
    public bool onlyOnce;

	// Use this for initialization
	void Start () 
    {
        // Parses the number after the Test_ prefix, so Test_12 gives 12. Any scene name not of
        // that form makes this throw.
        int level = int.Parse(Application.loadedLevelName.Substring("Test_".Length));
        int max = PlayerPrefs.GetInt("_tutorial", 0);

        if (onlyOnce && max>=level)
        {
            return;
        }

        // steps[0] belongs to Test_1 and steps[1] to Test_2.
        if (Application.loadedLevelName=="Test_1")
        {
            StartCoroutine(PlayScene(steps[0], 5.0f));
            PlayerPrefs.SetInt("_tutorial", level);
        }

        if (Application.loadedLevelName == "Test_2")
        {
            StartCoroutine(PlayScene(steps[1], 5.0f));
            PlayerPrefs.SetInt("_tutorial", level);
        }
	}

    IEnumerator PlayScene(GameObject obj, float delay)
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
