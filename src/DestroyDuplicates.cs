/*
 * After each scene load, destroys one other object named as this object's name plus "(Clone)".
 */
using UnityEngine;

public class DestroyDuplicates : MonoBehaviour {
    void OnLevelWasLoaded(int level) {
        GameObject[] instances = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach(GameObject instance in instances) {
            if(instance.name == gameObject.name + "(Clone)" && gameObject != instance) {
                DestroyImmediate(instance);
                // Stops at the first match, so a single load removes at most one copy.
                return;
            }
        }
    }
}
