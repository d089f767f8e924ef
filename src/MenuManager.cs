/*
 * Start shows the start menu and hides the build menu. toggleMenus switches one way, to the build
 * menu, and never back.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public GameObject buildMenu;
    public GameObject startMenu;

    private void Start() {
        startMenu.SetActive(true);
        buildMenu.SetActive(false);
    }

    public void toggleMenus() {
        startMenu.SetActive(false);
        buildMenu.SetActive(true);
    }
}
