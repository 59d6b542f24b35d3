using System;
using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	internal class TooltipUpdateMessage : RenderingMessage 
	{
		private Point _position;

		public Point Position
		{
			get { return _position; }
			set { _position = value; }
		}

		private Object _context;

		public Object Context
		{
			get { return _context; }
			set { _context = value; }
		}

		public override string ToString()
		{
			// This throws if Context is null.
			return "TooltipUpdateMessage[" + this.Position.ToString() + ", " + this.Context.ToString() + "]";
		}
	}
}
