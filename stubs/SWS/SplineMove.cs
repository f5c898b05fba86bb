// Stand-in of the SWS waypoint library's mover, written for this project: moves its transform from
// the first to the last waypoint of its path at `speed` units per second, through a DOTween tween
// over the distance travelled, and raises OnComplete at the end.
using System;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class SplineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        // The running path tween; null while not moving.
        public Tweener tween;

        public event Action<SplineMove> OnComplete;

        /// <summary>Changes the path and starts moving along it.</summary>
        public void SetPath(PathManager newPath)
        {
            Stop();
            pathContainer = newPath;
            StartMove();
        }

        public void StartMove()
        {
            if (pathContainer == null)
            {
                Debug.LogWarning(gameObject.name + " has no path! Please set Path Container.");
                return;
            }
            Stop();
            Transform[] waypoints = pathContainer.waypoints;
            Vector3[] points = new Vector3[waypoints.Length];
            float length = 0;
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = waypoints[i].position;
                if (i > 0)
                    length += (points[i] - points[i - 1]).magnitude;
            }
            if (points.Length == 0)
                return;

            float distance = 0;
            tween = DOTween.To(() => distance, d =>
            {
                distance = d;
                transform.position = PointAt(points, d);
            }, length, length / speed).SetEase(Ease.Linear).SetTarget(transform).OnComplete(() =>
            {
                tween = null;
                if (OnComplete != null)
                    OnComplete(this);
            });
        }

        public void Stop()
        {
            if (tween != null)
                tween.Kill();
            tween = null;
        }

        // The point `distance` units along the polyline through the points.
        private static Vector3 PointAt(Vector3[] points, float distance)
        {
            for (int i = 1; i < points.Length; i++)
            {
                float segment = (points[i] - points[i - 1]).magnitude;
                if (distance <= segment && segment > 0)
                    return points[i - 1] + (points[i] - points[i - 1]) * (distance / segment);
                distance -= segment;
            }
            return points[points.Length - 1];
        }
    }
}
