using UnityEngine;

public class RagdollForce : MonoBehaviour {
    public Vector3 startingVelocity = Vector3.zero;
    // Use this for initialization
    void Start() {
        // This also includes a Rigidbody on this object itself.
        var rigidBodyInChildren = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (var childBody in rigidBodyInChildren) {
            // All bodies get the same velocity once. The zero default stops them.
            childBody.velocity = startingVelocity;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
