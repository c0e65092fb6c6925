/*
 * Exits the application when Quit is invoked, such as from UI.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	
	public void Quit ()
	{
		Application.Quit ();
	}
}
