namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is the base type for user-interaction messages.
	/// </summary>
	internal class InteractionMessage : Message
	{
	}
}
