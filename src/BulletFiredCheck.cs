/*
 * Switches an object between idle, walking and running, more actively the more gun shots it has
 * heard. Start subscribes to the static Gun.onBulletFired event and schedules RandomAnimation to
 * run repeatedly. Each shot increments the fired counter, and RandomAnimation reads that counter
 * to toggle the NavMeshAgent, its speed and the Patrol component. OnDestroy removes the
 * subscription.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletFiredCheck : MonoBehaviour {
    /// <summary>
    /// Counts shots reported by Gun since Start; RandomAnimation picks a tier from it: 0, 1 to 5,
    /// or above 5.
    /// </summary>
    int fired = 0;
    bool startingAnimation = true;
	// Use this for initialization
	void Start () {
        Gun.onBulletFired += onBulletFired;
        if(fired == 0)
        {
            // The first pick runs after 0.1 seconds, then every 5 seconds for the object's
            // lifetime; the string must match the method name.
            InvokeRepeating("RandomAnimation", 0.1f, 5f);
            
        }
        
	}
    void RandomAnimation()
    {
        
        if (fired == 0)
        {
            // Integer Range excludes the upper bound, so this yields 1 or 2; neither case touches
            // the agent or Patrol.
            int random = Random.Range(1, 3);
            string nextAnim = string.Empty;
            
            switch (random)
            {
                case 1:
                    nextAnim = "idle1";
                    break;
                case 2:
                    nextAnim = "idle2";
                    break;
            }
        }
        else if (fired > 5)
        {
            // Range(1, 4) yields 1 to 3; case 2 disables both NavMeshAgent and Patrol so the
            // object stands still, which the middle tier never does.
            int random = Random.Range(1, 4);
            string nextAnim = string.Empty;
            
            switch (random)
            {
                case 1:
                    nextAnim = "run";
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 4;
                    this.gameObject.GetComponent<Patrol>().enabled = true;
                    break;
                case 2:
                    nextAnim = "idle2";
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                    this.gameObject.GetComponent<Patrol>().enabled = false;
                    break;
                case 3:
                    nextAnim = "walk";
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 2;
                    this.gameObject.GetComponent<Patrol>().enabled = true;
                    break;
            }
        }
        else
        {
            // With 1 to 5 shots the object always moves: run at speed 4 or walk at speed 2.
            int random = Random.Range(1, 3);
            string nextAnim = string.Empty;
            
            switch (random)
            {
                case 1:
                    nextAnim = "run";
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 4;
                    this.gameObject.GetComponent<Patrol>().enabled = true;
                    break;
                case 2:
                    nextAnim = "walk";
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
                    this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 2;
                    this.gameObject.GetComponent<Patrol>().enabled = true;
                    break;
            }
        }
    }
    void onBulletFired()
    {
		GameObject[] looking =
			GameObject.FindGameObjectsWithTag ("Huntable");
		foreach (GameObject look in looking) {
				}
				
        fired++;
        Debug.Log("Fired");
    }
    void OnDestroy()
    {
        // The event is static, so without this a destroyed instance would still be called on each
        // shot.
        Gun.onBulletFired -= onBulletFired;
    }
}
