using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Synetors.SyntaxParsing.Ebnf
{
    /// <summary>
    /// Class representing the dialect of EBNF to use when building a grammar/parser using an <see cref="EbnfParser"/>.
    /// </summary>
    public class EbnfParserNotation
    {
		#region Constants

		/// <summary>
		/// The string used to represent a quote in an EBNF grammar.
		/// </summary>
		public const string DefaultQuoteSymbol = "\"";

		/// <summary>
		/// The string used to represent an assignment statement in an EBNF grammar.
		/// </summary>
		public const string DefaultAssignmentSymbol = "=";

		/// <summary>
		/// The string used to represent the end of a statement in an EBNF grammar.
		/// </summary>
		public const string DefaultEndOfStatementSymbol = ";";

		/// <summary>
		/// The string used to represent an alternation in an EBNF grammar.
		/// </summary>
		public const string DefaultAlternationOperatorSymbol = "|";

		/// <summary>
		/// The string used to represent a concatenation in an EBNF grammar.
		/// </summary>
		public const string DefaultConcatenationOperatorSymbol = ",";

		/// <summary>
		/// The string used to represent a conjuction in the EBNF grammar.
		/// </summary>
		public const string DefaultConjunctionOperatorSymbol = "&";

		/// <summary>
		/// The string used to represent a negation in the EBNF grammar.
		/// </summary>
		public const string DefaultNegationOperatorSymbol = "-";

		/// <summary>
		/// The string used to represent a repetition operator in an EBNF grammar.
		/// </summary>
		public const string DefaultRepetitionOperatorSymbol = "*";

		/// <summary>
		/// The string used to represent an opening for a repetition block in an EBNF grammar.
		/// </summary>
		public const string DefaultRepetitionBlockOpeningSymbol = "{";

		/// <summary>
		/// The string used to indicate a closing for a repetition block in an EBNF grammar.
		/// </summary>
		public const string DefaultRepetitionBlockClosingSymbol = "}";

		/// <summary>
		/// The string used to indicate an opening for an optional block in an EBNF grammar.
		/// </summary>
		public const string DefaultOptionalBlockOpeningSymbol = "[";

		/// <summary>
		/// The string used to indicate a closing for an optional block in an EBNF grammar.
		/// </summary>
		public const string DefaultOptionalBlockClosingSymbol = "]";

		/// <summary>
		/// The string used to indicate an opening for a grouping block in an EBNF grammar.
		/// </summary>
		public const string DefaultGroupingBlockOpeningSymbol = "(";

		/// <summary>
		/// The string used to indicate a closing for a group block in an EBNF grammar.
		/// </summary>
		public const string DefaultGroupingBlockClosingSymbol = ")";

		/// <summary>
		/// The string used to indicate an opening for a comment block in an EBNF grammar.
		/// </summary>
		public const string DefaultCommentBlockOpeningSymbol = "(*";

		/// <summary>
		/// The string used to indicate a closing for a comment block in an EBNF grammar.
		/// </summary>
		public const string DefaultCommentBlockClosingSymbol = "*)";

		/// <summary>
		/// The string used to indicate a single comment line in an EBNF grammar.
		/// </summary>
		public const string DefaultCommentLineSymbol = "";

		/// <summary>
		/// The string used to indicate a special sequence in an EBNF grammar.
		/// </summary>
		public const string DefaultSpecialSequenceSymbol = "?";

		#endregion // Constants

		#region Notation Symbols

		/// <summary>
		/// These fields hold only explicit overrides. A null or empty field means the matching
		/// Default constant is in effect. Reset clears them to null, and SaveAsXml writes only the
		/// non-empty ones. Each property's DefaultValue attribute repeats its constant, so change
		/// both together.
		/// </summary>
		private string quoteSymbol;
		private string assignmentSymbol;
		private string endOfStatementSymbol;
		private string alternationOperatorSymbol;
		private string concatenationOperatorSymbol;
		private string conjunctionOperatorSymbol;
		private string negationOperatorSymbol;
		private string repetitionOperatorSymbol;
		private string repetitionBlockOpeningSymbol;
		private string repetitionBlockClosingSymbol;
		private string optionalBlockOpeningSymbol;
		private string optionalBlockClosingSymbol;
		private string groupingBlockOpeningSymbol;
		private string groupingBlockClosingSymbol;
		private string commentBlockOpeningSymbol;
		private string commentBlockClosingSymbol;
		private string commentLineSymbol;
		private string specialSequenceSymbol;

		#endregion // Notation Symbols

		/// <summary>
		/// May be null, as it is for the shared definition instance. When set, it is told of every
		/// change that passes VerifyProperty.
		/// </summary>
		private EbnfParser importer;

		#region Constructors

		/// <summary>
		/// Internal, so instances are only created inside this assembly. The derived singleton
		/// passes null here.
		/// </summary>
		internal EbnfParserNotation(EbnfParser importer)
		{
			this.importer = importer;
		}

		#endregion // Constructors

		#region Properties

		#region Public

		/// <summary>
		/// Gets/sets the symbol used to represent a single quote in the grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("\"")]
		public string QuoteSymbol
		{
			get
			{
				// A null or empty field falls back to DefaultQuoteSymbol, so this getter never
				// returns null. Every symbol property below uses the same fallback.
				if (!string.IsNullOrEmpty(this.quoteSymbol))
				{
					return this.quoteSymbol;
				}
				return DefaultQuoteSymbol;
			}
			set
			{
                // Validation runs before the field is written, so a rejected value leaves the old
                // one in place. The importer is also notified while this property still returns
                // the old value.
                this.VerifyProperty("QuoteSymbol", value);
                this.quoteSymbol = value;
			}
		}

		/// <summary>
		/// Gets/sets the string used to represent an assignment in the grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("=")]
		public string AssignmentSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.assignmentSymbol))
				{
					return this.assignmentSymbol;
				}
				return DefaultAssignmentSymbol;
			}
			set
			{
                this.VerifyProperty("AssignmentSymbol", value);
                this.assignmentSymbol = value;
			}
		}
		
		/// <summary>
		/// Gets the symbol used to represent the end of an EBNF statement.
		/// </summary>
		[System.ComponentModel.DefaultValue(";")]
		public string EndOfStatementSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.endOfStatementSymbol))
				{
					return this.endOfStatementSymbol;
				}
				return DefaultEndOfStatementSymbol;
			}
			set
			{
                this.VerifyProperty("EndOfStatementSymbol", value);
                this.endOfStatementSymbol = value;
			}
		}

		/// <summary>
		/// Gets the symbol used to represent the EBNF alternation operator.
		/// </summary>
		[System.ComponentModel.DefaultValue("|")]
		public string AlternationOperatorSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.alternationOperatorSymbol))
				{
					return this.alternationOperatorSymbol;
				}
				return DefaultAlternationOperatorSymbol;
			}
			set
			{
                this.VerifyProperty("AlternationOperatorSymbol", value);
                this.alternationOperatorSymbol = value;
			}
		}

		/// <summary>
		/// Gets the symbol used to represent the EBNF concatenation operator.
		/// </summary>
		[System.ComponentModel.DefaultValue(",")]
		public string ConcatenationOperatorSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.concatenationOperatorSymbol))
				{
					return this.concatenationOperatorSymbol;
				}
				return DefaultConcatenationOperatorSymbol;
			}
			set
			{
                this.VerifyProperty("ConcatenationOperatorSymbol", value);
                this.concatenationOperatorSymbol = value;
			}
		}

		/// <summary>
		/// Gets the symbol used to represent the EBNF conjunction operator.
		/// </summary>
		[System.ComponentModel.DefaultValue("&")]
		internal string ConjunctionOperatorSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.conjunctionOperatorSymbol))
				{
					return this.conjunctionOperatorSymbol;
				}
				return DefaultConjunctionOperatorSymbol;
			}
			set
			{
                // The property is internal, yet LoadFromXml can still change this symbol through
                // LoadHelper.
                this.VerifyProperty("ConjunctionOperatorSymbol", value);
                this.conjunctionOperatorSymbol = value;
			}
		}

		/// <summary>
		/// Gets the symbol used to represent the EBNF negation operator.
		/// </summary>
		[System.ComponentModel.DefaultValue("-")]
		internal string NegationOperatorSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.negationOperatorSymbol))
				{
					return this.negationOperatorSymbol;
				}
				return DefaultNegationOperatorSymbol;
			}
			set
			{
                // The property is internal, yet LoadFromXml can still change this symbol through
                // LoadHelper.
                this.VerifyProperty("NegationOperatorSymbol", value);
                this.negationOperatorSymbol = value;
			}
		}

		/// <summary>
		/// Gets the symbol used to represent a repetition in an EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("*")]
		public string RepetitionOperatorSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.repetitionOperatorSymbol))
				{
					return this.repetitionOperatorSymbol;
				}
				return DefaultRepetitionOperatorSymbol;
			}
			set
			{
                this.VerifyProperty("RepetitionOperatorSymbol", value);
                this.repetitionOperatorSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to indicate an opening of a repetition block in the EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("{")]
		public string RepetitionBlockOpeningSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.repetitionBlockOpeningSymbol))
				{
					return this.repetitionBlockOpeningSymbol;
				}
				return DefaultRepetitionBlockOpeningSymbol;
			}
			set
			{
                this.VerifyProperty("RepetitionBlockOpeningSymbol", value);
                this.repetitionBlockOpeningSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to indicate a closing of a repetition block in the EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("}")]
		public string RepetitionBlockClosingSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.repetitionBlockClosingSymbol))
				{
					return this.repetitionBlockClosingSymbol;
				}
				return DefaultRepetitionBlockClosingSymbol;
			}
			set
			{
                this.VerifyProperty("RepetitionBlockClosingSymbol", value);
                this.repetitionBlockClosingSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to indicate an opening of an optional block in the EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("[")]
		public string OptionalBlockOpeningSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.optionalBlockOpeningSymbol))
				{
					return this.optionalBlockOpeningSymbol;
				}
				return DefaultOptionalBlockOpeningSymbol;
			}
			set
			{
                this.VerifyProperty("OptionalBlockOpeningSymbol", value);
                this.optionalBlockOpeningSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to indicate a closing of an optional block in the EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("]")]
		public string OptionalBlockClosingSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.optionalBlockClosingSymbol))
				{
					return this.optionalBlockClosingSymbol;
				}
				return DefaultOptionalBlockClosingSymbol;
			}
			set
			{
                this.VerifyProperty("OptionalBlockClosingSymbol", value);
                this.optionalBlockClosingSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to represent the opening of a grouping.
		/// </summary>
		[System.ComponentModel.DefaultValue("(")]
		public string GroupingBlockOpeningSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.groupingBlockOpeningSymbol))
				{
					return this.groupingBlockOpeningSymbol;
				}
				return DefaultGroupingBlockOpeningSymbol;
			}
			set
			{
				this.VerifyProperty("GroupingBlockOpeningSymbol", value);
				this.groupingBlockOpeningSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to represent the closing of a grouping.
		/// </summary>
		[System.ComponentModel.DefaultValue(")")]
		public string GroupingBlockClosingSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.groupingBlockClosingSymbol))
				{
					return this.groupingBlockClosingSymbol;
				}
				return DefaultGroupingBlockClosingSymbol;
			}
			set
			{
				this.VerifyProperty("GroupingBlockClosingSymbol", value);
				this.groupingBlockClosingSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to represent the opening of a comment.
		/// </summary>
		[System.ComponentModel.DefaultValue("(*")]
		public string CommentBlockOpeningSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.commentBlockOpeningSymbol))
				{
					return this.commentBlockOpeningSymbol;
				}
				return DefaultCommentBlockOpeningSymbol;
			}
			set
			{
                this.VerifyProperty("CommentBlockOpeningSymbol", value);
                this.commentBlockOpeningSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to represent the closing of a comment.
		/// </summary>
		[System.ComponentModel.DefaultValue("*)")]
		public string CommentBlockClosingSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.commentBlockClosingSymbol))
				{
					return this.commentBlockClosingSymbol;
				}
				return DefaultCommentBlockClosingSymbol;
			}
			set
			{
                this.VerifyProperty("CommentBlockClosingSymbol", value);
                this.commentBlockClosingSymbol = value;}
		}

		/// <summary>
		/// Gets the string used to indicate that the rest of the line is commented.
		/// </summary>
		[System.ComponentModel.DefaultValue("")]
		public string CommentLineSymbol
		{
			get
			{
				// The default here is empty, so while unset this reads as an empty string rather
				// than a symbol.
				if (!string.IsNullOrEmpty(this.commentLineSymbol))
				{
					return this.commentLineSymbol;
				}
				return DefaultCommentLineSymbol;
			}
			set
			{
				this.VerifyProperty("CommentLineSymbol", value);
				this.commentLineSymbol = value;
			}
		}

		/// <summary>
		/// Gets the string used to represent a special sequence in the EBNF grammar.
		/// </summary>
		[System.ComponentModel.DefaultValue("?")]
		public string SpecialSequenceSymbol
		{
			get
			{
				if (!string.IsNullOrEmpty(this.specialSequenceSymbol))
				{
					return this.specialSequenceSymbol;
				}
				return DefaultSpecialSequenceSymbol;
			}
			set
			{
                this.VerifyProperty("SpecialSequenceSymbol", value);
                this.specialSequenceSymbol = value;
			}
		}

		#endregion // Public

		#region Internal

		/// <summary>
		/// Returns an EBNF notation definition instance to be built into an EBNF grammar representing the EBNF grammar itself.
		/// </summary>
		public static EbnfParserNotationDefinition EbnfDefinition
		{
			get
			{
				// Returns the same object on every access. VerifyProperty compares against it by
				// reference to refuse changes to that instance.
				return EbnfParserNotationDefinition.Instance;
			}
		}

		#endregion // Internal

		#endregion // Properties

		#region Public Methods

		#region Reset

		/// <summary>
		/// Resets all of the notation values to their default values.
		/// </summary>
		public void Reset()
		{
			// Writes the fields directly instead of going through the setters. No duplicate check
			// runs, and the importer gets no OnNotationChanged call for these changes.
			this.quoteSymbol = null;
			this.assignmentSymbol = null;
			this.endOfStatementSymbol = null;
			this.alternationOperatorSymbol = null;
			this.concatenationOperatorSymbol = null;
			this.conjunctionOperatorSymbol = null;
			this.negationOperatorSymbol = null;
			this.repetitionOperatorSymbol = null;
			this.repetitionBlockOpeningSymbol = null;
			this.repetitionBlockClosingSymbol = null;
			this.optionalBlockOpeningSymbol = null;
			this.optionalBlockClosingSymbol = null;
			this.groupingBlockOpeningSymbol = null;
			this.groupingBlockClosingSymbol = null;
			this.commentBlockOpeningSymbol = null;
			this.commentBlockClosingSymbol = null;
			this.commentLineSymbol = null;
			this.specialSequenceSymbol = null;
		}

		#endregion // Reset

		#region VerifyProperty

        private void VerifyProperty(string propertyName, string propertyValue)
        {
            // Reference comparison with the shared definition. Reading EbnfDefinition creates that
            // instance on first use. Every setter, and LoadFromXml, therefore throws on the
            // definition, which keeps it at the defaults.
            if (this == EbnfDefinition)
            {
                throw new Exception(Utilities.GetString("EbnfParserNotationDefinition_CannotModify"));
            }

            // Snapshot of the effective values, defaults included, taken before the change. The
            // property being set still holds its old value here.
            List<string[]> properties = new List<string[]>();
            properties.Add(new string[] { "QuoteSymbol", this.QuoteSymbol });
            properties.Add(new string[] { "AssignmentSymbol", this.AssignmentSymbol });
            properties.Add(new string[] { "EndOfStatementSymbol", this.EndOfStatementSymbol });
            properties.Add(new string[] { "AlternationOperatorSymbol", this.AlternationOperatorSymbol });
            properties.Add(new string[] { "ConcatenationOperatorSymbol", this.ConcatenationOperatorSymbol });
            properties.Add(new string[] { "ConjunctionOperatorSymbol", this.ConjunctionOperatorSymbol });
            properties.Add(new string[] { "NegationOperatorSymbol", this.NegationOperatorSymbol });
            properties.Add(new string[] { "RepetitionOperatorSymbol", this.RepetitionOperatorSymbol });
            properties.Add(new string[] { "RepetitionBlockOpeningSymbol", this.RepetitionBlockOpeningSymbol });
            properties.Add(new string[] { "RepetitionBlockClosingSymbol", this.RepetitionBlockClosingSymbol });
            properties.Add(new string[] { "OptionalBlockOpeningSymbol", this.OptionalBlockOpeningSymbol });
            properties.Add(new string[] { "OptionalBlockClosingSymbol", this.OptionalBlockClosingSymbol });
            properties.Add(new string[] { "GroupingBlockOpeningSymbol", this.GroupingBlockOpeningSymbol });
            properties.Add(new string[] { "GroupingBlockClosingSymbol", this.GroupingBlockClosingSymbol });
            properties.Add(new string[] { "CommentBlockOpeningSymbol", this.CommentBlockOpeningSymbol });
            properties.Add(new string[] { "CommentBlockClosingSymbol", this.CommentBlockClosingSymbol });
            properties.Add(new string[] { "CommentLineSymbol", this.CommentLineSymbol });
            // Maps each value to the first property in list order that holds it. Later properties
            // with the same value are skipped, so the lookup reports the earliest owner.
            Dictionary<string, string> propertyValues = new Dictionary<string, string>();

            foreach (string[] property in properties)
            {
                string currentPropertyName = property[0];
                string currentPropertyValue = property[1];
                if (!propertyValues.ContainsKey(currentPropertyValue))
                {
                    propertyValues.Add(currentPropertyValue, currentPropertyName);
                }
            }

            string currentProperty = null;
            // With defaults, setting AlternationOperatorSymbol to "," finds
            // ConcatenationOperatorSymbol and throws. Setting it to "|" finds its own name and
            // passes. A value no property holds yields null and passes. A null value makes
            // Dictionary.TryGetValue throw ArgumentNullException.
            propertyValues.TryGetValue(propertyValue, out currentProperty);
            if (!string.IsNullOrEmpty(currentProperty) && !currentProperty.Equals(propertyName))
            {
                object[] args = new object[] { propertyName, propertyValue, currentProperty };
                throw new Exception(Utilities.GetString("EbnfParserNotationDefinition_DuplicatePropertyValue", args));
            }

            // Reached only once validation has passed. This runs before the caller stores the new
            // value.
            if (this.importer != null)
            {
                this.importer.OnNotationChanged(propertyName);
            }           
        }

		#endregion // VerifyProperty

		#region LoadFromXml

		/// <summary>
		/// Loads the notation properties from an XML file.
		/// </summary>
		/// <param name="path">The path to the source XML file.</param>
		public void LoadFromXml(string path)
		{
		    // The exception carries no path or message of its own.
		    if (!File.Exists(path))
			{
				throw new FileNotFoundException();
			}

			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				using (XmlReader reader = XmlReader.Create(fileStream))
				{
					string currentElement = null;
					string currentElementValue = null;
					// Read is called at the top of the loop. After the last node it returns false
					// and sets EOF, which ends the loop.
					while (!reader.EOF)
					{
						reader.Read();
						// Skips both the start and end tag of the root element, so it never
						// becomes currentElement.
						if (reader.Name == "Properties")
						{
							continue;
						}

						// Elements are applied one at a time against the current state, with no
						// reset first. Symbols absent from the file keep their current values.
						// Values applied before a failing element stay applied. For example, a
						// file that swaps AlternationOperatorSymbol and
						// ConcatenationOperatorSymbol throws at the first of them, because the
						// other still holds that value.
						if (reader.NodeType == XmlNodeType.Element)
						{
							currentElement = reader.Name;
						}
						else if (currentElement != null && reader.NodeType == XmlNodeType.Text)
						{
							// Only a text node following an element start is used, so an element
							// with no text sets nothing. Clearing currentElement keeps later text
							// from being applied to it again.
							currentElementValue = reader.Value;																
							this.LoadHelper(currentElement, currentElementValue);
							currentElement = null;
							currentElementValue = null;
						}
					}
				}
			}
		}

		private void LoadHelper(string propertyName, string value)
		{
			// Element names match case-sensitively, and unknown names are ignored without error.
			// Each case validates before assigning, like the public setters.
			switch (propertyName)
			{
				case "QuoteSymbol":
                    this.VerifyProperty("QuoteSymbol", value);
					this.quoteSymbol = value;
					break;
				case "AssignmentSymbol":
                    this.VerifyProperty("AssignmentSymbol", value);
					this.assignmentSymbol = value;
					break;
				case "EndOfStatementSymbol":
                    this.VerifyProperty("EndOfStatementSymbol", value);
					this.endOfStatementSymbol = value;
					break;
				case "AlternationOperatorSymbol":
                    this.VerifyProperty("AlternationOperatorSymbol", value);
					this.alternationOperatorSymbol = value;
					break;
				case "ConcatenationOperatorSymbol":
                    this.VerifyProperty("ConcatenationOperatorSymbol", value);
					this.concatenationOperatorSymbol = value;
					break;
				case "ConjunctionOperatorSymbol":
                    this.VerifyProperty("ConjunctionOperatorSymbol", value);
					this.conjunctionOperatorSymbol = value;
					break;
				case "NegationOperatorSymbol":
                    this.VerifyProperty("NegationOperatorSymbol", value);
					this.negationOperatorSymbol = value;
					break;
				case "RepetitionOperatorSymbol":
                    this.VerifyProperty("RepetitionOperatorSymbol", value);
					this.repetitionOperatorSymbol = value;
					break;
				case "RepetitionBlockOpeningSymbol":
                    this.VerifyProperty("RepetitionBlockOpeningSymbol", value);
					this.repetitionBlockOpeningSymbol = value;
					break;
				case "RepetitionBlockClosingSymbol":
                    this.VerifyProperty("RepetitionBlockClosingSymbol", value);
					this.repetitionBlockClosingSymbol = value;
					break;
				case "OptionalBlockOpeningSymbol":
                    this.VerifyProperty("OptionalBlockOpeningSymbol", value);
					this.optionalBlockOpeningSymbol = value;
					break;
				case "OptionalBlockClosingSymbol":
                    this.VerifyProperty("OptionalBlockClosingSymbol", value);
					this.optionalBlockClosingSymbol = value;
					break;
				case "GroupingBlockOpeningSymbol":
					this.VerifyProperty("GroupingBlockOpeningSymbol", value);
					this.groupingBlockOpeningSymbol = value;
					break;
				case "GroupingBlockClosingSymbol":
					this.VerifyProperty("GroupingBlockClosingSymbol", value);
					this.groupingBlockClosingSymbol = value;
					break;
				case "CommentBlockOpeningSymbol":
					this.VerifyProperty("CommentBlockOpeningSymbol", value);
					this.commentBlockOpeningSymbol = value;
					break;
				case "CommentBlockClosingSymbol":
					this.VerifyProperty("CommentBlockClosingSymbol", value);
					this.commentBlockClosingSymbol = value;
					break;
				case "CommentLineSymbol":
					this.VerifyProperty("CommentLineSymbol", value);
					this.commentLineSymbol = value;
					break;
				case "SpecialSequenceSymbol":
                    this.VerifyProperty("SpecialSequenceSymbol", value);
					this.specialSequenceSymbol = value;
					break;
			}
		}

		#endregion // LoadFromXml

		#region SaveAsXml

		/// <summary>
		/// Saves the notation properties in this instance to an XML file.
		/// </summary>
		/// <param name="path">The path to the XML file to save.</param>
		public void SaveAsXml(string path)
		{
			// FileMode.Create overwrites an existing file. Only overridden symbols are written, so
			// defaults are not pinned in the file. Loading it into a notation with other overrides
			// keeps those overrides.
			using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
			{
				using (XmlWriter writer = XmlWriter.Create(fileStream))
				{
					// true writes standalone="yes" in the XML declaration.
					writer.WriteStartDocument(true);
					writer.WriteStartElement("Properties");
					// The element order written here is the order LoadFromXml checks values in.
					// Each value is validated against whatever is set at that point of the load.
					if (!string.IsNullOrEmpty(this.quoteSymbol))
					{
						writer.WriteElementString("QuoteSymbol", this.quoteSymbol);
					}
					if (!string.IsNullOrEmpty(this.assignmentSymbol))
					{
						writer.WriteElementString("AssignmentSymbol", this.assignmentSymbol);
					}
					if (!string.IsNullOrEmpty(this.endOfStatementSymbol))
					{
						writer.WriteElementString("EndOfStatementSymbol", this.endOfStatementSymbol);
					}
					if (!string.IsNullOrEmpty(this.alternationOperatorSymbol))
					{
						writer.WriteElementString("AlternationOperatorSymbol", this.alternationOperatorSymbol);
					}
					if (!string.IsNullOrEmpty(this.concatenationOperatorSymbol))
					{
						writer.WriteElementString("ConcatenationOperatorSymbol", this.concatenationOperatorSymbol);
					}
					if (!string.IsNullOrEmpty(this.conjunctionOperatorSymbol))
					{
						writer.WriteElementString("ConjunctionOperatorSymbol", this.conjunctionOperatorSymbol);
					}
					if (!string.IsNullOrEmpty(this.negationOperatorSymbol))
					{
						writer.WriteElementString("NegationOperatorSymbol", this.negationOperatorSymbol);
					}
					if (!string.IsNullOrEmpty(this.repetitionOperatorSymbol))
					{
						writer.WriteElementString("RepetitionOperatorSymbol", this.repetitionOperatorSymbol);
					}
					if (!string.IsNullOrEmpty(this.repetitionBlockOpeningSymbol))
					{
						writer.WriteElementString("RepetitionBlockOpeningSymbol", this.repetitionBlockOpeningSymbol);
					}
					if (!string.IsNullOrEmpty(this.repetitionBlockClosingSymbol))
					{
						writer.WriteElementString("RepetitionBlockClosingSymbol", this.repetitionBlockClosingSymbol);
					}
					if (!string.IsNullOrEmpty(this.optionalBlockOpeningSymbol))
					{
						writer.WriteElementString("OptionalBlockOpeningSymbol", this.optionalBlockOpeningSymbol);
					}
					if (!string.IsNullOrEmpty(this.optionalBlockClosingSymbol))
					{
						writer.WriteElementString("OptionalBlockClosingSymbol", this.optionalBlockClosingSymbol);
					}
					if (!string.IsNullOrEmpty(this.groupingBlockOpeningSymbol))
					{
						writer.WriteElementString("GroupingBlockOpeningSymbol", this.groupingBlockOpeningSymbol);
					}
					if (!string.IsNullOrEmpty(this.groupingBlockClosingSymbol))
					{
						writer.WriteElementString("GroupingBlockClosingSymbol", this.groupingBlockClosingSymbol);
					}
					if (!string.IsNullOrEmpty(this.commentBlockOpeningSymbol))
					{
						writer.WriteElementString("CommentBlockOpeningSymbol", this.commentBlockOpeningSymbol);
					}
					if (!string.IsNullOrEmpty(this.commentBlockClosingSymbol))
					{
						writer.WriteElementString("CommentBlockClosingSymbol", this.commentBlockClosingSymbol);
					}
					if (!string.IsNullOrEmpty(this.commentLineSymbol))
					{
						writer.WriteElementString("CommentLineSymbol", this.commentLineSymbol);
					}
					if (!string.IsNullOrEmpty(this.specialSequenceSymbol))
					{
						writer.WriteElementString("SpecialSequenceSymbol", this.specialSequenceSymbol);
					}
					writer.WriteEndElement();
					// Flushes the writer before the stream is disposed. The using block would also
					// dispose it.
					writer.Close();
				}
			}
		}

		#endregion // SaveAsXml

		#endregion // Public Methods

		/// <summary>
		/// Identifiers for supported properties on a terminal symbol.
		/// </summary>
		public static class TerminalSymbolPropertyIdentifiers
		{
            #region Constants

			/// <summary>
			/// The "Name" property identifier.
			/// </summary>
			public const string Name = "Name";

			/// <summary>
			/// The "Value" property identifier.
			/// </summary>
			public const string Value = "Value";

			/// <summary>
			/// The "Comparison" property identifier.
			/// </summary>
			public const string Comparison = "Comparison";

			/// <summary>
			/// The "BoundaryPattern" property identifier.
			/// </summary>
			public const string BoundaryPattern = "BoundaryPattern";

			/// <summary>
			/// The "LanguageElement" property identifier.
			/// </summary>
			public const string LanguageElement = "LanguageElement";

			/// <summary>
			/// The "ConsumesText" property identifier.
			/// </summary>
			public const string DisplayText = "ConsumesText";

			/// <summary>
			/// The "Lookahead" property identifier.
			/// </summary>
			public const string Lookahead = "Lookahead";

            #endregion // Constants

			#region Internal

			/// <summary>
			/// Returns all the property identifiers for this property.
			/// </summary>
			public static IEnumerable<string> All
			{
				get
				{
					// CorrectCasing recognizes only names in this array, so a new identifier must
					// be added here and in GetPropertyType. A new array is returned on each call,
					// so callers cannot alter the shared set. DisplayText is matched by its value
					// "ConsumesText".
					return new string[] { BoundaryPattern, Comparison, LanguageElement, Lookahead, DisplayText, Name, Value };
				}
			}

			/// <summary>
			/// Returns the <see cref="System.Type"/> for a given property if it is supported in the <see cref="TerminalSymbolPropertyIdentifiers"/> class.
			/// </summary>
			/// <param name="propertyName">The name of the property being checked.</param>
			/// <returns>A <see cref="System.Type"/> value if the property is supported; otherwise null.</returns>
			public static Type GetPropertyType(string propertyName)
			{
				// The switch is case-sensitive, so normalize input with CorrectCasing first. For
				// example, "name" returns null, while CorrectCasing("name") gives "Name".
				// Unsupported names return null.
				switch (propertyName)
				{
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.BoundaryPattern:
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.Lookahead:
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.Name:
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.Value:
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.DisplayText:
						return typeof(string);
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.Comparison:
						return typeof(TerminalSymbolComparison);
					case EbnfParserNotation.TerminalSymbolPropertyIdentifiers.LanguageElement:
						return typeof(LanguageElement);
				}

				return null;
			}

			/// <summary>
			/// Returns the property name with the correct casing if the property is supported on the <see cref="TerminalSymbolPropertyIdentifiers"/> class.
			/// </summary>
			/// <param name="propertyName">The name of the property being checked.</param>
			/// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
			internal static string CorrectCasing(string propertyName)
			{
				bool exists = false;
				// Discards the exists flag. An unsupported name comes back unchanged, so this
				// overload cannot tell the caller whether it matched.
				return CorrectCasing(propertyName, out exists);
			}

			/// <summary>
			/// Returns the property name with the correct casing if the property is supported on the <see cref="TerminalSymbolPropertyIdentifiers"/> class.
			/// </summary>
			/// <param name="propertyName">The name of the property being checked.</param>
			/// <param name="exists">An out parameter indicating whether the property exists on the class.</param>
			/// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
			internal static string CorrectCasing(string propertyName, out bool exists)
			{
				return EbnfParserNotation.CorrectCasingHelper(EbnfParserNotation.TerminalSymbolPropertyIdentifiers.All, propertyName, out exists);
			}		

			#endregion // Internal
		}

        /// <summary>
        /// Identifiers for supported properties on a lexer state.
        /// </summary>
        public static class LexerStatePropertyIdentifiers
        {
            #region Constants

            /// <summary>
            /// The "Name" property identifier.
            /// </summary>
            public const string Name = "Name";

            /// <summary>
            /// The "EnterSymbol" property identifier.
            /// </summary>
            public const string EnterSymbol = "EnterSymbol";

            /// <summary>
            /// The "ExitSymbol" property identifier.
            /// </summary>
            public const string ExitSymbol = "ExitSymbol";

			/// <summary>
			/// The "Symbol" property identifier.
			/// </summary>
			public const string Symbol = "Symbol";

            /// <summary>
            /// The "ExitOnNewLine" property identifier.
            /// </summary>
            public const string ExitOnNewLine = "ExitOnNewLine";

            /// <summary>
            /// The "Parent" property identifier.
            /// </summary>
            public const string Parent = "Parent";

            #endregion // Constants

            #region Internal

            /// <summary>
            /// Returns all the property identifiers for this property.
            /// </summary>
            public static string[] All
            {
                get
                {
                    // CorrectCasing recognizes only names in this array, so a new identifier must
                    // be added here and in GetPropertyType. A fresh array is returned on each
                    // call.
                    return new string[] { EnterSymbol, ExitSymbol, Name, Symbol, ExitOnNewLine, Parent };
                }
            }

            /// <summary>
            /// Returns the <see cref="System.Type"/> for a given property if it is supported in the <see cref="LexerStatePropertyIdentifiers"/> class.
            /// </summary>
            /// <param name="propertyName">The name of the property being checked.</param>
            /// <returns>A <see cref="System.Type"/> value if the property is supported; otherwise null.</returns>
            public static Type GetPropertyType(string propertyName)
            {
                // Case-sensitive, like the terminal version. Normalize with CorrectCasing first.
                // Unsupported names return null.
                switch (propertyName)
                {
                    case EbnfParserNotation.LexerStatePropertyIdentifiers.Name:
                        return typeof(string);
                    case EbnfParserNotation.LexerStatePropertyIdentifiers.EnterSymbol:
                    case EbnfParserNotation.LexerStatePropertyIdentifiers.ExitSymbol:
					case EbnfParserNotation.LexerStatePropertyIdentifiers.Symbol:
                        return typeof(TerminalSymbol);
                    case EbnfParserNotation.LexerStatePropertyIdentifiers.ExitOnNewLine:
                        return typeof(bool);
                    case EbnfParserNotation.LexerStatePropertyIdentifiers.Parent:
                        return typeof(LexerState);
                }

                return null;
            }

            /// <summary>
            /// Returns the property name with the correct casing if the property is supported on the <see cref="LexerStatePropertyIdentifiers"/> class.
            /// </summary>
            /// <param name="propertyName">The name of the property being checked.</param>
            /// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
            internal static string CorrectCasing(string propertyName)
            {
                bool exists = false;
                // Discards the exists flag. An unsupported name comes back unchanged.
                return CorrectCasing(propertyName, out exists);
            }

            /// <summary>
            /// Returns the property name with the correct casing if the property is supported on the <see cref="LexerStatePropertyIdentifiers"/> class.
            /// </summary>
            /// <param name="propertyName">The name of the property being checked.</param>
            /// <param name="exists">An out parameter indicating whether the property exists on the class.</param>
            /// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
            internal static string CorrectCasing(string propertyName, out bool exists)
            {
                return EbnfParserNotation.CorrectCasingHelper(EbnfParserNotation.LexerStatePropertyIdentifiers.All, propertyName, out exists);
            }

            #endregion // Internal
        }

        /// <summary>
        /// Identifiers for supported properties on a grammar.
        /// </summary>
        public static class GrammarPropertyIdentifiers
        {
            #region Constants

            /// <summary>
            /// The "Name" property identifier.
            /// </summary>
            public const string Name = "Name";

            /// <summary>
            /// The "WhitespaceSymbolName" property identifier.
            /// </summary>
            public const string WhitespaceSymbolName = "WhitespaceSymbolName";

            /// <summary>
            /// The "NewLineSequence" property identifier.
            /// </summary>
            public const string NewLineSequence = "NewLineSequence";

            /// <summary>
            /// The "NewLineSymbolName" property idendifier.
            /// </summary>
            public const string NewLineSymbolName = "NewLineSymbolName";

			/// <summary>
			/// The "StartSymbol" property identifier.
			/// </summary>
			public const string StartSymbol = "StartSymbol";

            #endregion // Constants

            #region Internal

            /// <summary>
            /// Returns all the property identifiers for this property.
            /// </summary>
            public static string[] All
            {
                get
                {
                    // CorrectCasing recognizes only names in this array, so a new identifier must
                    // be added here and in GetPropertyType. A fresh array is returned on each
                    // call.
                    return new string[] { Name, StartSymbol, WhitespaceSymbolName, NewLineSequence, NewLineSymbolName };
                }
            }

            /// <summary>
            /// Returns the <see cref="System.Type"/> for a given property if it is supported in the <see cref="GrammarPropertyIdentifiers"/> class.
            /// </summary>
            /// <param name="propertyName">The name of the property being checked.</param>
            /// <returns>A <see cref="System.Type"/> value if the property is supported; otherwise null.</returns>
            public static Type GetPropertyType(string propertyName)
            {
                // Case-sensitive, like the other identifier classes. Normalize with CorrectCasing
                // first. Unsupported names return null.
                switch (propertyName)
                {
                    case EbnfParserNotation.GrammarPropertyIdentifiers.Name:
                    case EbnfParserNotation.GrammarPropertyIdentifiers.WhitespaceSymbolName:
                    case EbnfParserNotation.GrammarPropertyIdentifiers.NewLineSymbolName:
                        return typeof(string);
                    case EbnfParserNotation.GrammarPropertyIdentifiers.NewLineSequence:
                        return typeof(NewLineSequence);
					case EbnfParserNotation.GrammarPropertyIdentifiers.StartSymbol:
						return typeof(NonTerminalSymbol);
                }

                return null;
            }

			/// <summary>
			/// Returns the property name with the correct casing if the property is supported on the <see cref="GrammarPropertyIdentifiers"/> class.
			/// </summary>
			/// <param name="propertyName">The name of the property being checked.</param>
			/// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
			internal static string CorrectCasing(string propertyName)
			{
				bool exists = false;
				// Discards the exists flag. An unsupported name comes back unchanged.
				return CorrectCasing(propertyName, out exists);
			}

			/// <summary>
			/// Returns the property name with the correct casing if the property is supported on the <see cref="GrammarPropertyIdentifiers"/> class.
			/// </summary>
			/// <param name="propertyName">The name of the property being checked.</param>
			/// <param name="exists">An out parameter indicating whether the property exists on the class.</param>
			/// <returns>The <see cref="string"/> representing the property; otherwise the <paramref name="propertyName"/> is returned unmodified.</returns>
			internal static string CorrectCasing(string propertyName, out bool exists)
			{
				return EbnfParserNotation.CorrectCasingHelper(EbnfParserNotation.GrammarPropertyIdentifiers.All, propertyName, out exists);
			}		

            #endregion // Internal
        }

		internal static string CorrectCasingHelper(IEnumerable<string> names, string propertyName, out bool exists)
		{
			// Set before the loop so the early return reports true. Only falling through reaches
			// false. For example, "startsymbol" against the grammar names returns "StartSymbol"
			// with exists true, while "Foo" returns "Foo" with exists false. The first match in
			// array order wins.
			exists = true;
			// NOTE: We will not do a case-sensitive check first since most times the user
			// will not have the exact casing.  A linq query check for the given value before
			// iterating would be an extra hit.
			foreach (string name in names)
			{
				if (Utilities.EqualsIgnoreCase(name, propertyName))
				{
					return name;
				}
			}

			exists = false;
			return propertyName;
		}		
    }
}
