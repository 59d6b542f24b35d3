using System;

namespace Synetors.Controls.Charts
{
	internal class Node
	{
		public Node Next;
		public object Value;

		public Node(object value, Node next)
		{
			Next = next;
			Value = value;
		}
	}

	/// <summary>
	/// Queue data structure. Hand rolled (possibly not best practice!)
	/// Uses a singly-linked list.
	/// </summary>
	public class IgQueue<T>
		where T:class
	{
		int count;
		public bool empty
		{
			get
			{
				return count == 0;
			}
		}

		public int Count
		{
			get { return count; }
		}

		Node front;
		Node end;
		public IgQueue()
		{

		}

		Node temp;
		public void Enqueue(T obj)
		{
			if (count == 0)
			{
				// When the queue is empty the new node becomes both front and end; Dequeue does
				// not clear end, so count decides this path.
				front = end = new Node(obj, front);
			}
			else
			{
				end.Next = new Node(obj, end.Next);
				end = end.Next;
			}
			count++;
		}

		/// <summary>
		/// Dequeues the next object, or throws an exception if the queue is empty.
		/// This method also prevents needless "is T" conversions.
		/// </summary>
		public void Dequeue(out T value)
		{
			temp = front;
			// front is only dereferenced after this check, so an empty queue throws here.
			if ( count == 0 )
			{
				throw new Exception("tried to serve from an empty Queue");
			}
			front = front.Next;
			count--;			
			value = temp.Value as T;
		}
	}
}
