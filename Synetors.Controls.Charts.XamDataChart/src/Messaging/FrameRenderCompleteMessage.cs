namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is a marker that a frame has finished rendering. It carries no payload.
	/// </summary>
	internal class FrameRenderCompleteMessage : RenderingMessage
	{
	}
}
