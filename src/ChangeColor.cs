/*
 * Edits the color of this object's renderer material, or of its light when there is no renderer.
 * Slider callbacks set one channel each, and a pointer click assigns a random opaque color.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{

	void OnEnable ()
	{
	}

	public void SetRed (float value)
	{
		OnValueChanged (value, 0);
	}

	public void SetGreen (float value)
	{
		OnValueChanged (value, 1);
	}

	public void SetBlue (float value)
	{
		OnValueChanged (value, 2);
	}

	public void OnValueChanged (float value, int channel)
	{
		Color c = Color.white;

		if (GetComponent<Renderer> () != null)
			c = GetComponent<Renderer> ().material.color;
		else if (GetComponent<Light> () != null)
			c = GetComponent<Light> ().color;

		// The Color indexer maps 0 to red, 1 to green and 2 to blue; the other channels keep the
		// values read, so alpha is preserved.
		c [channel] = value;

		if (GetComponent<Renderer> () != null)
			GetComponent<Renderer> ().material.color = c;
		else if (GetComponent<Light> () != null)
			GetComponent<Light> ().color = c;
	}

	public void OnPointerClick (PointerEventData data)
	{
		if (GetComponent<Renderer> () != null)
			GetComponent<Renderer> ().material.color = new Color (Random.value, Random.value, Random.value, 1);
		else if (GetComponent<Light> () != null)
			GetComponent<Light> ().color = new Color (Random.value, Random.value, Random.value, 1);
	}
}
