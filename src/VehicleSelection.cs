/*
 * Runs the vehicle selection screen: one entry of Vehicles is shown at a time, left and right
 * cycle with wraparound, and Select saves the choice as PlayerPrefs names before loading the
 * stored level. Counter is the index of the entry being shown.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour {

	public Transform[] Vehicles;
	int unlocklevel = 0;
	public GameObject Loading;
	int Counter = 0;
	public GameObject[] Locks;
	public AudioClip click;

	void Start () {
		if( Application.platform == RuntimePlatform.Android )
		{
			// The interstitial is requested only on Android.
			AdsTest.ShowLeadboltIntertestial();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BackButton()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		// Returns to the previous build index.
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	void CheckIFLocked(){
		for (int i = 0; i < unlocklevel; i++) {
			Locks[i].SetActive(false);
		}
	}
	public void Leftbutton(){
		GetComponent<AudioSource>().PlayOneShot(click);
		if(Counter < Vehicles.Length){
			Vehicles[Counter].gameObject.SetActive(false);
			if(Counter == 0)
			{
				// Wraps backward: with 4 vehicles, index 0 jumps to 4 and is decremented to 3.
				Counter = Vehicles.Length;
			}
			Counter --;
			Vehicles[Counter].gameObject.SetActive(true);
		}
		
	}
	
	public void Rightbutton(){
		GetComponent<AudioSource>().PlayOneShot(click);
		if(Counter < Vehicles.Length){
			Vehicles[Counter].gameObject.SetActive(false);
			Counter ++;
			// Wraps forward: with 4 vehicles, index 3 becomes 4 and then 0.
			if(Counter == Vehicles.Length)
			{
				Counter = 0;
			}
			Vehicles[Counter].gameObject.SetActive(true);
		}
	}
	public void SelectButton(){
		GetComponent<AudioSource>().PlayOneShot(click);
		// The index becomes the name suffix, so Counter 2 stores "Truck2" and "Trailer2".
		PlayerPrefs.SetString("TruckName","Truck"+Counter);
		PlayerPrefs.SetString("TrailerName","Trailer"+Counter);
		Vehicles[Counter].gameObject.SetActive(false);
		Loading.SetActive(true);
		// Loads the build index stored under "level".
		Application.LoadLevel(PlayerPrefs.GetInt("level"));
	}

	
}
