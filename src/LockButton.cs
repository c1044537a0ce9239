using UnityEngine;

public class LockButton : MonoBehaviour
{
	public UISprite lockSprite;
	public UIButton clickButton;
	public UISprite bgSprite;
	public UISprite[] starts;
	
	protected bool _locked;

	public GameObject unlocker;

	internal bool showunlock;
	
	/// <summary>
	/// The setter also updates visuals and clickability.
	/// </summary>
	public bool locked
	{
		get 
		{
			return _locked;
		}
		set 
		{
			_locked = value;
			// A level offered for unlocking hides the lock icon and stays clickable, so it can be
			// bought.
			lockSprite.gameObject.SetActive(!showunlock && _locked);
			if (unlocker) { unlocker.SetActive(showunlock); }
			clickButton.enabled = showunlock || !_locked;
			if (bgSprite) 
			{
				bgSprite.spriteName = _locked ? "button_grey" : "button_blue";
			}
			
			// Stars are touched only when at least three are assigned.
			if (starts != null && starts.Length > 2)
			{
				starts[0].gameObject.SetActive(!_locked);
				starts[1].gameObject.SetActive(!_locked);
				starts[2].gameObject.SetActive(!_locked);
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
