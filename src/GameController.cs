using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public static bool IsGameOver;
	public static bool IsGamePaused;
	/// <summary>
	/// Seconds allowed for each level; level i is scene i + 4.
	/// </summary>
	public static int[] TimerPerlevel = { 120, 150, 180, 210, 240 };
	public GameObject GameOverPanel;
	public Text GameOverText;

	// Use this for initialization
	void Start ()
	{
		IsGameOver = false;
		IsGamePaused = false;
		GetComponent<Timer> ().SetTimeDuration (TimerPerlevel [Application.loadedLevel - 4]);
	}

	/// <summary>
	/// Sent with 2 when the time is up and with 3 on a crash; only the first one ends the game.
	/// </summary>
	public void GameOverMessage (int reason)
	{
		if (!IsGameOver) {
			IsGameOver = true;
			GameOverPanel.SetActive (true);
			GameOverText.text = (reason == 2) ? "Time is up!" : "You crashed!";
		}
	}

	public void PauseButton ()
	{
		IsGamePaused = true;
		GetComponent<Timer> ().pause ();
	}

	public void ResumeButton ()
	{
		IsGamePaused = false;
		GetComponent<Timer> ().resume ();
	}
}
