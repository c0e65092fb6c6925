using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{

	public Transform[] Levels;
	RaycastHit hit;
	int CurrentlevelNumber;
	int unlocklevel;
	[HideInInspector]
	public int i;
	
	public Transform[] locks;
	public GameObject BackButton;
	public AudioClip touch;
	public GameObject Loading;
	int temp;

	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AdsTest.ShowLeadboltIntertestial ();
		}

		// A missing or zero "levels" value is treated as first-time play and unlocks one level.
		if (PlayerPrefs.GetInt ("levels", 0) == 0)
			PlayerPrefs.SetInt ("levels", 1);
		unlocklevel = PlayerPrefs.GetInt ("levels");
		SetLock ();
		temp = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void CheckLevelIslocked (int temp)
	{
		audio.PlayOneShot (touch);
		// Level index temp opens only if it is below the unlocked count, and it loads scene temp +
		// 4.
		if (temp < unlocklevel) {
			Loading.SetActive (true);
			Application.LoadLevel (temp + 4);
		}
	}
	
	public void SetLock ()
	{
		// Locks are shown from the first locked index onward.
		for (int temp = unlocklevel; temp < locks.Length; temp++) {
			
			locks [temp].gameObject.SetActive (true);
		}
	}
	
	public void selectLevel ()
	{
			// The loop breaks after one pass, so this always tries level 0 and plays the touch
			// sound twice.
			for (i = 0; i < Levels.Length; i++) {
			temp = i;
			audio.PlayOneShot (touch);
			CheckLevelIslocked (temp);
				break;
						
	}
	
	}
	
	public void backButton ()
	{
		audio.PlayOneShot (touch);
		Application.LoadLevel (0);
	}

}
