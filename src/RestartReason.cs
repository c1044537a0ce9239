/// <summary>
/// Why a run stopped, passed by Fail to the restart screen.
/// </summary>
public enum RestartReason
{
	money,
	enemy,
	obstacle,
	sideOut,
	noball
}
