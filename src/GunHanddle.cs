using UnityEngine;

/// <summary>
/// Holds the player's guns; GunIndex names the gun in use. The scope is the zoom image that
/// FPSInputController hands to GameManager.
/// </summary>
public class GunHanddle : MonoBehaviour {
    public Gun[] guns;
    public int GunIndex;
    /// <summary>
    /// Degrees of field of view that one zoom step takes off or gives back.
    /// </summary>
    public float zoomStep = 10f;

    /// <summary>
    /// Shows the scope when it is hidden and hides it when it is shown.
    /// </summary>
    public void Zoom() {
        GameManager.Instance.objZoom.enabled = !GameManager.Instance.objZoom.enabled;
    }

    /// <summary>
    /// +1 narrows the main camera's view by one zoom step, -1 widens it by one.
    /// </summary>
    public void ZoomAdjust(int direction) {
        Camera.main.fieldOfView -= direction * zoomStep;
    }

    public void Shoot() {
        guns[GunIndex].Shoot();
    }
}
