using UnityEngine;

/// <summary>
/// Bezier curve of any degree through control points, evaluated with de Casteljau's algorithm.
/// </summary>
public static class Bezier
{
    /// <summary>
    /// The point at t (0..1) on the curve of the given degree through points[0..degree].
    /// </summary>
    public static Vector3 GetPosition(Vector3[] points, int degree, float t)
    {
        Vector3[] work = new Vector3[degree + 1];
        for (int i = 0; i <= degree; i++)
        {
            work[i] = points[i];
        }
        for (int level = degree; level > 0; level--)
        {
            for (int i = 0; i < level; i++)
            {
                work[i] = Vector3.Lerp(work[i], work[i + 1], t);
            }
        }
        return work[0];
    }
}
