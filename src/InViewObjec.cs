/*
 * Each frame sets isInView from a radius-30 capsule cast spanning its own and the target's
 * positions along forward, and logs every collider a 40-unit forward ray hits.
 */
using UnityEngine;

public class InViewObjec : MonoBehaviour {
    public bool isInView;
    public Transform target;
    RaycastHit myhit = new RaycastHit();
    // Use this for initialization
    void Start() {
        
    }
    
    // Update is called once per frame
    void Update() {
        isInView = Physics.CapsuleCast(transform.position, target.position, 30, transform.forward, out myhit);
        foreach (RaycastHit hit in Physics.RaycastAll(transform.position, transform.forward, 40)) {
            Debug.Log("InView: " + hit.collider.name);
        }
    }
}
