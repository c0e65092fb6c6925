using UnityEngine;

public class WaterEffects : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls the main texture vertically by time times speed, giving steady flow independent
		// of frame rate.
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, Time.time * speed));
	}
}
