/*
 * Represents a cell position as a row and column pair that compares by value, so equal positions
 * hash alike and can serve as keys in hashed collections.
 */
using System;
using Synetors;
using Synetors.Controls.Grids;
using System.Windows;

namespace Synetors.Controls.Grids.Core
{
	// This type intentionally omitted the the public surface API.
	internal class SpreadsheetCellClass : IEquatable<SpreadsheetCellClass>
    {
	    internal int Row;
	    internal int Column;

	    public override int GetHashCode()
	    {
	        // Shift binds tighter than XOR, so Row 2, Column 5 hashes to 512 ^ 5 = 517.
	        return (int)Row << 8 ^ (int)Column;
	    }

	    public override bool Equals(object other)
	    {
            return other is SpreadsheetCellClass && Equals((SpreadsheetCellClass)other);
	    }

	    public bool Equals(SpreadsheetCellClass other)
	    {
            return Row == other.Row && Column == other.Column;
	    }
    }
}
