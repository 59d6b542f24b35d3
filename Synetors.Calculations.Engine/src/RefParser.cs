using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Synetors.Calculations.Engine
{
	#region RefTuple

	/// <summary>
	/// One element of a reference path: a name with an optional scope, or a parent (..) or this (.)
	/// step.
	/// </summary>
	/// <remarks>
	/// <p class="body">Scopes are written in parentheses after the name: (*) all elements, (3) the
	/// element at an index, (+1) or (-1) an index relative to the current element, and any other
	/// text an element identifier.</p>
	/// </remarks>
	public class RefTuple
	{
		#region Enums

		public enum RefType
		{
			Identifier,
			Parent,
			ExplicitThis
		}

		public enum RefScope
		{
			Any,
			All,
			SummaryValue,
			Identifier,
			Index,
			RelativeIndex
		}

		#endregion // Enums

		#region Members

		private RefType type;
		private string name;
		private RefScope scope;
		private int scopeIndex;
		private string scopeID;
		private bool last;

		#endregion // Members

		#region Constructors

		internal RefTuple( RefType type, string name, RefScope scope, int scopeIndex, string scopeID )
		{
			this.type = type;
			this.name = name;
			this.scope = scope;
			this.scopeIndex = scopeIndex;
			this.scopeID = scopeID;
		}

		internal RefTuple( RefTuple source )
			: this( source.type, source.name, source.scope, source.scopeIndex, source.scopeID )
		{
			this.last = source.last;
		}

		#endregion // Constructors

		#region Properties

		public RefType Type { get { return this.type; } }

		public string Name { get { return this.name; } }

		public RefScope Scope
		{
			get { return this.scope; }
			set { this.scope = value; }
		}

		public int ScopeIndex
		{
			get { return this.scopeIndex; }
			set { this.scopeIndex = value; }
		}

		public string ScopeID { get { return this.scopeID; } }

		/// <summary>
		/// True for the last element of its path.
		/// </summary>
		public bool Last
		{
			get { return this.last; }
			internal set { this.last = value; }
		}

		private bool IsNumericScope
		{
			get { return this.scope == RefScope.Index || this.scope == RefScope.RelativeIndex; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Same kind of step and, for names, the same name in any case.
		/// </summary>
		public bool IsSameIdentifier( RefTuple other )
		{
			return other != null && this.type == other.type
				&& ( this.type != RefType.Identifier || RefParser.AreStringsEqual( this.name, other.name, true ) );
		}

		/// <summary>
		/// Same identifier and the same scope.
		/// </summary>
		public bool IsSameTuple( RefTuple other )
		{
			if ( !this.IsSameIdentifier( other ) || this.scope != other.scope )
				return false;

			if ( this.IsNumericScope )
				return this.scopeIndex == other.scopeIndex;

			return this.scope != RefScope.Identifier || RefParser.AreStringsEqual( this.scopeID, other.scopeID, true );
		}

		/// <summary>
		/// Both scopes are indexes and this one is not above the other's.
		/// </summary>
		public bool IsNumericScopeLTE( RefTuple other )
		{
			return this.IsNumericScope && other.IsNumericScope && this.scopeIndex <= other.scopeIndex;
		}

		public bool IsNumericScopeGTE( RefTuple other )
		{
			return this.IsNumericScope && other.IsNumericScope && this.scopeIndex >= other.scopeIndex;
		}

		/// <summary>
		/// Steps an index scope to the next element; other scopes cannot step.
		/// </summary>
		public bool IncrementScope( )
		{
			if ( !this.IsNumericScope )
				return false;

			this.scopeIndex++;
			return true;
		}

		/// <summary>
		/// Whether an element named by this tuple includes the element named by the target. An
		/// unscoped or all-scoped tuple includes every element of its name.
		/// </summary>
		internal bool Includes( RefTuple target )
		{
			if ( !this.IsSameIdentifier( target ) )
				return false;

			if ( this.scope == RefScope.Any || this.scope == RefScope.All )
				return true;

			return this.IsSameTuple( target );
		}

		public override string ToString( )
		{
			switch ( this.type )
			{
				case RefType.Parent:
					return "..";
				case RefType.ExplicitThis:
					return ".";
			}

			switch ( this.scope )
			{
				case RefScope.All:
					return this.name + "(*)";
				case RefScope.Index:
					return this.name + "(" + this.scopeIndex.ToString( CultureInfo.InvariantCulture ) + ")";
				case RefScope.RelativeIndex:
					return this.name + "(" + this.scopeIndex.ToString( "+0;-0;+0", CultureInfo.InvariantCulture ) + ")";
				case RefScope.Identifier:
					return this.name + "(" + this.scopeID + ")";
				default:
					return this.name;
			}
		}

		#endregion // Methods
	}

	#endregion // RefTuple

	#region RefParser

	/// <summary>
	/// A reference path split into its elements: name/name(scope)/... A path that starts with //
	/// is fully qualified and names the root as its first element; one that starts with a single /
	/// starts at the root; any other path is relative.
	/// </summary>
	public class RefParser : IEnumerable
	{
		#region Members

		private List<RefTuple> tuples = new List<RefTuple>( );
		private bool isFullyQualified;
		private bool isRoot;

		#endregion // Members

		#region Constructors

		public RefParser( )
		{
		}

		public RefParser( string reference )
		{
			this.Parse( reference );
		}

		/// <summary>
		/// A deep copy: changing a tuple of the copy leaves the source as it was.
		/// </summary>
		public RefParser( RefParser source )
		{
			this.CopyFrom( source );
		}

		#endregion // Constructors

		#region Properties

		public int TupleCount { get { return this.tuples.Count; } }

		/// <summary>
		/// Null outside the path.
		/// </summary>
		public RefTuple this[ int index ]
		{
			get { return index >= 0 && index < this.tuples.Count ? this.tuples[ index ] : null; }
		}

		public RefTuple LastTuple { get { return this[ this.tuples.Count - 1 ]; } }

		public RefTuple NextToLastTuple { get { return this[ this.tuples.Count - 2 ]; } }

		public bool IsFullyQualified { get { return this.isFullyQualified; } }

		public bool IsRoot { get { return this.isRoot; } }

		public bool IsRelative { get { return !this.isFullyQualified && !this.isRoot; } }

		public bool HasScopeAll { get { return this.HasScope( RefTuple.RefScope.All ); } }

		public bool HasRelativeIndex { get { return this.HasScope( RefTuple.RefScope.RelativeIndex ); } }

		public bool HasAbsoluteIndex { get { return this.HasScope( RefTuple.RefScope.Index ); } }

		public bool HasSummaryScope { get { return this.HasScope( RefTuple.RefScope.SummaryValue ); } }

		#endregion // Properties

		#region Methods

		#region Parse

		private void Parse( string reference )
		{
			string text = ( reference ?? string.Empty ).Trim( );
			if ( text.StartsWith( "//" ) )
			{
				this.isFullyQualified = true;
				text = text.Substring( 2 );
			}
			else if ( text.StartsWith( "/" ) )
			{
				this.isRoot = true;
				text = text.Substring( 1 );
			}

			int start = 0;
			int depth = 0;
			for ( int i = 0; i <= text.Length; i++ )
			{
				if ( i < text.Length )
				{
					char c = text[ i ];
					if ( c == '(' )
						depth++;
					else if ( c == ')' )
						depth--;
					if ( c != '/' || depth > 0 )
						continue;
				}

				string element = text.Substring( start, i - start ).Trim( );
				if ( element.Length > 0 )
					this.tuples.Add( ParseTuple( element, reference ) );
				start = i + 1;
			}

			if ( depth != 0 )
				throw new CalculationException( SR.GetString( "Error_RefMalformed", typeof( RefParser ).Name, reference ) );

			this.MarkLast( );
		}

		private static RefTuple ParseTuple( string element, string reference )
		{
			if ( element == ".." )
				return new RefTuple( RefTuple.RefType.Parent, element, RefTuple.RefScope.Any, 0, null );
			if ( element == "." )
				return new RefTuple( RefTuple.RefType.ExplicitThis, element, RefTuple.RefScope.Any, 0, null );

			int open = element.IndexOf( '(' );
			if ( open < 0 )
				return new RefTuple( RefTuple.RefType.Identifier, element, RefTuple.RefScope.Any, 0, null );

			if ( open == 0 || !element.EndsWith( ")" ) )
				throw new CalculationException( SR.GetString( "Error_RefMalformed", typeof( RefParser ).Name, reference ) );

			string name = element.Substring( 0, open ).Trim( );
			string scope = element.Substring( open + 1, element.Length - open - 2 ).Trim( );
			int index;

			if ( scope == "*" )
				return new RefTuple( RefTuple.RefType.Identifier, name, RefTuple.RefScope.All, 0, null );

			if ( int.TryParse( scope, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out index ) )
			{
				bool relative = scope.StartsWith( "+" ) || scope.StartsWith( "-" );
				return new RefTuple( RefTuple.RefType.Identifier, name, relative ? RefTuple.RefScope.RelativeIndex : RefTuple.RefScope.Index, index, null );
			}

			return new RefTuple( RefTuple.RefType.Identifier, name, RefTuple.RefScope.Identifier, 0, scope.Trim( '"' ) );
		}

		#endregion // Parse

		#region Merge

		/// <summary>
		/// Makes this the path that a relative path names when read from a base path. The relative
		/// path's first name is looked for in the base from its end: the result keeps the base up
		/// to that element and continues with the relative path, so "Price" read from
		/// //calc/Total is //calc/Price. When the name is not in the base, the relative path is
		/// read from the base's parent. A path that starts with . or .. is read from the base
		/// itself. A fully qualified or rooted path is taken as it is.
		/// </summary>
		/// <param name="baseRP">The path the relative path is read from.</param>
		/// <param name="relativeRP">The path to resolve.</param>
		/// <param name="inheritScopes">With true, an unscoped element of the relative path takes
		/// the scope of the base element it stands for, so a name read in the context of a row
		/// means that row.</param>
		public void Merge( RefParser baseRP, RefParser relativeRP, bool inheritScopes )
		{
			if ( !relativeRP.IsRelative || baseRP == null )
			{
				this.CopyFrom( relativeRP );
				return;
			}

			this.CopyFrom( baseRP );

			RefTuple first = relativeRP[ 0 ];
			int aligned = -1;
			if ( first != null && first.Type == RefTuple.RefType.Identifier )
			{
				for ( int i = this.tuples.Count - 1; i >= 0 && aligned < 0; i-- )
				{
					if ( this.tuples[ i ].IsSameIdentifier( first ) )
						aligned = i;
				}

				int keep = aligned >= 0 ? aligned : this.tuples.Count - 1;
				this.tuples.RemoveRange( keep, this.tuples.Count - keep );
			}

			for ( int i = 0; i < relativeRP.TupleCount; i++ )
			{
				RefTuple tuple = new RefTuple( relativeRP[ i ] );
				if ( tuple.Type == RefTuple.RefType.Parent )
				{
					if ( this.tuples.Count > 0 )
						this.tuples.RemoveAt( this.tuples.Count - 1 );
					continue;
				}

				if ( tuple.Type == RefTuple.RefType.ExplicitThis )
					continue;

				RefTuple baseTuple = aligned >= 0 ? baseRP[ aligned + i ] : null;
				if ( inheritScopes && tuple.Scope == RefTuple.RefScope.Any && tuple.IsSameIdentifier( baseTuple ) )
					tuple = new RefTuple( tuple.Type, tuple.Name, baseTuple.Scope, baseTuple.ScopeIndex, baseTuple.ScopeID );

				this.tuples.Add( tuple );
			}

			this.MarkLast( );
		}

		#endregion // Merge

		#region MarkRelativeIndices

		/// <summary>
		/// Rewrites the index scopes that this path shares with another path as offsets from that
		/// path's indexes, e.g. Rows(5) against Rows(3) becomes Rows(+2). Elements are paired by
		/// position while their names match. Without isRange only the last index is rewritten.
		/// </summary>
		public void MarkRelativeIndices( RefParser inRP, bool isRange )
		{
			for ( int i = 0; i < this.tuples.Count && i < inRP.TupleCount; i++ )
			{
				RefTuple tuple = this.tuples[ i ];
				RefTuple other = inRP[ i ];
				if ( !tuple.IsSameIdentifier( other ) )
					break;

				bool lastIndex = !this.tuples.GetRange( i + 1, this.tuples.Count - i - 1 ).Exists( t => t.Scope == RefTuple.RefScope.Index );
				if ( tuple.Scope == RefTuple.RefScope.Index && other.Scope == RefTuple.RefScope.Index && ( isRange || lastIndex ) )
				{
					tuple.ScopeIndex -= other.ScopeIndex;
					tuple.Scope = RefTuple.RefScope.RelativeIndex;
				}
			}
		}

		#endregion // MarkRelativeIndices

		#region Contains, IsSubset

		/// <summary>
		/// Whether this path names the target path or an element within it: each element of this
		/// path includes the target's element at the same place.
		/// </summary>
		public bool Contains( RefParser targetRP )
		{
			if ( targetRP == null || targetRP.TupleCount < this.TupleCount || targetRP.IsRelative != this.IsRelative )
				return false;

			for ( int i = 0; i < this.tuples.Count; i++ )
			{
				if ( !this.tuples[ i ].Includes( targetRP[ i ] ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Whether everything this path names is named by the other path too.
		/// </summary>
		public bool IsSubset( RefParser otherRP )
		{
			return otherRP != null && otherRP.Contains( this );
		}

		#endregion // Contains, IsSubset

		#region AreStringsEqual

		public static bool AreStringsEqual( string x, string y, bool ignoreCase )
		{
			return string.Compare( x, y, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture ) == 0;
		}

		#endregion // AreStringsEqual

		#region GetEnumerator

		public IEnumerator GetEnumerator( )
		{
			return this.tuples.GetEnumerator( );
		}

		#endregion // GetEnumerator

		#region ToString

		/// <summary>
		/// The path in its written form; two spellings of one path give the same text.
		/// </summary>
		public override string ToString( )
		{
			StringBuilder sb = new StringBuilder( this.isFullyQualified ? "//" : this.isRoot ? "/" : string.Empty );
			for ( int i = 0; i < this.tuples.Count; i++ )
			{
				if ( i > 0 )
					sb.Append( '/' );
				sb.Append( this.tuples[ i ].ToString( ) );
			}
			return sb.ToString( );
		}

		#endregion // ToString

		#region Private Methods

		private bool HasScope( RefTuple.RefScope scope )
		{
			return this.tuples.Exists( t => t.Scope == scope );
		}

		private void CopyFrom( RefParser source )
		{
			this.isFullyQualified = source.isFullyQualified;
			this.isRoot = source.isRoot;
			this.tuples = source.tuples.ConvertAll( t => new RefTuple( t ) );
			this.MarkLast( );
		}

		private void MarkLast( )
		{
			for ( int i = 0; i < this.tuples.Count; i++ )
				this.tuples[ i ].Last = i == this.tuples.Count - 1;
		}

		#endregion // Private Methods

		#endregion // Methods
	}

	#endregion // RefParser
}
