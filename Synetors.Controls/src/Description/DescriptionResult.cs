using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Result class for a serialized Description.
	/// </summary>
	[DontObfuscate]
	public class DescriptionResult
	{
		/// <summary>
		/// Warnings are kept in the order they were added, and duplicates are kept.
		/// </summary>
		List<string> _warnings = new List<string>();

		/// <summary>
		/// Constructor
		/// </summary>
		public DescriptionResult()
		{

		}

		internal void AddWarning( string warning )
		{
			_warnings.Add( warning );
		}

		internal void AddWarnings( DescriptionResult other )
		{
			// Appends the other result's warnings after this one's, in their order. The other
			// result is left unchanged.
			for ( int i = 0; i < other._warnings.Count; i++ )
			{
				_warnings.Add( other._warnings[i] );
			}
		}

		/// <summary>
		/// The root Description.
		/// </summary>
		public Description Result
		{
			get;
			internal set;
		}

		/// <summary>
		/// Warnings collected while describing.
		/// </summary>
		public string[] Warnings
		{
			get
			{
				// A new array is built on each call, so callers cannot change the collected
				// warnings.
				return _warnings.ToArray();
			}
		}
	}
}
