// Stand-in of the SWS waypoint library's path component, written for this project: a path is its
// list of waypoint Transforms.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];

        public Transform GetWaypoint(int index)
        {
            return waypoints[index];
        }
    }
}
