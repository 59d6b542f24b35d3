using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Carries the pointer position at the moment the mouse leaves the chart.
	/// </summary>
	internal class MouseLeaveMessage : InteractionMessage
	{
		private Point _position;

		public Point Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public override string ToString()
		{
			return "MouseLeaveMessage[" + this.Position.ToString() + "]";
		}
	}
}
