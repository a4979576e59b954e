/*
 * Runs a conveyor while jump or movement input is held. Kinematic copies of a body move up along
 * this object, a new copy spawns each time the line advances by the separation, and the front copy
 * drops to physics once it passes the length.
 */
using System.Collections.Generic;
using UnityEngine;

public class Convey : MonoBehaviour {
    public float length;
    public float velocity;
    public float separation;
    public Rigidbody item;

    Queue<Rigidbody> queue;
    float gap;

    void Start() {
        queue = new Queue<Rigidbody>();
        AddNew();
    }

    void Update() {
        if (Input.GetButton("Jump") || Mathf.Abs(Input.GetAxisRaw("Horizontal")) + Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0)  {
            float step = Time.deltaTime * velocity;
            foreach (Rigidbody r in queue) {
                r.transform.Translate(Vector3.up * step);
            }
            gap += step;

            // Only the oldest copy is checked, so at most one is released per frame. Its distance
            // is measured from this object's origin.
            if (queue.TryPeek(out Rigidbody first) && first.transform.localPosition.magnitude > length) {
                queue.Dequeue();
                first.isKinematic = false;
            }
            if (gap >= separation) {
                AddNew();
            }
        }
    }

    void AddNew() {
        Rigidbody r = Instantiate(item, transform);
        r.isKinematic = true;
        queue.Enqueue(r);
        gap = 0;
    }
}
