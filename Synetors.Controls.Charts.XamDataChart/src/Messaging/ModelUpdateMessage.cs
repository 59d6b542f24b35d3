namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is the base type for messages that report changes to the chart's model.
	/// </summary>
	internal class ModelUpdateMessage : Message
	{
	}
}
