using UnityEngine;

/// <summary>
/// The living area's border, scaled to the square its corners span.
/// </summary>
public class ClosingArea : MonoBehaviour
{
    /// <summary>
    /// Corners in the order bottom left, bottom right, top left, top right.
    /// </summary>
    public void SetInnerSize(Vector3[] corners)
    {
        transform.localScale = new Vector3(corners[3].x - corners[0].x, corners[3].y - corners[0].y, 1);
    }
}
