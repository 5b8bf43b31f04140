/*
 * Collects the Slider under each child of this object into a 24-slot array. More than 24 children
 * would overrun the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetSlidesComponent : MonoBehaviour {
	public Slider[] slides;
	// Use this for initialization
	void Start () {
		slides = new Slider[24];
		for (int i = 0; i < transform.childCount; i++)
		{
			slides[i] = transform.GetChild(i).GetComponentInChildren<Slider>();
		}
	}
}
