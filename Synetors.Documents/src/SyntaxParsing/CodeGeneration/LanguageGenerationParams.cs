using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.CodeGeneration
{
	#region LanguageGenerationParams class

	/// <summary>
	/// Class used to configure Language generation. Once IsLocked is set to true any attempt
	/// to externally change the instance will cause an exception to be thrown.
	/// </summary>
	public class LanguageGenerationParams
	{
		/// <summary>
		/// Creates an instance of a LanguageGenerationParams class.
		/// </summary>
		/// <param name="grammar">The grammar from which the language is generated.</param>
		/// <param name="className">The name of the Language derived class to be generated.</param>
		/// <param name="filename">The filename where the output will be cached.</param>
		/// <param name="supportsParsing">Whether or not the generated language will support parsing.</param>
		public LanguageGenerationParams( Grammar grammar, string className, string filename, bool supportsParsing )
		{
			if ( grammar == null )
				throw new ArgumentNullException("grammar");

			// An empty class name is rejected the same way as null.
			if ( string.IsNullOrEmpty( className ) )
				throw new ArgumentNullException("className");

			this.grammar = grammar;
			this.className = className;
			// The filename may be null; the Filename getter then returns an empty string.
			this.filename = filename;
			this.supportsParsing = supportsParsing;
		}

		#region Public Properties

		#region Grammar

		/// <summary>
		/// Returns the grammar from which the language is generated.
		/// </summary>
		public Grammar Grammar
		{
			get { return this.grammar; }
		}

		#endregion //Grammar

		#region ClassName

		/// <summary>
		/// Returns/sets the name of the Language derived class to be generated.
		/// </summary>
		/// <seealso cref="IsLocked"/>
		public string ClassName
		{
			// Never returns null, so callers need not check; null can still be assigned through
			// the setter.
			get { return this.className ?? string.Empty; }
			set { this.VerifyLocked("ClassName"); this.className = value; }
		}

		#endregion //ClassName

		#region Summary

		/// <summary>
		/// Returns/sets the XML summary to generate on the class.
		/// </summary>
		/// <seealso cref="IsLocked"/>
		public string Summary
		{
			get { return this.summary ?? string.Empty; }
			set { this.VerifyLocked("Summary"); this.summary = value; }
		}

		#endregion //Summary

		#region Filename

		/// <summary>
		/// Returns/sets the filename where the output will be cached.
		/// </summary>
		/// <seealso cref="IsLocked"/>
		public string Filename
		{
			get { return this.filename ?? string.Empty; }
			set { this.VerifyLocked("Filename"); this.filename = value;}
		}

		#endregion //Filename

		#region SupportsParsing

		/// <summary>
		/// Returns/sets a value determining whether the generated class will support parsing.
		/// </summary>
		/// <seealso cref="IsLocked"/>
		public bool SupportsParsing
		{
			get { return this.supportsParsing; }
			set { this.VerifyLocked( "SupportsParsing" ); this.supportsParsing = value; }
		}

		#endregion //SupportsParsing

		#region Encoding

		/// <summary>
		/// Returns/sets the encoding of the output. Default is ASCII.
		/// </summary>
		public Encoding Encoding
		{
			get { return encoding; }
			set { VerifyLocked( "Encoding" ); encoding = value; }
		}

		#endregion //Encoding
	
		#region Conflicts

		/// <summary>
		/// Returns the set of conflicts detected during generation. Nothing is returned while the instance is locked.
		/// </summary>
		internal IEnumerable<Conflict> Conflicts
		{
			// Because this is an iterator, the lock check runs when enumeration starts, not when
			// the property is read.
			get
			{
				// Yields nothing while locked or before SetConflicts has been called.
				if ( this.isLocked == false &&
					conflicts != null )
				{
						foreach (Conflict c in this.conflicts)
							yield return c;
				}
			}
		}

		#endregion //Conflicts

		#endregion //Public Properties

		#region Private/Internal Methods/Properties

		/// <summary>
		/// Stores the set itself, not a copy; Conflicts enumerates whatever this set holds when it
		/// is read.
		/// </summary>
		internal void SetConflicts( HashSet<Conflict> value )
		{
			this.conflicts = value;
		}

		#region method VerifyLocked
		private void VerifyLocked( string propertyName )
		{
			// Only the setters that call this are blocked while locked; SyntaxTreePruningMode,
			// Internal and AllowConflicts can still be changed.
			if ( this.isLocked )
				throw new Exception( Utilities.GetString( "LanguageGenerationParams_Exception_IsLocked_Property", propertyName ) );
		} 
		#endregion //method VerifyLocked

		#region IsLocked
		/// <summary>
		/// While true, the setters that call VerifyLocked throw; they keep throwing until this is
		/// set back to false.
		/// </summary>
		internal bool IsLocked
		{
			get { return this.isLocked; }
			set { this.isLocked = value; }
		} 
		#endregion //IsLocked

		#endregion //Private/Internal Methods/Properties

		#region Non-Public Data Members

		#region Data
		
		private Grammar			grammar;
		private string			className;
		private string			summary;
		private string			filename;
		/// <summary>
		/// Parsing support is on by default unless the constructor argument turns it off.
		/// </summary>
		private bool			supportsParsing = true;
		private Encoding		encoding = Encoding.ASCII;
		private HashSet<Conflict> conflicts;
		private bool			isLocked = false;
		private bool			isSealed = true;
		private bool			isPartial = false;
		/// <summary>
		/// Null means no pruning mode was chosen here.
		/// </summary>
		private SyntaxTreePruningMode? pruningMode = null;
		private bool			internalProtected = false; 
		/// <summary>
		/// Conflicts are allowed unless this is set to false.
		/// </summary>
		private bool			allowConflicts = true;
		#endregion //Data

		#region IsSealed

		public bool IsSealed
		{
			get { return this.isSealed; }
			set { this.VerifyLocked( "IsSealed" ); this.isSealed = value; }
		}

		#endregion //IsSealed

		#region IsPartial

		public bool IsPartial
		{
			get { return this.isPartial; }
			set { this.VerifyLocked( "IsPartial" ); this.isPartial = value; }
		}

		#endregion //IsPartial

		#region SyntaxTreePruningMode

		/// <summary>
		/// Returns/sets the behavior for pruning nodes in the SyntaxTree.
		/// </summary>
		public SyntaxTreePruningMode? SyntaxTreePruningMode
		{
			get{ return this.pruningMode; }
			// This setter does not call VerifyLocked, so it can change while the instance is
			// locked.
			set{ this.pruningMode = value; }
		}

		#endregion //SyntaxTreePruningMode

		#region Internal

		/// <summary>
		/// Returns/sets a boolean indicating whether the generated class will be internal/protected.
		/// </summary>
		internal bool Internal
		{
			get { return this.internalProtected; }
			set { this.internalProtected = value; }
		}

		#endregion //Internal

		#region AllowConflicts

		/// <summary>
		/// Gets/sets whether to allow conflicts
		/// </summary>
		/// <remarks>
		/// <para class="note">The default value is true.</para>
		/// </remarks>
		internal bool AllowConflicts
		{
			get { return this.allowConflicts; }
			set { this.allowConflicts = value; }
		}

		#endregion //AllowConflicts

		#endregion //Non-Public Data Members
	}

	#endregion //LanguageGenerationParams class
}
