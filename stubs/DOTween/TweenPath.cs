// Stand-in for the DOTween tweening library (DG.Tweening): the path a DOPath tween follows, from the
// start position through the waypoints, as a line of points measured so the target moves at an
// even speed along it.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    sealed class TweenPath
    {
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();

        public TweenPath(Vector3 start, Vector3[] waypoints, PathType pathType, int resolution)
        {
            List<Vector3> wps = new List<Vector3> { start };
            wps.AddRange(waypoints);
            if (pathType == PathType.CatmullRom && wps.Count > 2)
            {
                int steps = resolution < 1 ? 1 : resolution;
                points.Add(start);
                for (int i = 0; i < wps.Count - 1; i++)
                {
                    Vector3 p0 = wps[i == 0 ? 0 : i - 1];
                    Vector3 p3 = wps[i + 2 < wps.Count ? i + 2 : i + 1];
                    for (int s = 1; s <= steps; s++)
                        points.Add(CatmullRom(p0, wps[i], wps[i + 1], p3, (float)s / steps));
                }
            }
            else
            {
                points.AddRange(wps);
            }
            float total = 0f;
            lengths.Add(0f);
            for (int i = 1; i < points.Count; i++)
            {
                total += Vector3.Distance(points[i - 1], points[i]);
                lengths.Add(total);
            }
        }

        // The point at a fraction (0..1) of the path's length.
        public Vector3 PointAt(float t)
        {
            float total = lengths[lengths.Count - 1];
            if (total <= 0f) return points[points.Count - 1];
            float d = t * total;
            for (int i = 1; i < points.Count; i++)
            {
                if (d > lengths[i] && i < points.Count - 1) continue;
                float piece = lengths[i] - lengths[i - 1];
                float f = piece > 0f ? (d - lengths[i - 1]) / piece : 1f;
                return points[i - 1] + (points[i] - points[i - 1]) * f;
            }
            return points[points.Count - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
