/*
 * Trigger that moves the root of a Player-tagged collider to dst on each physics step it stays
 * inside. It can also turn the camera to dst's yaw, and it plays fireSound.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(AudioSource))]
public class Teleport : MonoBehaviour 
{
	public Transform dst;
	public AudioClip fireSound;
	private AudioSource audio;
	public bool rotate;
	protected bool _once;
	void Awake() 
	{
		GetComponent<Collider>().isTrigger = true;
		audio = GetComponent<AudioSource>();
	}
	
	void OnTriggerStay(Collider other) 
	{
		
		if (other.tag != "Player") 
		{
			return;			
		}
		
		other.transform.root.position = dst.position;
		
		if (rotate)
			GameController.gameController.cam.LookRotate(dst.rotation.eulerAngles.y);
		
		if(fireSound)
		{
			audio.clip = fireSound;
			audio.Play();
		}
	}
}
