/*
 * Each call flips this GameObject's own active flag, showing or hiding it.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour {

    public void ToggleActive() {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
