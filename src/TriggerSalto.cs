/*
 * Trigger that broadcasts Salto to a Player-tagged collider and its children the first time one
 * stays inside, and ignores later contacts.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
public class TriggerSalto : MonoBehaviour
{
	protected bool _once;
	
	void Awake()
	{
		GetComponent<Collider>().isTrigger = true;
	}
	
	void Start ()
	{
		
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.tag != "Player") 
		{
			return;			
		}
		
		if (_once) return;
		_once = true;
		other.BroadcastMessage("Salto");
	}
}
