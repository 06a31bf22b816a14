using UnityEngine;

/// <summary>
/// An arc from start to end: straight across the ground, and up by the curve's value times the
/// height percent times the distance across the ground.
/// </summary>
public class GrenadeCurve
{
    private readonly Vector3 _start;
    private readonly Vector3 _end;
    private readonly AnimationCurve _curve;
    private readonly float _distanceXZ;
    private float _heightPercent;

    public GrenadeCurve(Vector3 start, Vector3 end, AnimationCurve curve, float heightPercent)
    {
        _start = start;
        _end = end;
        _curve = curve;
        _heightPercent = heightPercent;
        _distanceXZ = Vector3.Distance(new Vector3(start.x, 0f, start.z), new Vector3(end.x, 0f, end.z));
    }

    public void SetTrajectoryYCurveHeightPercent(float heightPercent)
    {
        _heightPercent = heightPercent;
    }

    /// <summary>The point at t of the way, 0 at the start and 1 at the end.</summary>
    public Vector3 CalculatePos(float t)
    {
        Vector3 position = _start + (_end - _start) * t;
        position.y += _curve.Evaluate(t) * _heightPercent * _distanceXZ;
        return position;
    }
}
