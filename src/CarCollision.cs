/*
 * Ends the game once when the collider named ambulancebody touches anything tagged stop or
 * terrain. Both entering and lingering contacts are checked, a crash sound plays, and the main
 * camera receives GameOverMessage with 3.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour
{
	
	/// <summary>
	/// Latches on the first hit, so the sound and message fire only once even though
	/// OnCollisionStay repeats every physics step.
	/// </summary>
	bool gameOver;
	GameObject body;
	AudioClip crash;

	void Start ()
	{
		body = GameObject.Find ("FireTruckBody");
		crash = Resources.Load<AudioClip> ("Sounds/HardCrash");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnCollisionEnter (Collision colided)
	{
		foreach (ContactPoint contact in colided.contacts) {
			if (contact.otherCollider.tag == "stop" || contact.otherCollider.tag == "terrain") {
				if (contact.thisCollider.name == "ambulancebody") {
					
					if (!gameOver) {
						gameOver = true;
						audio.PlayOneShot (crash);
						GameObject.Find ("Main Camera").GetComponent<GameController> ().SendMessage ("GameOverMessage", 3);
					}
				
				}	
			}

		}
	}
	
	void OnCollisionStay (Collision colided)
	{
		foreach (ContactPoint contact in colided.contacts) {
			if (contact.otherCollider.tag == "stop" || contact.otherCollider.tag == "terrain") {
				if (contact.thisCollider.name == "ambulancebody") {
					
					if (!gameOver) {
						gameOver = true;
						audio.PlayOneShot (crash);
						GameObject.Find ("Main Camera").GetComponent<GameController> ().SendMessage ("GameOverMessage", 3);
					}
				
				}	
			}
		}
	}

}
