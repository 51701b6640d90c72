/// <summary>
/// Shared stage counters, CurrentPart and TotalnowStage, both starting at zero.
/// </summary>
public class StageItemManager : Singleton<StageItemManager>
{
	public int CurrentPart;

	public int TotalnowStage;
}
