/*
 * Loads the scene named TestScene asynchronously when the object starts; the coroutine waits until
 * loading finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {	
    AsyncOperation async = null;

    IEnumerator Start ( ) {
        Debug.Log("GameLevel");
        async = Application.LoadLevelAsync("TestScene");
        yield return async;
    }
    void OnGUI ( ) {

    }
}
