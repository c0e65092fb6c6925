/*
 * Each cameraChange call toggles the inner camera object unless the game is over or paused, and
 * mirrors its state in a static flag.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
	
	RaycastHit hit;
	private Ray ray;
	public GameObject innerCam;
	public static bool isInnerCamActive;

	// Use this for initialization
	void Start ()
	{
		// Reset here because a static flag keeps its value across scene loads.
		isInnerCamActive = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}

	public void cameraChange ()
	{
		if (!GameController.IsGameOver && !GameController.IsGamePaused) {
		
			if (!isInnerCamActive) {
				isInnerCamActive = true;
				innerCam.SetActive (true);

			} else {
				innerCam.SetActive (false);
				isInnerCamActive = false;
			}
		}
	}

}
