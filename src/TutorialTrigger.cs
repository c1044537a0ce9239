using UnityEngine;

/// <summary>
/// Shows or highlights tutorial controls while the player stands in this trigger.
/// </summary>
public class TutorialTrigger : MonoBehaviour 
{
	public enum EventType
	{
		SHOWJUMP,
		SHOWALLMARKTHROW,
		DEFAULT,
		SHOWTHROW
	}
	
	public EventType eventId = EventType.SHOWJUMP;
	
	void OnTriggerStay(Collider other)
	{
		if (other.tag != "Player") 
		{
			return;			
		}
		
		// Each event pairs a HideControls argument with a MarkControls argument; the enum order does
		// not match these values, so keep the pairs as written when adding entries.
		switch (eventId)
		{
		case EventType.DEFAULT:
			{
				RunnerInput.input.HideControls(3);
				RunnerInput.input.MarkControls(0);
			}
			break;
		case EventType.SHOWJUMP:
			{
				RunnerInput.input.HideControls(1);
				RunnerInput.input.MarkControls(1);
			}
			break;
		case EventType.SHOWALLMARKTHROW:
			{
				RunnerInput.input.HideControls(3);
				RunnerInput.input.MarkControls(2);
			}
			break;
		case EventType.SHOWTHROW:
			{
				RunnerInput.input.HideControls(2);
				RunnerInput.input.MarkControls(2);
			}
			break;
		}
	}
}
