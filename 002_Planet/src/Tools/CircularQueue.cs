/*
 * A fixed-size first-in, first-out ring buffer. When it is full, a new item overwrites the oldest
 * one instead of the buffer growing. Head points at the oldest item, tail at the newest, and Count
 * tells full apart from empty.
 */
using System;

namespace Planet.Tools
{
	public class CircularQueue<T>
	{
		private readonly T[] _buffer;
		private int _tail;
		private int _head;

		public CircularQueue(int capacity)
		{
			if (capacity < 1) throw new ArgumentOutOfRangeException("capacity", "must be positive");

			_buffer = new T[capacity];
			// The tail starts one slot before 0, so the first Enqueue wraps to slot 0, which is
			// where the head already points.
			_tail = capacity - 1;
		}

		public bool IsEmpty
		{
			get { return Count == 0; }
		}

		public int Count { get; private set; }

		public int Capacity
		{
			get { return _buffer.Length; }
		}

		public T Enqueue(T item)
		{
			_tail = (_tail + 1) % Capacity;
			var tmp = _buffer[_tail];

			_buffer[_tail] = item;

			// When full, the new item has just replaced the oldest one, so the head moves past it
			// and tmp is the evicted item. Otherwise tmp is whatever the slot held before.
			if (Count == Capacity)
			{
				_head = (_head + 1) % Capacity;
				return tmp;
			}

			Count++;
			return tmp;
		}

		public T Dequeue()
		{
			if (IsEmpty) throw new IndexOutOfRangeException("Trying to call Dequeue on an empty queue");

			var tmp = _buffer[_head];
			_buffer[_head] = default(T);

			_head = (_head + 1) % Capacity;
			Count--;

			return tmp;
		}

		public void Clear()
		{
			_tail = Capacity - 1;
			_head = 0;
			Count = 0;
		}

		public T this[int index]
		{
			get
			{
				if (index < 0 || index >= Count)
					throw new ArgumentOutOfRangeException("index");

				// Index 0 is the oldest item. For example, with capacity 3 and head at 2, index 1
				// maps to slot (2+1)%3 = 0.
				return _buffer[(_head + index) % Capacity];
			}
			set
			{
				if (index < 0 || index >= Count)
					throw new ArgumentOutOfRangeException("index");

				_buffer[(_head + index) % Capacity] = value;
			}
		}
	}
}
