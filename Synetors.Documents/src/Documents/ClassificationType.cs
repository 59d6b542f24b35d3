using System;

using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
	/// <summary>
	/// Represents a classification type, a general description of an element that can be tokenized in a document.
	/// </summary>
	/// <remarks>
	/// <para class="body"><i>Classification</i> refers to the process of describing a segment of text by its lexical
	/// units.  Any data that can be tokenized by the parser -- keyword, operator, comment, literal, etc. --
	/// can be described as being of a particular <i>classification type</i>.</para>
	/// <para class="body">Besides its role as general descriptive element for tokenized text, <b>ClassificationType</b> serves
	/// as an easier to use overlay for <see cref="LanguageElement"/>, which allows for more specific designation of the type
	/// of token that the <i>Lexical Analyzer</i> encountered during tokenization.</para>
	/// </remarks>
	public class ClassificationType
	{
		/// <summary>
		/// Each cached instance is per thread because of ThreadStatic, so two threads asking for
		/// Comment get two different objects; compare types by Name, not by reference, when values
		/// cross threads. The field starts null on every new thread, and the getter fills it on
		/// first use.
		/// </summary>
		[ThreadStatic]
		static ClassificationType s_Comment;
		[ThreadStatic]
		static ClassificationType s_CompilerError;
		[ThreadStatic]
		static ClassificationType s_DateLiteral;
		[ThreadStatic]
		static ClassificationType s_DocCommentStart;
		[ThreadStatic]
		static ClassificationType s_DocCommentTag;
		[ThreadStatic]
		static ClassificationType s_DocCommentText;
		[ThreadStatic]
		static ClassificationType s_Identifier;
		[ThreadStatic]
		static ClassificationType s_Keyword;
		[ThreadStatic]
		static ClassificationType s_Number;
		[ThreadStatic]
		static ClassificationType s_NumericLiteral;
		[ThreadStatic]
		static ClassificationType s_Operator;
		[ThreadStatic]
		static ClassificationType s_PreprocessorDirective;
		[ThreadStatic]
		static ClassificationType s_PreprocessorDirectiveText;
		[ThreadStatic]
		static ClassificationType s_Punctuation;
		[ThreadStatic]
		static ClassificationType s_StringLiteral;
		[ThreadStatic]
		static ClassificationType s_SyntaxError;
		[ThreadStatic]
		static ClassificationType s_Undefined;
		[ThreadStatic]
		static ClassificationType s_UndefinedError;
		[ThreadStatic]
		static ClassificationType s_Unrecognized;
		[ThreadStatic]
		static ClassificationType s_Warning;
		[ThreadStatic]
		static ClassificationType s_Whitespace;
		

		/// <summary>
		/// Creates a new instance of a <b>ClassificationType</b> with the specified name and description.
		/// </summary>
		/// <param name="name">A required <see cref="String"/> that provides the new classification type name.</param>
		/// <param name="description">A <i>optional</i> <see cref="String"/> that provides a more complete definition of the name.</param>
		/// <exception cref="ArgumentNullException"><i>name</i> is <b>null</b> or empty</exception>
		public ClassificationType(string name, string description)
		{
			// Both null and "" are rejected, and either one raises ArgumentNullException rather
			// than ArgumentException.
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			Name = name;
			// Description may be null or empty; nothing here checks it.
			Description = description;
		}

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the object.</returns>
		public override string ToString()
		{
			// A null Description formats as an empty string, giving "Name: Keyword, Description: "
			// for a type made as ("Keyword", null).
			return String.Format("Name: {0}, Description: {1}", Name, Description);
		}

		/// <summary>
		/// Gets the <see cref="String"/> description of the classification type.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Gets the <see cref="String"/> name of the classification type.
		/// </summary>
		public string Name { get; private set; }


		#region Static Properties

		/// <summary>
		/// Gets the Comment classification token.
		/// </summary>
		public static ClassificationType Comment
		{
			get
			{
				// This lazy check needs no lock, since the field is ThreadStatic and only the
				// current thread can see it.
				if (s_Comment == null)
                {
                    // Name and description come from the string resources when the type is first
                    // used on this thread. If the lookup returns null or empty for the name, the
                    // constructor throws here, inside the property getter.
                    s_Comment = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Comment_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Comment_Description"));
                }

                // Later reads on the same thread return this same instance, so reference
                // comparison works within one thread.
                return s_Comment;
			}
		}

		/// <summary>
		/// Gets the CompilerError classification token.
		/// </summary>
		public static ClassificationType CompilerError
		{
			get
			{
				if (s_CompilerError == null)
                {
                    s_CompilerError = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_CompilerError_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_CompilerError_Description"));
                }

                return s_CompilerError;
			}
		}

		/// <summary>
		/// Gets the DateLiteral classification token.
		/// </summary>
		public static ClassificationType DateLiteral
		{
			get
			{
				if (s_DateLiteral == null)
                {
                    s_DateLiteral = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DateLiteral_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DateLiteral_Description"));
                }

                return s_DateLiteral;
			}
		}

		/// <summary>
		/// Gets the DocCommentStart classification token.
		/// </summary>
		public static ClassificationType DocCommentStart
		{
			get
			{
				if (s_DocCommentStart == null)
                {
                    s_DocCommentStart = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentStart_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentStart_Description"));
                }

                return s_DocCommentStart;
			}
		}

		/// <summary>
		/// Gets the DocCommentTag classification token.
		/// </summary>
		public static ClassificationType DocCommentTag
		{
			get
			{
				if (s_DocCommentTag == null)
                {
                    s_DocCommentTag = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentTag_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentTag_Description"));
                }

                return s_DocCommentTag;
			}
		}

		/// <summary>
		/// Gets the DocCommentText classification token.
		/// </summary>
		public static ClassificationType DocCommentText
		{
			get
			{
				if (s_DocCommentText == null)
                {
                    s_DocCommentText = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentText_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_DocCommentText_Description"));
                }

                return s_DocCommentText;
			}
		}

		/// <summary>
		/// Gets the Identifier classification token.
		/// </summary>
		public static ClassificationType Identifier
		{
			get
			{
				if (s_Identifier == null)
                {
                    s_Identifier = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Identifier_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Identifier_Description"));
                }

                return s_Identifier;
			}
		}

		/// <summary>
		/// Gets the Keyword classification token.
		/// </summary>
		public static ClassificationType Keyword
		{
			get
			{
				if (s_Keyword == null)
                {
                    s_Keyword = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Keyword_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Keyword_Description"));
                }

                return s_Keyword;
			}
		}

		/// <summary>
		/// Gets the Number classification token.
		/// </summary>
		public static ClassificationType Number
		{
			get
			{
				if (s_Number == null)
                {
                    s_Number = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Number_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Number_Description"));
                }

                return s_Number;
			}
		}

		/// <summary>
		/// Gets the NumericLiteral classification token.
		/// </summary>
		public static ClassificationType NumericLiteral
		{
			get
			{
				if (s_NumericLiteral == null)
                {
                    s_NumericLiteral = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_NumericLiteral_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_NumericLiteral_Description"));
                }

                return s_NumericLiteral;
			}
		}

		/// <summary>
		/// Gets the Operator classification token.
		/// </summary>
		public static ClassificationType Operator
		{
			get
			{
				if (s_Operator == null)
                {
                    s_Operator = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Operator_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Operator_Description"));
                }

                return s_Operator;
			}
		}

		/// <summary>
		/// Gets the PreprocessorDirective classification token.
		/// </summary>
		public static ClassificationType PreprocessorDirective
		{
			get
			{
				if (s_PreprocessorDirective == null)
                {
                    s_PreprocessorDirective = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_PreprocessorDirective_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_PreprocessorDirective_Description"));
                }

                return s_PreprocessorDirective;
			}
		}

		/// <summary>
		/// Gets the PreprocessorDirectiveText classification token.
		/// </summary>
		public static ClassificationType PreprocessorDirectiveText
		{
			get
			{
				if (s_PreprocessorDirectiveText == null)
                {
                    s_PreprocessorDirectiveText = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_PreprocessorDirectiveText_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_PreprocessorDirectiveText_Description"));
                }

                return s_PreprocessorDirectiveText;
			}
		}

		/// <summary>
		/// Gets the Punctuation classification token.
		/// </summary>
		public static ClassificationType Punctuation
		{
			get
			{
                // This getter follows the same per-thread lazy pattern as the others; the
                // difference is only in indentation.
                if (s_Punctuation == null)
                {
                    s_Punctuation = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Punctuation_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Punctuation_Description"));
                }

                return s_Punctuation;
			}
		}

		/// <summary>
		/// Gets the StringLiteral classification token.
		/// </summary>
		public static ClassificationType StringLiteral
		{
			get
			{
				if (s_StringLiteral == null)
                {
                    s_StringLiteral = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_StringLiteral_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_StringLiteral_Description"));
                }

                return s_StringLiteral;
			}
		}

		/// <summary>
		/// Gets the SyntaxError classification token.
		/// </summary>
		public static ClassificationType SyntaxError
		{
			get
			{
				if (s_SyntaxError == null)
                {
                    s_SyntaxError = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_SyntaxError_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_SyntaxError_Description"));
                }

                return s_SyntaxError;
			}
		}

		/// <summary>
		/// Gets the Undefined classification token.
		/// </summary>
		public static ClassificationType Undefined
		{
			get
			{
				if (s_Undefined == null)
                {
                    s_Undefined = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Undefined_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Undefined_Description"));
                }

                return s_Undefined;
			}
		}

		/// <summary>
		/// Gets the UndefinedError classification token.
		/// </summary>
		public static ClassificationType UndefinedError
		{
			get
			{
				if (s_UndefinedError == null)
                {
                    s_UndefinedError = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_UndefinedError_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_UndefinedError_Description"));
                }

                return s_UndefinedError;
			}
		}

		/// <summary>
		/// Gets the Unrecognized classification token.
		/// </summary>
		public static ClassificationType Unrecognized
		{
			get
			{
				if (s_Unrecognized == null)
                {
                    s_Unrecognized = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Unrecognized_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Unrecognized_Description"));
                }

                return s_Unrecognized;
			}
		}

		/// <summary>
		/// Gets the Warning classification token.
		/// </summary>
		public static ClassificationType Warning
		{
			get
			{
				if (s_Warning == null)
                {
                    s_Warning = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Warning_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Warning_Description"));
                }

                return s_Warning;
			}
		}

		/// <summary>
		/// Gets the Whitespace classification token.
		/// </summary>
		public static ClassificationType Whitespace
		{
			get
			{
				if (s_Whitespace == null)
                {
                    s_Whitespace = new ClassificationType(Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Whitespace_Name"), Synetors.SyntaxParsing.Utilities.GetString("ClassificationType_Whitespace_Description"));
                }

                return s_Whitespace;
			}
		}

		#endregion // Static Properties

		/// <summary>
		/// Generates a <see cref="ClassificationType"/> from the specified <see cref="LanguageElement"/>.
		/// </summary>
		/// <param name="languageElement">The <b>LanguageElement</b> to convert to a <b>ClassificationType</b>.</param>
		/// <returns>A <b>ClassificationType</b> representing the specified language element.</returns>
		public static ClassificationType FromLanguageElement(LanguageElement languageElement)
		{
			// Several language elements map to one classification type, so the mapping cannot be
			// reversed. For example, ReservedKeyword and ContextSensitiveKeyword both give
			// Keyword.
			switch (languageElement)
			{
				case LanguageElement.Comment: return ClassificationType.Comment; 
				// Context-sensitive keywords get the same type as reserved keywords, so they are
				// colored alike.
				case LanguageElement.ContextSensitiveKeyword: return ClassificationType.Keyword;
				case LanguageElement.DateLiteral: return ClassificationType.DateLiteral; 
				case LanguageElement.DocCommentStart: return ClassificationType.DocCommentStart; 
				case LanguageElement.DocCommentTag: return ClassificationType.DocCommentTag; 
				case LanguageElement.DocCommentText: return ClassificationType.DocCommentText; 
				case LanguageElement.Identifier: return ClassificationType.Identifier; 
				case LanguageElement.NumericLiteral: return ClassificationType.NumericLiteral; 
				case LanguageElement.Operator: return ClassificationType.Operator; 
				case LanguageElement.PreprocessorDirective: return ClassificationType.PreprocessorDirective; 
				case LanguageElement.PreprocessorDirectiveText: return ClassificationType.PreprocessorDirectiveText; 
				case LanguageElement.Punctuation: 
				// A line continuation is classified as punctuation, not as whitespace.
				case LanguageElement.LineContinuation: return ClassificationType.Punctuation; 
				case LanguageElement.ReservedKeyword: return ClassificationType.Keyword; 
				case LanguageElement.StringLiteral: return ClassificationType.StringLiteral; 
				case LanguageElement.NewLine: 
				// NewLine falls through to Whitespace, so line breaks share the whitespace type.
				case LanguageElement.Whitespace: return ClassificationType.Whitespace; 
				case LanguageElement.Undefined: return ClassificationType.Undefined;
				case LanguageElement.Unrecognized: return ClassificationType.Unrecognized; 
				// Any element without a case here, including ones added to LanguageElement later,
				// is classified as StringLiteral rather than Undefined or Unrecognized.
				// CompilerError, SyntaxError, UndefinedError, Warning and Number are never
				// returned by this method.
				default: return ClassificationType.StringLiteral;
			}
		}
	}
}
