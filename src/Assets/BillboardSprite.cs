/*
 * Keeps this object facing a camera, in LateUpdate so it runs after every Update call of the
 * frame.
 */
using UnityEngine;

public class BillboardSprite : MonoBehaviour {
    public Transform MyCameraTransform;

    private Transform MyTransform;

    public bool alignNotLook = true;

    // Use this for initialization
    private void Start() {
        MyTransform = transform;
    }

    private void LateUpdate() {
        // Aligning copies the camera's facing direction, while LookAt points at the camera's
        // position.
        if (alignNotLook) {
            MyTransform.forward = MyCameraTransform.forward;
        } else {
            MyTransform.LookAt(MyCameraTransform, Vector3.up);
        }
    }
}
