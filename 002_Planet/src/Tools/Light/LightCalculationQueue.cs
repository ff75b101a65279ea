/*
 * Keeps block positions waiting for light propagation in a caller-supplied int array, read through
 * a cursor. Init sets an origin and empties the queue. Add packs each position, relative to that
 * origin, with its light level, and keeps unread entries ordered from brightest to dimmest.
 * Callers then loop with Next and read the current entry through GetX, GetY, GetZ and GetLight.
 */
namespace Planet.Tools.Light
{
    internal class LightCalculationQueue
    {
        #region Variables

        private int _index;
        private int _size;

        private int _x;
        private int _y;
        private int _z;

        private readonly int[] _lightUpdateQueue;
        /// <summary>
        /// Slot -1 means the position is not queued; any other value is the light already queued
        /// there. A new array is all zeros, so Init must run before the first Add.
        /// </summary>
        private readonly int[] _valuesByPosition = new int[4991];

        #endregion

        public LightCalculationQueue(int[] queue)
        {
            _lightUpdateQueue = queue;
        }

        #region Methods

        public void Add(int x, int y, int z, int light)
        {
            var index = LightQueueUtils.GetId(x - _x, y - _y, z - _z);

            // overflow protection and invalid queue indexes
            if (this._size >= this._lightUpdateQueue.Length || index < 0 || index >= this._valuesByPosition.Length)
                return;

            var targetIndex = 0;
            // Each relative coordinate is shifted by 32 into its own byte: offset (1, 0, -2) packs
            // as 33 + (32 << 8) + (30 << 16), and the light level goes in the top byte.
            var compressedData = (x - this._x + 32) + ((y - this._y + 32) << 8) + ((z - this._z + 32) << 16);

            // If the position is already queued, a dimmer or equal light is dropped; a brighter
            // one overwrites the existing entry, found by linear search on the packed position.
            if (this._valuesByPosition[index] > -1)
            {
                // if not lighted replace with current light (important for artificial light)
                if (this._valuesByPosition[index] >= light)
                    return;

                while (targetIndex < this._size && (this._lightUpdateQueue[targetIndex] & 0xFFFFFF) != compressedData)
                {
                    targetIndex++;
                }

                // If the cursor has already passed the entry, it steps back so Next returns the
                // raised entry again.
                if (this._index >= targetIndex)
                    this._index = targetIndex - 1;

            }
            else
            {
                targetIndex = this._size++;
            }

            this._lightUpdateQueue[targetIndex] = compressedData | (light << 24);

            // Moves the entry forward while it is brighter than the one before it, but never into
            // slots at or before the cursor.
            while (targetIndex > 0 && targetIndex - 1 > this._index && this.GetLight(targetIndex) > this.GetLight(targetIndex - 1))
            {
                var t = this._lightUpdateQueue[targetIndex - 1];
                this._lightUpdateQueue[targetIndex - 1] = this._lightUpdateQueue[targetIndex];
                this._lightUpdateQueue[targetIndex] = t;
                targetIndex--;
            }

            this._valuesByPosition[index] = light;
        }

        public bool Contains(int x, int y, int z)
        {
            var index = LightQueueUtils.GetId(x - _x, y - _y, z - _z);

            return index >= 0 && index < _valuesByPosition.Length && _valuesByPosition[index] > -1;
        }

        public int GetLight()
        {
            // Call only after Next has returned true.
            return _lightUpdateQueue[_index] >> 24;
        }

        public int GetX()
        {
            return (_lightUpdateQueue[_index] & 0xFF) - 32 + _x;
        }

        public int GetY()
        {
            return ((_lightUpdateQueue[_index] >> 8) & 0xFF) - 32 + _y;
        }

        public int GetZ()
        {
            return ((_lightUpdateQueue[_index] >> 16) & 0xFF) - 32 + _z;
        }

        public bool HasNext()
        {
            return _index + 1 < _size;
        }

        public void Init(int x, int y, int z)
        {
            // -1 places the cursor before slot 0. Only the position table is reset, because Add
            // overwrites queue slots from index 0 upward.
            _index = -1;
            _x = x;
            _y = y;
            _z = z;
            _size = 0;
            ClearQueueArray();
        }

        public bool Next()
        {
            var next = _index + 1 < _size;

            if (next)
                _index++;

            return next;
        }

        private void ClearQueueArray()
        {
            for (var i = 0; i < _valuesByPosition.Length; i++)
            {
                _valuesByPosition[i] = -1;
            }
        }

        private int GetLight(int index)
        {
            return _lightUpdateQueue[index] >> 24;
        }

        private int GetX(int index)
        {
            return (_lightUpdateQueue[index] & 0xFF) - 32 + _x;
        }

        private int GetY(int index)
        {
            return ((_lightUpdateQueue[index] >> 8) & 0xFF) - 32 + _y;
        }

        private int GetZ(int index)
        {
            return ((_lightUpdateQueue[index] >> 16) & 0xFF) - 32 + _z;
        }

        #endregion
    }
}
