using System;
using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	internal class SliceClickedMessage : ModelUpdateMessage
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

		public Rect Bounds
		{
			get;
			internal set;
		}

		/// <summary>
		/// This throws if Item is null.
		/// </summary>
		public override string ToString()
		{
			return "SliceClickedMessage[" + this.Index.ToString() + ", " + this.Item.ToString() +"]";
		}
	}
}
