/*
 * Options screen that mirrors settings from OH.oh and QualitySettings into sliders and toggles and
 * writes changes back, saving each changed value to PlayerPrefs. LoadConfig reads the saved values
 * and falls back to the current ones. OnEnable fills the controls while _ignoreValidate makes
 * onValidate do nothing, so half-filled values are never applied; it then runs onValidate once.
 */
using UnityEngine;

public class OptionsMenu : Menu 
{
	public UIButton useButton;
	public UIScrollBar mouse;
	public UIScrollBar quality;
	public UIToggle gfx;
	public UIToggle fullscreen;
	public UIToggle music;
	public UIToggle sound;
	
	private bool _ignoreValidate = true;
	
	// Use this for initialization
	void Start () 
	{
		OnEnable();		
	}
	
	public static void LoadConfig()
	{
		OH.oh.gfx = PlayerPrefs.GetInt("gfx.value", OH.oh.gfx ? 1 : 0) == 1;
		OH.oh.mouseSens = PlayerPrefs.GetFloat("mouseSens", OH.oh.mouseSens);
		OH.oh.playMusic = PlayerPrefs.GetInt("music.value", OH.oh.playMusic ? 1 : 0) == 1;
		OH.oh.playSound = PlayerPrefs.GetInt("sound.value", OH.oh.playSound ? 1 : 0) == 1;
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("quality", QualitySettings.GetQualityLevel()));
	}
	
	void OnEnable()
	{
		_ignoreValidate = true;
		
		// The slider maps sensitivity 1 to 1+mouseSensMax onto 0 to 1, and onValidate reverses it;
		// with max 9, a sensitivity of 5.5 gives 0.5.
		mouse.value = (OH.oh.mouseSens-1) / OH.oh.mouseSensMax;
		gfx.value = OH.oh.gfx;
		fullscreen.value = Screen.fullScreen;
		// Example: quality level 2 on a 6-step slider gives 2/5 = 0.4; the cast keeps the division
		// fractional.
		quality.value = (float)QualitySettings.GetQualityLevel()/(quality.numberOfSteps-1);
		music.value = OH.oh.playMusic;
		sound.value = OH.oh.playSound;
		
		_ignoreValidate = false;
		onValidate();
	}
		
	public void onValidate()
	{
		if (_ignoreValidate) return;
				
		if (Screen.fullScreen != fullscreen.value)
		{
			Screen.fullScreen = fullscreen.value;
			PlayerPrefs.SetInt("fullscreen.value", fullscreen.value ? 1 : 0);
		}
		
		if (OH.oh.gfx != gfx.value)
		{
			OH.oh.gfx = gfx.value;
			PlayerPrefs.SetInt("gfx.value", gfx.value ? 1 : 0);
		}
		
		float mouseSens = 1 + OH.oh.mouseSensMax * mouse.value; 
		if (OH.oh.mouseSens != mouseSens)
		{
			OH.oh.mouseSens = mouseSens;
			PlayerPrefs.SetFloat("mouseSens", mouseSens);
		}
		
		// Truncates back to a level index; 0.4 on 6 steps gives 0.4*5 = level 2.
		int curQuality = (int)(quality.value*(quality.numberOfSteps-1));
		if (QualitySettings.GetQualityLevel() != curQuality)
		{
			QualitySettings.SetQualityLevel(curQuality, true);
			Debug.Log(QualitySettings.names[curQuality]);
			PlayerPrefs.SetInt("quality", curQuality);
		}
		
		if (OH.oh.playMusic != music.value)
		{
			OH.oh.playMusic = music.value;
			PlayerPrefs.SetInt("music.value", music.value ? 1 : 0);			
		}		
		if (OH.oh.playSound != sound.value)
		{
			OH.oh.playSound = sound.value;
			PlayerPrefs.SetInt("sound.value", sound.value ? 1 : 0);			
		}
		
	}
}
