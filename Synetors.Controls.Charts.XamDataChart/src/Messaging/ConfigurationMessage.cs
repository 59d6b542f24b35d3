namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is the base type for configuration messages. It adds nothing of its own.
	/// </summary>
	internal class ConfigurationMessage : Message
	{
	}
}
