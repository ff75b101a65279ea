namespace Planet.Service.Path
{
    /// <summary>
    /// Binary min-heap of path points keyed on DistanceToTarget; each point keeps its heap slot in
    /// Index so ChangeDistance can move it without a search.
    /// </summary>
    internal class Path : IPath
    {
        /// <summary>
        /// Starts with 1024 slots and doubles when full, for example from 1024 to 2048.
        /// </summary>
        private PathPoint[] _points = new PathPoint[1024];

        public int Count { get; set; }

        public bool IsPathEmpty => Count == 0;

        public PathPoint AddPoint(PathPoint pathPoint)
        {
            if (Count == _points.Length)
            {
                var points = new PathPoint[Count << 1];
                System.Array.Copy(_points, points, Count);
                _points = points;
            }

            _points[Count] = pathPoint;
            pathPoint.Index = Count;
            SortBack(Count++);
            return pathPoint;
        }

        public void ChangeDistance(PathPoint pathPoint, float distance)
        {
            var oldDistance = pathPoint.DistanceToTarget;
            pathPoint.DistanceToTarget = distance;

            // A smaller distance moves the point toward the root and any other value moves it
            // toward the leaves. An equal distance leaves it where it is.
            if (distance < oldDistance)
                SortBack(pathPoint.Index);
            else
                SortForward(pathPoint.Index);
        }

        public void ClearPath()
        {
            for (var i = 0; i < Count; ++i)
            {
                // Index -1 marks a point that is no longer in the heap.
                _points[i].Index = -1;
                _points[i] = null;
            }

            Count = 0;
        }

        /// <summary>
        /// The heap must not be empty: --Count would make the index -1 and the array read would
        /// throw.
        /// </summary>
        public PathPoint Dequeue()
        {
            var first = _points[0];
            // The last point moves to the root and sinks; its old slot is cleared so the array
            // keeps no stray reference.
            _points[0] = _points[--Count];
            _points[Count] = null;

            if (Count > 0)
            {
                _points[0].Index = 0;
                SortForward(0);
            }

            first.Index = -1;
            return first;
        }

        /// <summary>
        /// Moves the point at index towards the root while it is closer than its parent.
        /// </summary>
        private void SortBack(int index)
        {
            var point = _points[index];
            var distance = point.DistanceToTarget;

            while (index > 0)
            {
                // Parent of slot i is (i - 1) / 2, so slots 5 and 6 both have slot 2 as parent.
                var parentIndex = (index - 1) >> 1;
                var parent = _points[parentIndex];

                if (distance >= parent.DistanceToTarget)
                    break;

                _points[index] = parent;
                parent.Index = index;
                index = parentIndex;
            }

            _points[index] = point;
            point.Index = index;
        }

        /// <summary>
        /// Moves the point at index towards the leaves while a child is closer.
        /// </summary>
        private void SortForward(int index)
        {
            var point = _points[index];
            var distance = point.DistanceToTarget;

            while (true)
            {
                var left = 1 + (index << 1);
                var right = left + 1;

                if (left >= Count)
                    break;

                var child = left;
                // The closer child is the one that may rise, which keeps every parent no farther
                // than both of its children.
                if (right < Count && _points[right].DistanceToTarget < _points[left].DistanceToTarget)
                    child = right;

                if (_points[child].DistanceToTarget >= distance)
                    break;

                _points[index] = _points[child];
                _points[index].Index = index;
                index = child;
            }

            _points[index] = point;
            point.Index = index;
        }
    }
}
