using UnityEngine;

public class CharacterSystem : MonoBehaviour {

    public static CharacterSystem instance;

    void Awake() {
        instance = this;
    }

    // The characters are kept under the keys "0" to "21" (see DataScript.InitCharData); 1 is unlocked.
    public void UnlockAll() {
        for (int id = 0; id < 22; id++) {
            PlayerPrefs.SetInt(id.ToString(), 1);
        }
        PlayerPrefs.Save();
    }
}
