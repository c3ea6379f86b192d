/// <summary>
/// The game's state for the whole run; it outlives scene loads.
/// </summary>
public class GameManager {
	public static readonly GameManager Instance = new GameManager();
	public bool firstTime;
	public bool levelComplete;
	public bool gameOver;
	public bool pause;
	public bool FadeProcess;
	public int rings_collected;
}
