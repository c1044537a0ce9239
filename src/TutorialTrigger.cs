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
		
		// Each event pairs a HideConrols argument with a MarkConrols argument; the enum order does
		// not match these values, so keep the pairs as written when adding entries.
		switch (eventId)
		{
		case EventType.DEFAULT:
			{
				RunnerInput.input.HideConrols(3);
				RunnerInput.input.MarkConrols(0);
			}
			break;
		case EventType.SHOWJUMP:
			{
				RunnerInput.input.HideConrols(1);
				RunnerInput.input.MarkConrols(1);
			}
			break;
		case EventType.SHOWALLMARKTHROW:
			{
				RunnerInput.input.HideConrols(3);
				RunnerInput.input.MarkConrols(2);
			}
			break;
		case EventType.SHOWTHROW:
			{
				RunnerInput.input.HideConrols(2);
				RunnerInput.input.MarkConrols(2);
			}
			break;
		}
	}
}
