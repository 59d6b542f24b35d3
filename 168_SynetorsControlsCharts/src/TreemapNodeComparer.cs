/*
 * Orders TreemapNodeInfo entries by the double that the ValueMapper derives from each one's
 * DataContext.
 */
namespace Synetors.Controls.Charts
{
	internal class TreemapNodeComparer
	{
		public TreemapNodeComparer(ValueMapper valueMapper)
		{
			this.ValueMapper = valueMapper;
		}

        private ValueMapper _valueMapper;
		private ValueMapper ValueMapper
		{
			get { return _valueMapper; }
            set { _valueMapper = value; }
		}

		/// <summary>
		/// This returns -1 when node1's value is larger, so an ascending sort puts larger values
		/// first. For example, 5 against 3 gives -1. A NaN value is neither greater nor less, so it
		/// yields 0.
		/// </summary>
		internal int CompareValue(TreemapNodeInfo node1, TreemapNodeInfo node2)
		{
			double double1 = this.ValueMapper.GetDoubleValue(node1.DataContext);
			double double2 = this.ValueMapper.GetDoubleValue(node2.DataContext);
			if ( double1 > double2 )
			{
				return -1;
			}
			if ( double1 < double2 )
			{
                return 1;
			}
			return 0;
		}
	}
}
