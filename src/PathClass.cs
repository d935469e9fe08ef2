/*
 * An empty PathClass base with two parameter holders: SimpleCurve keeps a curvature, and Helix
 * keeps a curvature plus an iteration count, both set once in their constructors.
 */
using UnityEngine;

public class PathClass {

}
public class SimpleCurve : PathClass {
    public float curvature;
    public SimpleCurve(float _curvature) {
        this.curvature = _curvature;
    }
}
public class Helix : PathClass {
    public float curvature;
    public int iterations;
    public Helix(float _curvature, int _iterations) {
        this.curvature = _curvature;
        this.iterations = _iterations;
    }
}
