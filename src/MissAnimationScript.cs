/*
 * Disable hides the object and restores unit scale, so the next activation starts at size 1.
 */
using UnityEngine;

public class MissAnimationScript : MonoBehaviour {


    void OnEnable() {
    }

    void OnDisable() {
    }
	
    public void Disable() {
        gameObject.SetActive(false);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
