using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Tells other chart parts that the label for slice SliceIndex changed size. IsOuter marks
	/// whether it is an outer label.
	/// </summary>
	internal class LabelSizeChangedMessage : InteractionMessage
	{
		public int SliceIndex
		{
			get;
			set;
		}
		public Size NewSize
		{
			get;
			set;
		}
		public Size OldSize
		{
			get;
			set;
		}
		public bool IsOuter
		{
			get;
			set;
		}
	}
}
