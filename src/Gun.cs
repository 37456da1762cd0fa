using UnityEngine;

/// <summary>
/// One of the player's guns. Every shot is told to all listeners through onBulletFired.
/// </summary>
public class Gun : MonoBehaviour {
    public delegate void BulletFired();
    public static event BulletFired onBulletFired;

    public void Shoot() {
        if (onBulletFired != null) {
            onBulletFired();
        }
    }
}
