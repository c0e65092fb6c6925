/*
 * Counts seconds since level load minus time spent paused, shows a per-level countdown in the
 * "TimerText" UI text each frame, and sends game over code 2 to the main camera once the elapsed
 * interval reaches timeDelay. start marks time zero, paused_seconds adds up finished pauses, and
 * seconds caches the last elapsed value for Update to display. Call pause before resume, because
 * resume measures from the moment pause stored.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	double start = -1;
	double startTime = -1;
	bool isStarted;
	bool isPaused;
	
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	float timeDelay;
	GameObject TimerDisplay;
	float timeLeft;
	
	public void reset() {
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	public void Start () {
		TimerDisplay = GameObject.Find("TimerText");
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	void Update(){
		// seconds still holds the value Toggle stored on the previous frame. The level limit is
		// indexed by build index minus 4, so scene 4 reads entry 0; a limit of 120 with 45.6
		// elapsed shows 74.
		timeLeft = GameController.TimerPerlevel[Application.loadedLevel - 4] - Mathf.RoundToInt((float)seconds);
        TimerDisplay.GetComponent<UnityEngine.UI.Text>().text = timeLeft.ToString();
		
		PlayerPrefs.SetInt("Seconds", Mathf.RoundToInt((float)seconds));
		if(Toggle() && !GameController.IsGameOver){
			GameObject.Find("Main Camera").SendMessage("GameOverMessage", 2);
			PlayerPrefs.SetInt("Seconds", Mathf.RoundToInt((float)seconds));
		}
	}
	
	public void pause() {
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void resume() {
		isPaused = false;
		// Adds this pause's length; pausing at 10 and resuming at 13 adds 3.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t) {
		timeDelay = t;
	}
	
	public void Increment(float t) {
		// Moving start later lowers elapsed time by t; if start passes the current time, elapsed
		// would go negative, so the timer resets.
		start = start + t;
		if (start > Time.timeSinceLevelLoad) {
			reset();
		}
	}
	
	public void Decrement(float t) {
		start = start - t;
		if (start < 0) {
			reset();
		}
	}
	
	public int GetElapsedTime() {
		if(isPaused == false) {
			// While paused, the frozen cached value is returned instead.
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		return (int)seconds;
	}
	
	public float GetElapsedSeconds() {
		if(isPaused == false) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		return (float)seconds;
	}
	
	
	
	public bool Toggle(){
		if(isPaused == false) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With timeDelay 60, this fires at seconds 60 and sets startTime to 60, so the next
			// fire needs another full 60.
			if(seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}
			return false;
		}
		return false;
	}
}
