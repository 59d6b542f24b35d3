namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is a configuration request carrying selection indices, as opposed to
	/// SelectedItemsChangedMessage, which reports a model update.
	/// </summary>
	internal class UserSelectedItemsChangedMessage : ConfigurationMessage
	{
		private int[] _selectedItems;

		public int[] SelectedItems
		{
			get { return _selectedItems; }
			set { _selectedItems = value; }
		}

		public override string ToString()
		{
			var result = "UserSelectedItemsChanged[";

			// The indices are joined with no separator, and this throws if SelectedItems is null.
			foreach (var index in this.SelectedItems)
			{
				result += index.ToString();
			}
			result += "]";
			return result;
		}
	}
}
