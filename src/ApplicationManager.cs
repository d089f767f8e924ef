/*
 * Exposes a Quit action that closes the running application when invoked.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour {

    public void Quit () {
        Application.Quit();
    }

}
