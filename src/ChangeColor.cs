/*
 * Changes the colour of a Renderer's material or, failing that, a Light on the same object. The
 * red, green and blue setters each replace one channel, and a pointer click sets a random opaque
 * colour. The Renderer is checked first, so it wins when both components are present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler {

	private void OnEnable () {

	}
	
	public void SetRed(float value) {
		OnValueChanged(value, 0);
	}

	public void SetGreen(float value) {
		OnValueChanged(value, 1);
	}

	public void SetBlue(float value) {
		OnValueChanged(value, 2);
	}

	public void OnValueChanged(float value, int channel) {
		Color tempColor = Color.white;
		if (GetComponent<Renderer>()) {
			tempColor = GetComponent<Renderer>().material.color;
		} else if (GetComponent<Light>()) {
			tempColor = GetComponent<Light>().color;
		}
		// Channel index 0, 1 or 2 selects red, green or blue. If neither component is present,
		// only the local white copy changes and it is discarded.
		tempColor[channel] = value;
		if (GetComponent<Renderer>()) {
			GetComponent<Renderer>().material.color = tempColor;
		} else if (GetComponent<Light>()) {
			GetComponent<Light>().color = tempColor;
		}
	}

	public void OnPointerClick(PointerEventData data) {
		if (GetComponent<Renderer>()) {
			GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
		} else if (GetComponent<Light>()) {
			GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1.0f);
		}
		
	}
}
