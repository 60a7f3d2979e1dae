/*
 * Wraps 2D raycasting behind a static Instance. DetectedCollision returns every collider hit along
 * the ray, and DrawRay draws the same ray in the editor's scene view.
 */
using UnityEngine;

public class DetectorCollision : MonoBehaviour {

    RaycastHit2D[] hits;

    public static DetectorCollision Instance;

    void Awake() {
        Instance = this;
    }

    public void DrawRay(Vector2 rayOrigin, Vector2 rayDirection, float length) {
        Debug.DrawRay(rayOrigin, rayDirection * length, Color.red);
    }

    public RaycastHit2D[] DetectedCollision(Vector2 origin, Vector2 direction, float rayLength) {
        return Physics2D.RaycastAll(origin, direction, rayLength);   
    }


}
