/*
 * Loads the RBRGameplay scene additively at high background priority. Once the load completes, it
 * destroys the listed loading-screen objects and then this object.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour {
    public GameObject[] objectsInScreen;
    private AsyncOperation loadingProcess;
	
	IEnumerator Start () {
        Application.backgroundLoadingPriority = ThreadPriority.High;
        loadingProcess = Application.LoadLevelAdditiveAsync("RBRGameplay");
        yield return loadingProcess;
        
        foreach(var garbage in objectsInScreen) {
            Destroy(garbage);
        }
        
        Destroy(gameObject);
	}
}
