/// <summary>
/// The level's result screens, NGUI's or VR's.
/// </summary>
public interface IUIGameplay
{
	void ShowEndGame(float pp);
	void ShowRestartGame(float pp, RestartReason reason);
}
