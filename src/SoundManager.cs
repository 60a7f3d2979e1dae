/*
 * Awake publishes Instance; MakeClickSound plays clickSound, which must be assigned or it throws.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    public AudioSource clickSound;

    void Awake() {
        Instance = this;
    }

    public void MakeClickSound() {
        clickSound.Play();
    }
}
