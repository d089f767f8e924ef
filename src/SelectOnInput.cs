using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Selects a set button on the first vertical axis input, so keyboard or joystick can drive the
/// menu.
/// </summary>
public class SelectOnInput : MonoBehaviour {

	public EventSystem eventSystem;            // Reference to the EventSystem in the scene we can use to get/set selected GameObjects
	public GameObject selectedObject;

	/// <summary>
	/// Prevents reselecting on every frame while the axis is held.
	/// </summary>
	private bool buttonSelected;    // Have we selected a button in the scene so the joystick axis doesn't constantly re-select one

	void Start () {
	
	}
	
	void Update () {

		// If we have a joystick/keyboard, are using one and don't have a button selected do so now
		if(Input.GetAxisRaw("Vertical") != 0 && !buttonSelected)
		{
			eventSystem.SetSelectedGameObject(selectedObject);
			buttonSelected = true;
		}
	}

	void OnDisable()
	{
		// The object is no longer selected, set this to false in case we come back to this menu and joystick still isn't moved
		buttonSelected = false;
	}
}
