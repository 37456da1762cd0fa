using UnityEngine;

/// <summary>
/// While enabled, walks the animal's NavMeshAgent round its waypoints in turn: each time the agent
/// has reached one, it is sent to the next. BulletFiredCheck switches it on and off.
/// </summary>
public class Patrol : MonoBehaviour {
    public Transform[] waypoints;
    int next = 0;

    void Update() {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent.remainingDistance < 0.5f) {
            agent.destination = waypoints[next].position;
            next = (next + 1) % waypoints.Length;
        }
    }
}
