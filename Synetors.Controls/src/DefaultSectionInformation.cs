/*
 * Holds a section's first item index and its key, both fixed by the constructor and exposed
 * read-only through ISectionInformation, with no range or null check on either.
 */
namespace Synetors.Controls
{
	class DefaultSectionInformation : ISectionInformation
	{
		private int _startIndex;
		private object _sectionKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultSectionInformation"/> class.
		/// </summary>
		public DefaultSectionInformation( int startIndex, object sectionKey )
		{
			_startIndex = startIndex;
			_sectionKey = sectionKey;
		}


		#region ISectionInformation Members

		public int StartIndex
		{
			get { return _startIndex; }
		}

		#endregion

		#region ISectionInformation Members


		public object SectionKey
		{
			get { return _sectionKey; }
		}

		#endregion
	}
}
