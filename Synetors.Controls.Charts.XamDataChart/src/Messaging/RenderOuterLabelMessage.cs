using System;
using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	internal class RenderOuterLabelMessage : RenderingMessage
	{
		private Object _label;

		public Object Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public SliceInfo SliceInfo { get; set; }

		private Point _position;

		public Point Position
		{
			get { return _position; }
			set { _position = value; }
		}

		private double _outerLabelWidth;

		public double OuterLabelWidth
		{
			get { return _outerLabelWidth; }
			set { _outerLabelWidth = value; }
		}

		/// <summary>
		/// Label is dereferenced, so it must be non-null when this message is logged.
		/// </summary>
		public override string ToString()
		{
			return "RenderOuterLabelMessage[" + this.Label.ToString() + ", " + this.Position.ToString() + ", " + this.OuterLabelWidth.ToString() + "]";
		}
	}
}
