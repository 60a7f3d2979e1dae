/*
 * Makes the camera follow only the player's x position, keeping the y and z it had at Start.
 * LateUpdate applies this each frame after the player has moved.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    Vector3 position;
    Quaternion rotation;
    Transform playerTransform;

    // Use this for initialization
    void Start () {
        position = transform.position;

        playerTransform = PlayerController.Instance.transform;
	}

    void LateUpdate() {
        transform.position = new Vector3(playerTransform.position.x, position.y, position.z);
    }
}
