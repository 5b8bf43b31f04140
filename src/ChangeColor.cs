/*
 * Lets UI sliders set one RGB channel of the attached Renderer's material colour or, when there is
 * no Renderer, of an attached Light. Clicking gives that same target a random opaque colour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler 
{
	void OnEnable()
	{

	}

	public void SetRed(float value)
	{
		OnValueChanged (value, 0);
	}

	public void SetGreen(float value)
	{
		OnValueChanged (value, 1);
	}

	public void SetBlue(float value)
	{
		OnValueChanged (value, 2);
	}
	public void OnValueChanged(float value, int channel)
	{
		Color colorToChanged = Color.white;
		//change renderer color if it exist

		if (GetComponent<Renderer> () != null) 
		{
			// Reading material in Unity creates a per-object material instance, so other objects
			// that share the material are not affected.
			colorToChanged = GetComponent<Renderer> ().material.color;
		} 
		else if(GetComponent<Light>() != null) 
		{
			colorToChanged = GetComponent<Light> ().color;
		}
	
			
		// Unity's Color indexer maps 0, 1 and 2 to red, green and blue. With neither component
		// present, the change is applied to a white copy and then discarded.
		colorToChanged [channel] = value;

		if (GetComponent<Renderer> () != null) 
		{
			GetComponent<Renderer> ().material.color = colorToChanged;
		} 
		else if(GetComponent<Light>() != null) 
		{
			GetComponent<Light> ().color = colorToChanged;
		}
	}

	public void OnPointerClick(PointerEventData data)
	{		
		
		if (GetComponent<Renderer> () != null) 
		{
			GetComponent<Renderer> ().material.color = new Color (Random.value, Random.value, Random.value, 1.0f);
		} 
		else if(GetComponent<Light>() != null) 
		{

			GetComponent<Light> ().color = new Color (Random.value, Random.value, Random.value, 1.0f);
		}

	}


}
