namespace Synetors.Controls.Charts.Messaging
{
	internal class SelectedItemsChangedMessage : ModelUpdateMessage
	{
		private int[] _selectedItems;

		public int[] SelectedItems
		{
			get { return _selectedItems; }
			set { _selectedItems = value; }
		}


		/// <summary>
		/// The indices are joined with no separator, so [1,2] and [12] both print as "12". It
		/// throws if SelectedItems is null.
		/// </summary>
		public override string ToString()
		{
			var result = "SelectedItemsChangedMessage[";

			foreach (var index in this.SelectedItems)
			{
				result += index.ToString();
			}
			result += "]";
			return result;
		}
	}
}
