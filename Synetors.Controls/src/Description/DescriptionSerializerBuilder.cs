using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Friendly warpper around a StringBuilder that is easier to manage tabs.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class DescriptionSerializerBuilder
	{
		StringBuilder _sb;
		int _tabLevel;
		/// <summary>
		/// Starts false, so the first value ever written gets no tabs. After that, tabs are written
		/// only before the first value following a line break.
		/// </summary>
		bool _newLine;

		/// <summary>
		/// Overidden <see cref="M:System.Object.ToString"/>.
		/// </summary>
		public override string ToString()
		{
			return _sb.ToString();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DescriptionSerializerBuilder()
		{
			_sb = new StringBuilder();
		}

		/// <summary>
		/// Appends a value with the appropriate amount of preceding tabs.
		/// </summary>
		/// <param name="val">Value</param>
		public void Append( string val )
		{
			// Several Append calls on one line get a single indent, because only the first call
			// after AppendLine writes tabs.
			AppendTabs();
			_sb.Append( val );
		}

		/// <summary>
		/// Appends a value and a new line with the appropriate amount of preceding tabs
		/// </summary>
		/// <param name="val">Value</param>
		public void AppendLine( string val )
		{
			AppendTabs();
			_sb.AppendLine( val );
			_newLine = true;
		}

		private void AppendTabs()
		{
			if ( _newLine )
			{
				// Uses the level in effect when the value is written. For example, at level 2 the
				// next value after AppendLine becomes "\t\tvalue". A zero or negative level writes
				// no tabs.
				for ( int a = 0; a < _tabLevel; a++ )
				{
					_sb.Append( "\t" );
				}
				_newLine = false;
			}
		}

		/// <summary>
		/// Increases number of tabs appended before values.
		/// </summary>
		public void IncreaseTabLevel()
		{
			_tabLevel++;
		}

		/// <summary>
		/// Decreases number of tabs appended before values.
		/// </summary>
		public void DecreaseTabLevel()
		{
			// There is no lower bound, so calls must pair with IncreaseTabLevel.
			_tabLevel--;
		}
	}
}
