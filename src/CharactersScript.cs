/*
 * Walks a character around a loop of target objects with its CharacterController. Update steers
 * toward the current target and moves on to the next within 3 units, wrapping to the first after
 * the last. Touching the trailer saved in preferences or an object named Chassis ends the game
 * once.
 */
using UnityEngine;

public class CharactersScript : MonoBehaviour
{


	
	CharacterController characterController;
	public GameObject[] charcterTargets;
	int counter;
	Vector3 pos;
	Vector3 lookingDirection;
	[SerializeField]
	float speed;
	bool caught;
	string trailerName;
	string truckName;

	// Use this for initialization
	void Start ()
	{
		characterController = transform.GetComponent<CharacterController> ();
		counter = 0;
		trailerName = PlayerPrefs.GetString ("TrailerName");
		truckName = PlayerPrefs.GetString ("TruckName");
	}
	
	// Update is called once per frame
	void Update ()
	{
  
		pos = transform.forward * speed;
		transform.animation.Play ("walk");
		if (Vector3.Distance (transform.position, charcterTargets [counter].transform.position) < 3) {
			if (counter == charcterTargets.Length - 1) {
				counter = 0;
			} else {
				counter = counter + 1;
			}
		}

		// The target's height is replaced by the character's own, so it turns only around the
		// vertical axis.
		lookingDirection = new Vector3 (charcterTargets [counter].transform.position.x, transform.position.y, charcterTargets [counter].transform.position.z);
		transform.LookAt (lookingDirection);
		// SimpleMove ignores the y component and applies gravity itself, so this lowered y has no
		// effect on the motion.
		pos.y -= (18 * Time.deltaTime);
		characterController.SimpleMove (pos);
		pos = Vector3.zero;
	}
	
	void OnCollisionStay (Collision collisionInfo)
	{
		
		foreach (ContactPoint contact in collisionInfo.contacts) {
		 
			if (contact.otherCollider.gameObject.name == trailerName || contact.otherCollider.gameObject.name == "Chassis") {
			if (!caught) {
					    caught = true;
						GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 3);
				
					}
			}

		}
	
	}

}
