/*
 * One straight run of a path: its move direction and step count, with Next pointing to the
 * following run. GetFinalPath raises Steps through MakeStep.
 */
namespace Skyhook.Isometry.Paths
{
    public class Waypoint
    {
        // следующий вэйпоинт
        public Waypoint Next { get; internal set; }

        // направление к следующему вэйпоинту
        private int _Direction = MoveDirection.Unknown;

        // расстояние до следующего вэйпоинта
        private int _Steps = 0;

        public Waypoint(int x, int y, int direction)
        {
            _Direction = direction;
        }

        internal void MakeStep()
        {
            _Steps++;
        }

        public int Direction { get { return _Direction; } }
        public int Steps { get { return _Steps; } }
    }
}
