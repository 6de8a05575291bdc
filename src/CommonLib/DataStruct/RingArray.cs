/*
 * Fixed-size circular queue whose indexes and count are guarded by a private lock. Enqueuing into
 * a full queue drops the oldest item first, so it keeps the newest capacity items. DeQueue and
 * PeekData return default(T) when empty, and subclasses read the backing array directly.
 */
namespace CommonLib.DataStruct
{
	using System;

	/// <summary>
	/// 循环数组队列
	/// </summary>
	public class RingArray<T> : IDisposable
	{
		protected T[] queue;

		protected int length;
		protected int m_capacity;

		public int capacity => m_capacity;
		protected int head = 0; //队列头指针
		protected int tail = 0;  //队列尾指针

		private object LockObj = new object();

		public RingArray(int capacity)
		{
			m_capacity = capacity;
			head = 0;
			tail = 0;
			length = 0;

			queue = new T[capacity];
		}

		/// <summary>
		/// 清空队列
		/// </summary>
		public void Clear()
		{
			// Resets only the indexes; old items stay in the array until overwritten.
			lock (LockObj)
			{
				head = 0;
				tail = 0;
				length = 0;
			}
		}

		public bool IsEmpty()
		{
			var result = false;

			lock (LockObj)
			{
				result = length == 0 ? true : false;
			}

			return result;
		}

		public bool IsFull()
		{
			var result = false;

			lock (LockObj)
			{
				result = length == m_capacity ? true : false;
			}

			return result;
		}

		public int Length()
		{
			lock (LockObj)
			{
				return length;
			}
		}

		/// <summary>
		/// The nested IsFull and DeQueue calls take the same lock again, which Monitor allows on
		/// one thread. With capacity 10 and tail 9, tail wraps to 0. Always returns true.
		/// </summary>
		public bool EnQueue(T node)
		{
			lock (LockObj)
			{
				if (IsFull())  //队列已满
				{
					DeQueue(); //队头出队
				}
				queue[tail] = node;
				tail = ++tail % m_capacity;
				length++;
			}
			return true;
		}

		public T DeQueue()
		{
			T result;
			result = default(T);
			lock (LockObj)
			{
				if (!IsEmpty())
				{
					result = queue[head];
					head = ++head % m_capacity;   //利用取模来使指针形成环形
					length--;
				}
			}
			return result;
		}

		public T PeekData()
		{
			T result;
			result = default(T);
			lock (LockObj)
			{
				if (!IsEmpty())  //如果队列非空
				{
					result = queue[head];           //保存队头数据
				}
			}
			return result;
		}

		public void Traverse() //遍历，若队列为空，则直接返回
		{
			int i = head;
			while (i < length + head)
			{
				i++;
			}
		}

		/// <summary>
		/// After this the backing array is gone, so any later enqueue or read throws.
		/// </summary>
		public void Dispose()
		{

			queue = null;
		}
	}
}
