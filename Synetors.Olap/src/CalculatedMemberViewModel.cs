using Synetors.Olap.Data;

namespace Synetors.Olap
{
	/// <summary>
	/// View model for the CalculatedMember class.
	/// </summary>
	public class CalculatedMemberViewModel : CalculatedItemViewModel
	{
		#region Private Members

		private string _uniqueName;

		#endregion
		#region Constructor

        public CalculatedMemberViewModel(IOlapElement parent, string memberName, string caption, string expression)
            : this(parent, memberName, caption, expression, false)
        {
        }

		public CalculatedMemberViewModel(IOlapElement parent, string memberName, string caption, string expression, bool isReadOnly)
            : base(memberName, caption, expression, isReadOnly)
		{
			Parent = parent;
			// parent must not be null; the unique name is the parent's unique name plus the
			// bracketed member name, for example "[Measures].[Profit]" for parent "[Measures]" and
			// name "Profit".
			_uniqueName = string.Format("{0}.[{1}]", parent.UniqueName, memberName);
		}

		#endregion
		#region Base class overrides


		/// <summary>
		/// Returns the parent of the calculated member, used as the comparison key.
		/// </summary>
		public override object CompareKey
		{
			// Two calculated members with the same parent compare as equal in CompareTo.
			get { return Parent; }
		}


		#endregion
		#region Internal Properties

		/// <summary>
		/// Gets or sets the parent of the calculated member.
		/// </summary>
		public IOlapElement Parent { get; private set; }

		/// <summary>
		/// Gets the UniqueName of the calculated member.
		/// </summary>
		public override string UniqueName
		{
			get { return _uniqueName; }
		} 

		#endregion
	}
}
