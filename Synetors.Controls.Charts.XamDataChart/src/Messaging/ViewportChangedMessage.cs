namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Carries the new viewport width and height after a resize.
	/// </summary>
	internal class ViewportChangedMessage : InteractionMessage
	{
		private double _newWidth;

		public double NewWidth
		{
			get { return _newWidth; }
			set { _newWidth = value; }
		}

		private double _newHeight;

		public double NewHeight
		{
			get { return _newHeight; }
			set { _newHeight = value; }
		}

		public override string ToString()
		{
			return "ViewportChangedMessage[" + this.NewWidth.ToString() + ", " + this.NewHeight.ToString() + "]";
		}
	}
}
