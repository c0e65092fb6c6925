using UnityEngine;

public class AnimationLoop : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Replays the default animation every frame, so it restarts as soon as it ends and keeps
		// looping.
		transform.animation.Play ();
	}
}
