/// <summary>
/// Game-wide flags and the GameData that other managers and UI read, created on first access.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public GameData m_GameData = new GameData();

	public bool m_specialmissionchk;

	public bool m_specialmissionstart;

	public int m_FoodTruckAlbumIndex;

	public bool m_randombestgrade;

	public int m_randomGrade;
}
