/*
 * Immutable event data holding a rectangle's previous and new bounds, both set once in the
 * constructor.
 */
namespace Synetors
{
	[System.Runtime.CompilerServices.XamWidget]
	[System.Runtime.CompilerServices.SwiftWidget]
	[System.Runtime.CompilerServices.KotlinWidget]
	[System.Runtime.CompilerServices.DartWidget]
	[System.Runtime.CompilerServices.JAVAWidget]
	[System.Runtime.CompilerServices.UwpWidget]
	[System.Runtime.CompilerServices.WFWidget]
	[System.Runtime.CompilerServices.HybridJavaWidget]
	public sealed class RectChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Rect is a struct, so both values are copies; later changes to the caller's variables do
		/// not affect these arguments.
		/// </summary>
		public RectChangedEventArgs(System.Windows.Rect oldRect, System.Windows.Rect newRect)
		{
			this.OldRect = oldRect;
			this.NewRect = newRect;
		}

		public System.Windows.Rect OldRect { get; private set; }

		public System.Windows.Rect NewRect { get; private set; }
	}
}
