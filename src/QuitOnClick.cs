/*
 * Calls Application.Quit when Quit is invoked, closing the running application.
 */
using UnityEngine;

public class QuitOnClick : MonoBehaviour {

    public void Quit() {
        Application.Quit();
    }
}
