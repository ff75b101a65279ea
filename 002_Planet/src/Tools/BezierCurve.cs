/*
 * Samples a quadratic Bezier curve from p0 to p2, shaped by the control point p1, at evenly spaced
 * values of t.
 */
using UnityEngine;

namespace Planet.Tools
{
	public class BezierCurve
	{
        public static Vector3[] GetCurve(Vector3 p0, Vector3 p1, Vector3 p2, int pointsCount)
        {
            Vector3[] points = new Vector3[pointsCount];
            return GetCurve(p0, p1, p2, ref points);
        }
        
        public static Vector3[] GetCurve(Vector3 p0, Vector3 p1, Vector3 p2, ref Vector3[] points)
        {
            // The spacing makes the samples run from t = 0 to t = 1. For example, 5 points give a
            // step of 0.25 and t values of 0, 0.25, 0.5, 0.75 and 1.
            float step = 1f / (points.Length - 1);
            
            float t = 0;
            for (int i = 0; i < points.Length; i++) {
	            points[i] = GetPoint(p0, p1, p2, t);
				t += step;
			}
            
            return points; 
        }

		public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			float u = 1f - t;
			// This is the Bernstein form (1-t)²p0 + 2(1-t)t·p1 + t²p2. It gives p0 at t = 0 and p2
			// at t = 1.
			return u*u*p0 + 2f*u*t*p1 + t*t*p2;
		}

	}
}
