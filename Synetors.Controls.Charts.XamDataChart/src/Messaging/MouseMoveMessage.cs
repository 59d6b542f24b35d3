using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Carries the current pointer position for hover handling.
	/// </summary>
	internal class MouseMoveMessage : InteractionMessage
	{
		private Point _position;

		public Point Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public override string ToString()
		{
			return "MouseMoveMessage[" + this.Position.ToString() + "]";
		}
	}
}
