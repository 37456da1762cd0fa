using UnityEngine;

/// <summary>
/// The player's motor, driven by FPSInputController every frame.
/// </summary>
public class FPSController : MonoBehaviour {
    /// <summary>
    /// The breath-hold amount last given to Holdbreath.
    /// </summary>
    public float breath;

    /// <summary>
    /// Turns the player by the given degrees: x about the vertical axis, y about the horizontal
    /// one.
    /// </summary>
    public void Aim(Vector2 direction) {
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(direction.y, direction.x, 0));
    }

    public void Holdbreath(float amount) {
        breath = amount;
    }
}
