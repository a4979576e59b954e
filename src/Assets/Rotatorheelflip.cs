/*
 * Spins this object about its local z axis at 90 degrees per second.
 */
using UnityEngine;

public class Rotatorheelflip : MonoBehaviour {
    void Update() {
        transform.Rotate(new Vector3(0, 0, 90) * Time.deltaTime);
    }
}
