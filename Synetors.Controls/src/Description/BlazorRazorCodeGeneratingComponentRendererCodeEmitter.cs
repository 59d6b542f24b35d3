/*
 * Writes Razor markup for a tree of component builders, plus the C# members behind it. BeginType
 * opens a tag named after the type, EmitProperty appends attributes, StartSubProperties closes the
 * opening tag and indents, EmitSubProperty emits child builders as nested elements and EndType
 * writes the closing tag, so per element the calls must come in that order. Element references and
 * converted code values are written not as markup but as fields, properties and statements through
 * BindingFieldsWriter, BindingInitCodeWriter and BindingCodeWriter. _boundItems and _imports keep
 * each element field and each type import to one emission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
namespace Synetors.Controls.Description
{
	internal class BlazorRazorCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
	{
		public override bool IsCodeBehind { get { return false; } }
		/// <summary>
		/// After the base class settles the name, writes a null backing field and a public property
		/// whose getter runs codeBlock only on first access. codeBlock must declare a local named
		/// exactly name, since the getter stores it in the field and later reads return the cached
		/// object. The Pascal-cased property name is returned so the caller refers to the property.
		/// </summary>
		protected override string EmitConvertedCodeField(TypeDescriptionContext context, CodeGenerationItemBuilder item, string codeBlock, string name)
		{
			name = base.EmitConvertedCodeField(context, item, codeBlock, name);
			this.BindingFieldsWriter.WriteLine("private " + item.GetItemType() + " _" + CodeGeneratingComponentRenderer.Camelify(name) + " = null;");
			this.BindingFieldsWriter.WriteLine("public " + item.GetItemType() + " " + CodeGeneratingComponentRenderer.Pascalify(name));
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("get");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("if (this._" + CodeGeneratingComponentRenderer.Camelify(name) + " == null)");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteCode(codeBlock);
			this.BindingFieldsWriter.WriteLine("this._" + CodeGeneratingComponentRenderer.Camelify(name) + " = " + name + ";");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			this.BindingFieldsWriter.WriteLine("return this._" + CodeGeneratingComponentRenderer.Camelify(name) + ";");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");
			return CodeGeneratingComponentRenderer.Pascalify(name);
		}
		/// <summary>
		/// Same lazy-property pattern as EmitConvertedCodeField, but each array element has its own
		/// code block: codeBlocks[i] must declare the local items[i].SuggestedRootName, so
		/// codeBlocks needs at least as many entries as items.
		/// </summary>
		protected override string EmitConvertedCodeFieldFromArray(CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context, List<CodeGenerationItemBuilder> items, List<string> codeBlocks, string name)
		{
			name = base.EmitConvertedCodeFieldFromArray(val, context, items, codeBlocks, name);

			string arrType = null;
			// With no items the element type falls back to the metadata's external type, so an
			// empty array still gets a declared type.
			if (items.Count > 0)
			{
				arrType = items[0].GetPlatformItemType() + "[]";
			}
			else
			{
				string specificExternalType = val.MetaData.SpecificExternalType;
				arrType = CodeGenerationItemBuilder.GetItemTypeHelper(this.Result.Platform, specificExternalType, context, this.ComponentPrefix, this.ComponentSuffix) + "[]";
			}

			this.BindingFieldsWriter.WriteLine("private " + arrType + " _" + CodeGeneratingComponentRenderer.Camelify(name) + " = null;");
			this.BindingFieldsWriter.WriteLine("public " + arrType + " " + CodeGeneratingComponentRenderer.Pascalify(name));
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("get");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("if (this._" + CodeGeneratingComponentRenderer.Camelify(name) + " == null)");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();

			// Stripping "[]" yields the element type used to size the array: with two items the
			// getter declares a new T[2], then runs each item's block and assigns index 0, then
			// index 1.
			this.BindingFieldsWriter.WriteCode("var " + name + " = new " + arrType.Replace("[]", "") + "[" + items.Count + "];");
			for (int i = 0; i < items.Count;i++)
			{
				this.BindingFieldsWriter.WriteCode(codeBlocks[i]);
				this.BindingFieldsWriter.WriteCode(name + "[" + i + "] = " + items[i].SuggestedRootName + ";");
			}

			this.BindingFieldsWriter.WriteLine("this._" + CodeGeneratingComponentRenderer.Camelify(name) + " = " + name + ";");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			this.BindingFieldsWriter.WriteLine("return this._" + CodeGeneratingComponentRenderer.Camelify(name) + ";");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");
			return CodeGeneratingComponentRenderer.Pascalify(name);
		}
		protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
		{
			return new BlazorCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
		}
		public override bool UsesCamelProperties { get { return false; } }
		int _numBindings = 0;
		/// <summary>
		/// Element names whose binding field is already written; both BeginType and EmitProperty
		/// check it, so an element reached twice gets one field.
		/// </summary>
		private HashSet<string> _boundItems = new HashSet<string>();
		private HashSet<string> _imports = new HashSet<string>();
		public BlazorRazorCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
		{
		}
		/// <summary>
		/// Builds an inline Razor expression such as "@(new IgbFoo[] { a, b })" from an object[]
		/// value, or returns "null" for a null value. One synthetic property description is reused
		/// for every element with only its Value changed, so each element is formatted by
		/// GetValueAsString as a property of the given type.
		/// </summary>
		protected string GetInlineArrayLiteral(TypeDescriptionContext context, string type, CodeGenerationItemBuilderPropertyInfo val)
		{
			if (val.Value == null)
			{
				return "null";
			}
			var valList = (object[])val.Value;
			var arrayType = type;
			CodeGenerationItemBuilderPropertyInfo propInfo = new CodeGenerationItemBuilderPropertyInfo() { MetaData = new TypeDescriptionMetadata() { PropertyName = val.MetaData.PropertyName, SpecificType = type, SpecificExternalType = type } };
			propInfo.MetaData.KnownType = TypeDescriptionWellKnownType.ExportedType;
			propInfo.MetaData.OwningType = val.MetaData.OwningType;
			// Only "string", "int" and "double" are treated as plain types; any other name stays
			// ExportedType and gets the Igb prefix, so "string" gives new string[] while "Foo"
			// gives new IgbFoo[].
			if (propInfo.MetaData.SpecificType == "string")
			{
				propInfo.MetaData.KnownType = TypeDescriptionWellKnownType.String;
			}
			if (propInfo.MetaData.SpecificType == "int")
			{
				propInfo.MetaData.KnownType = TypeDescriptionWellKnownType.Number;
			}
			if (propInfo.MetaData.SpecificType == "double")
			{
				propInfo.MetaData.KnownType = TypeDescriptionWellKnownType.Number;
			}
			if (propInfo.MetaData.KnownType == TypeDescriptionWellKnownType.ExportedType)
			{
				arrayType = this.Prefix + arrayType;
			}
			var arrayItems = "@(new " + arrayType + "[] { ";
			for (int i = 0; i < valList.Length; i++)
			{
				if (i > 0)
				{
					arrayItems += ", ";
				}
				propInfo.Value = valList[i];
				if (propInfo.MetaData.KnownType == TypeDescriptionWellKnownType.String)
				{
					arrayItems += "\"" + this.GetValueAsString(context, propInfo, true) + "\"";
				}
				else
				{
					arrayItems += this.GetValueAsString(context, propInfo, true);
				}
			}
			arrayItems += " })";
			return arrayItems;
		}
		protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
		{
			string type = val.MetaData.SpecificType;
			if (type == null)
			{
				type = val.MetaData.SpecificExternalType;
			}
			return GetInlineArrayLiteral(context, type, val);

		}
		/// <summary>
		/// Writes "&lt;" and the type name but leaves the tag open so EmitProperty can append
		/// attributes; StartSubProperties writes the "&gt;". On the first visit to an element name
		/// it also declares a private field of the current type and imports that type once.
		/// </summary>
		public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
		{
			base.BeginType(typeName, originalType, context);
			this.Writer.WriteLine("<" + typeName ?? "");

			if (!_boundItems.Contains(CurrentName))
			{
				_boundItems.Add(CurrentName);

				if (!_imports.Contains(this.CurrentTypeName))
				{
					_imports.Add(this.CurrentTypeName);
					this.AddTypeImport(this.CurrentTypeName);
				}

				BindingFieldsWriter.WriteLine("private " + this.CurrentTypeName + " " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
				// Named elements and the root also get a local copy of the field; both branches
				// write the same line, and an unnamed non-root element gets the field but no
				// local.
				if (this.HasCurrentName)
				{
					BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
				}
				else
				{
					if (this.IsRoot)
					{
						BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
					}
				}
			}
		}
		public override void StartSubProperties()
		{
			this.Writer.WriteLine(">");
			this.Writer.IncreaseIndent();
		}
		public override void EndType(string typeName)
		{
			// Decreasing first puts the closing tag at the opening tag's indent, undoing
			// StartSubProperties.
			this.Writer.DecreaseIndent();
			this.Writer.WriteLine("</" + typeName + ">");
			this.Writer.WriteLine("");
			base.EndType(typeName);
		}
		/// <summary>
		/// Chooses one of three outputs: a name-binding attribute, a code-behind assignment for an
		/// element reference, or a plain attribute. Only the first and last add markup, and when
		/// simplePropCount is above zero a line break comes first, so every attribute after the
		/// first starts on its own line.
		/// </summary>
		public override void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
		{
			// A property bound by name in the context becomes an attribute with "Name" appended,
			// e.g. ItemsSource bound to "data" gives ItemsSourceName="data", or "@null" when there
			// is no source name.
			if (val.MetaData != null && context.HasNameBinding(val.MetaData.OwningType, CodeGeneratingComponentRenderer.Pascalify(val.MetaData.PropertyName)) && this.IsBinding(context, val))
			{
				this.TrackBinding(val);

				if (simplePropCount > 0)
				{
					this.Writer.WriteLine("");
				}
				if (val.SourceRef == null || val.SourceRef.Name == null)
				{
					this.Writer.Write(prop + "Name=\"@null\"");
				}
				else
				{
					this.Writer.Write(prop + "Name=\"" + val.SourceRef.Name + "\"");
				}

				return;
			}

			// An element reference adds no attribute; the element gets its field on first sight,
			// as in BeginType, and the value is assigned in binding code instead.
			if (this.IsElementRef(val))
			{
				this.TrackBinding(val);

				if (!_boundItems.Contains(CurrentName))
				{
					_boundItems.Add(CurrentName);

					if (!_imports.Contains(this.CurrentTypeName))
					{
						_imports.Add(this.CurrentTypeName);
						this.AddTypeImport(this.CurrentTypeName);
					}

					BindingFieldsWriter.WriteLine("private " + this.CurrentTypeName + " " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
					if (this.HasCurrentName)
					{
						BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
					}
					else
					{
						if (this.IsRoot)
						{
							BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ";");
						}
					}
				}
				// Any value other than "null" is qualified with "this." unless it already starts
				// with it, so the assignment reads a member of the component class.
				string refValue = CodeGeneratingComponentRenderer.Camelify(this.GetValueAsString(context, val, true));
				if (refValue != "null" && !refValue.StartsWith("this."))
				{
					refValue = "this."+refValue;
				}
				this.BindingCodeWriter.WriteLine(CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + "." + prop + " = " + refValue + ";");
				return;
			}


			if (simplePropCount > 0)
			{
				this.Writer.WriteLine("");
			}
			bool isSubType = false;
			// ComponentRenderer on PropertyEditor or PropertyEditorPanel writes no attribute at
			// all.
			if (prop == "ComponentRenderer")
			{
				if (val.MetaData.OwningType == "PropertyEditor" || val.MetaData.OwningType == "PropertyEditorPanel")
				{
					isSubType = true;
				}
			}

			if (!isSubType)
			{
				// When the source reference names a library item whose Blazor content is script,
				// the attribute gains a "Script" suffix, so a property Formatter would be written
				// as FormatterScript.
				if (val.SourceRef != null && val.SourceRef.Name != null)
				{
					if (this.Options != null)
					{
						if (this.Options.Library != null)
						{
							if (this.Options.Library.HasItem(val.SourceRef.Name))
							{
								var item = this.Options.Library.GetItem(val.SourceRef.Name);
								var content = item.GetContentForPlatform(CodeGenerationTargetPlatforms.Blazor);
								if (content != null)
								{
									if (content.IsJSContent)
									{
										prop = prop + "Script";
									}
								}
							}
						}
					}
				}

				this.Writer.Write(prop);
				this.Writer.Write("=");
				this.Writer.Write("\"");
				this.Writer.Write(this.GetValueAsString(context, val, true));
				this.Writer.Write("\"");
			}
			// A Name property also produces an @ref attribute holding the camel-cased name value,
			// so Razor captures the component instance in that member.
			if (prop == "Name")
			{
				this.Writer.WriteLine("");
				this.Writer.Write("@ref=\"" + CodeGeneratingComponentRenderer.Camelify(this.GetValueAsString(context, val, true)) + "\"");
			}
		}
		/// <summary>
		/// Qualifies the value with its type, e.g. SpecificType "Orientation" and value Horizontal
		/// give "Orientation.Horizontal"; without metadata only the value text is written.
		/// </summary>
		protected override string GetEnumValue(CodeGenerationItemBuilderPropertyInfo val)
		{
			return (val.MetaData != null ? val.MetaData.SpecificType + "." : "") + (val.Value != null ? val.Value.ToString() : "");
		}
		/// <summary>
		/// Without metadata the value is returned as is and must already be a string, or the cast
		/// throws. Special values are resolved first and stored back into val.Value, so this call
		/// changes the caller's property description.
		/// </summary>
		protected override string GetValueAsString(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
		{
			if (val.MetaData == null)
			{
				return (string)val.Value;
			}
			if (val.Value is CodeGenerationSpecialValue)
			{
				val.Value = this.ResolveSpecialValue(val);
			}
			switch (val.MetaData.KnownType)
			{
				// Geometry becomes an inline Razor expression, e.g. a point at 3, 4 gives "@(new
				// Point(3, 4))".
				case TypeDescriptionWellKnownType.Point:
				case TypeDescriptionWellKnownType.PixelPoint:
					{
						var val2 = (System.Windows.Point)val.Value;
						return "@(new Point(" + val2.X + ", " + val2.Y + "))";
					}
				case TypeDescriptionWellKnownType.Rect:
				case TypeDescriptionWellKnownType.PixelRect:
					{
						var val2 = (System.Windows.Rect)val.Value;
						return "@(new Rect(" + val2.Left + ", " + val2.Top + ", " + val2.Width + ", " + val2.Height + "))";
					}
				case TypeDescriptionWellKnownType.Size:
				case TypeDescriptionWellKnownType.PixelSize:
					{
						var val2 = (System.Windows.Size)val.Value;
						return "@(new Size(" + val2.Width + ", " + val2.Height + "))";
					}
				// Strings become a quoted Razor expression, and bools are written in lower case
				// because bool.ToString gives "True" and "False".
				case TypeDescriptionWellKnownType.Unknown:
					{
						if (val.Value == null)
						{
							return "null";
						}
						if (val.Value is string)
						{
							return "@(\"" + val.Value.ToString() + "\")";
						}
						else if (val.Value is bool)
						{
							if ((bool)val.Value == false)
							{
								return "false";
							}
							else
							{
								return "true";
							}
						}
						return val.Value.ToString();
					}
				default:
					{
						return base.GetValueAsString(context, val, isPascal);
					}
			}
		}
		/// <summary>
		/// Every case returns the wrapped value unchanged, so the special value type has no effect
		/// on the result.
		/// </summary>
		protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
		{
			var csVal = (CodeGenerationSpecialValue)val.Value;
			switch (csVal.Type)
			{
				case CodeGenerationSpecialValueType.Color:
					{
						return csVal.Value;
					}
				case CodeGenerationSpecialValueType.FontFamily:
					{
						return csVal.Value;
					}
				case CodeGenerationSpecialValueType.FontStyles:
					{
						return csVal.Value;
					}
				case CodeGenerationSpecialValueType.FontWeights:
					{
						return csVal.Value;
					}
				default:
					{
						return csVal.Value;
					}
			}
		}
		/// <summary>
		/// Razor form of null, so an attribute evaluates to C# null rather than the text "null".
		/// </summary>
		protected override string GetNullString()
		{
			return "@null";
		}
		protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			return CodeGeneratingComponentRenderer.Camelify(CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name));
		}
		private string ToPropertyName(string name)
		{
			name = name.Replace("-", "_");
			return CodeGeneratingComponentRenderer.Pascalify(name);
		}
		protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			this.TrackBinding(val);
			return CodeGeneratingComponentRenderer.Pascalify(val.SourceRef.Name);
		}
		/// <summary>
		/// A collection emits each builder element in order as a nested element and skips anything
		/// else; any other value is emitted only when it is a single builder, and otherwise nothing
		/// is written.
		/// </summary>
		public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
		{
			if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				var xaml = val.Value as IList;
				if (xaml != null)
				{
					foreach (var item in xaml)
					{
						if (item is CodeGenerationItemBuilder)
						{
							((CodeGenerationItemBuilder)item).Emit(this, false);
						}
					}
				}
			}
			else
			{
				var valueSubItem = val.Value as CodeGenerationItemBuilder;
				if (valueSubItem != null)
				{
					((CodeGenerationItemBuilder)val.Value).Emit(this, false);
				}
			}
		}
		protected override string Prefix
		{
			get
			{
				return "Igb";
			}
		}
	}
}
