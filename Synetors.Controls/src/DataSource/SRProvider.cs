namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// The data source's message strings.
	/// </summary>
	internal class SRProvider
	{
		public string Object_Sealed
		{
			get { return "The object is sealed and cannot be changed."; }
		}

		public string RangeModificationsNotSupported
		{
			get { return "Changes to a range of items at once are not supported."; }
		}
	}
}
