/*
 * Data shapes for face landmark results: points, a bounding rectangle, eye distance, score, head
 * angles and visibility values. A separate face boundary type exposes its edges through
 * properties.
 */
using System.Collections.Generic;

public class StLandmarkData
{
    public StPoint[] pointsArray;
    public StRect rect;
    public double eye_dist;
    public double score;
    public double pitch;
    public double roll;
    public double yaw;
    public List<float> visibilityArray;
}

public class StPoint
{
    public double x;
    public double y;

    public StPoint()
    {
        x = 0;
        y = 0;
    }

    /// <summary>
    /// A bare new StPoint() binds to the parameterless constructor, not this one with defaults;
    /// both give (0, 0).
    /// </summary>
    public StPoint(double xV = 0d, double yV = 0d)
    {
        x = xV;
        y = yV;
    }

}

public class StRect
{
    public int top;
    public int left;
    public int right;
    public int bottom;
}

public class Face_boundary
{
    /// <summary>
    /// The edges are private and exposed through properties that do no checks, so nothing keeps
    /// Left below Right or Top below Bottom.
    /// </summary>
    private int left;

    private int right;

    private int top;

    private int bottom;

    public int Left { get => left; set => left = value; }
    public int Right { get => right; set => right = value; }
    public int Top { get => top; set => top = value; }
    public int Bottom { get => bottom; set => bottom = value; }
}
