using UnityEngine;

public class InAppManagerSingleton : MonoBehaviour {

    static InAppManagerSingleton instance = null;
    public static InAppManagerSingleton Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        //If I am the first instance, make me the Singleton
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
