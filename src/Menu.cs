using UnityEngine;

/// <summary>
/// Base type for screens managed by BaseUI; adds no behaviour.
/// </summary>
public class Menu : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
