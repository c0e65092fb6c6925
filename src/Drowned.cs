/*
 * Any collider entering this trigger is placed 8 units below the trigger's local position, the
 * follow camera stops tracking, and game-over message 3 is sent two seconds later.
 */
using UnityEngine;

public class Drowned : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().enabled = false;
		other.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - 8, transform.localPosition.z);
		Invoke ("sendMessageNow", 2.0f);
	}

	void sendMessageNow ()
	{
		
		GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 3);
	}
}
