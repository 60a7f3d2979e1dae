/*
 * Awake stores the player script in static Instance; the last awakened wins.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public static PlayerController Instance;

    void Awake() {
        Instance = this;
    }
}
