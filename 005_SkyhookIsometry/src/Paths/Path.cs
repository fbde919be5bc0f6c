/*
 * Singly linked list of waypoints; AddWaypointFirst pushes at the head, so a path built backwards
 * from its end reads from start to end.
 */
namespace Skyhook.Isometry.Paths
{
    public class Path
    {
        // первый вейпоинт
        private Waypoint _FirstWaypoint;

        public void Clear()
        {
            _FirstWaypoint = null;
        }

        public void AddWaypointFirst(Waypoint waypoint)
        {
            waypoint.Next = _FirstWaypoint;
            _FirstWaypoint = waypoint;
        }

        public Waypoint FirstWaypoint { get { return _FirstWaypoint; } }
    }
}
