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
	int level;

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
		level = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void CheckLevelIslocked (int level)
	{
		audio.PlayOneShot (touch);
		// A level opens only if its index is below the unlocked count, and it loads scene level + 4.
		if (level < unlocklevel) {
			Loading.SetActive (true);
			Application.LoadLevel (level + 4);
		}
	}
	
	public void SetLock ()
	{
		// Locks are shown from the first locked index onward.
		for (int level = unlocklevel; level < locks.Length; level++) {
			
			locks [level].gameObject.SetActive (true);
		}
	}
	
	public void selectLevel ()
	{
			// The loop breaks after one pass, so this always tries level 0 and plays the touch
			// sound twice.
			for (i = 0; i < Levels.Length; i++) {
			level = i;
			audio.PlayOneShot (touch);
			CheckLevelIslocked (level);
				break;
						
	}
	
	}
	
	public void backButton ()
	{
		audio.PlayOneShot (touch);
		Application.LoadLevel (0);
	}

}
