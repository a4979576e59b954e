using UnityEngine;

public class ShootStuff : MonoBehaviour {
    public float velocity;
    public Rigidbody projectile;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetButtonDown("Jump")) {
            // The projectile spawns at the shooter's pose as its child.
            Rigidbody r = Instantiate(projectile, transform.position, transform.rotation, transform);
            // Converts local forward into world space, so shots follow the shooter's facing.
            r.velocity = transform.TransformDirection(velocity * Vector3.forward); 
        }
    }
}
