namespace Synetors.Controls.Charts.Messaging
{
	internal class RenderSliceMessage : RenderingMessage
	{
		private SliceAppearance _slice;

		public SliceAppearance Slice
		{
			get { return _slice; }
			set { _slice = value; }
		}

		/// <summary>
		/// This throws if Slice is null.
		/// </summary>
		public override string ToString()
		{
			return "RenderSliceMessage[" + this.Slice.ToString() + "]";
		}
	}
}
