using System;
using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	internal class SliceMouseMessage : ModelUpdateMessage
	{
		private int _index;

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		private Object _item;

		public Object Item
		{
			get { return _item; }
			set { _item = value; }
		}

		private SliceMouseMessageType _type;

		public SliceMouseMessageType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public Rect Bounds
		{
			get;
			internal set;
		}

		public Point Position
		{
			get;
			internal set;
		}
		/// <summary>
		/// This throws if Item is null. Bounds and Position can only be set from inside the
		/// assembly.
		/// </summary>
		public override string ToString()
		{
			return "SliceMouseMessage[" + this.Index.ToString() + ", " + this.Item.ToString() + ", " + this.Type.ToString() + "]";
		}
	}
}
