namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is the root of all messages. By default its text is the full type name.
	/// </summary>
	internal class Message
	{
		public override string ToString()
		{
			return this.GetType().ToString();
		}
	}
}
