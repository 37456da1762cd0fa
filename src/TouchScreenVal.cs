using UnityEngine;

/// <summary>
/// One touch area of the screen, set in the inspector.
/// </summary>
[System.Serializable]
public class TouchScreenVal {
    public Rect ButtonArea;
    public Texture2D Img;

    /// <summary>
    /// This frame's deltaPosition of a moving touch (inside ButtonArea when inArea is set), or
    /// zero when there is none.
    /// </summary>
    public Vector2 OnDragDirection(bool inArea) {
        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Moved && (!inArea || ButtonArea.Contains(touch.position))) {
                return touch.deltaPosition;
            }
        }
        return Vector2.zero;
    }

    public void Draw() {
        GUI.DrawTexture(ButtonArea, Img);
    }
}
