/*
 * Writes construction code for a builder tree as a sequence of statements: BeginType declares a
 * variable holding a new instance, EmitProperty assigns each property on it, and EmitSubProperty
 * emits each child first, then attaches it through LastPoppedName by add, arrayOf or plain
 * assignment. Values are rendered as Iga-prefixed constructor and fromString calls. Element
 * references and event handlers go to the binding writers as field declarations, element lookups
 * and assignments, while _boundItems and _imports keep each element field and type import to one
 * emission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
namespace Synetors.Controls.Description
{
	internal class KotlinCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
	{
		/// <summary>
		/// Returns "" for null or NaN, so such a value yields no TimeSpan expression; a boxed value
		/// of any type other than double makes the cast throw. For 250.0 the result is
		/// "TimeSpan.FromMilliseconds(250)".
		/// </summary>
		protected override string TimespanToString(object value)
		{
			if (value == null || Double.IsNaN((double)value))
			{
				return "";
			}
			// The double is written with the invariant culture, so 1.5 always comes out as "1.5".
			return "TimeSpan.FromMilliseconds(" + ((double)value).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
		}
		public override bool IsCodeBehind { get { return true; } }
		/// <summary>
		/// Returns a fresh instance of this same class, since this emitter already writes
		/// code-behind.
		/// </summary>
		protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
		{
			return new KotlinCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
		}
		public override bool UsesCamelProperties { get { return false; } }
		int _numBindings = 0;
		private HashSet<string> _boundItems = new HashSet<string>();
		private HashSet<string> _imports = new HashSet<string>();
		public KotlinCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
		{
		}
		/// <summary>
		/// Joins the elements with ", " in the invariant culture and adds no brackets, so { 1.5, 2
		/// } gives "1.5, 2" and wrapping is left to the caller; a null value gives "null".
		/// </summary>
		protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
		{
			if (val.Value == null)
			{
				return "null";
			}
			var valList = (object[])val.Value;
			var arrayItems = "";
			for (int i = 0; i < valList.Length; i++)
			{
				if (i > 0)
				{
					arrayItems += ", ";
				}
				arrayItems += Convert.ToString(valList[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			return arrayItems;
		}
		public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
		{
			base.BeginType(typeName, originalType, context);
			// Root and non-root elements get the same declaration, e.g. name "chart" and type
			// "Foo" give "var chart = Foo();".
			if (this.IsRoot)
			{
				this.Writer.WriteLine("var " + this.CurrentName + " = " + typeName + "();");
			}
			else
			{
				this.Writer.WriteLine("var " + this.CurrentName + " = " + typeName + "();");
			}

			// On the first visit to an element name a private field of the current type is
			// declared, and its init line looks the element up: by id when it is named, or, for an
			// unnamed root, by a selector made from the type name with "Component" removed and
			// passed through Spinalify. An unnamed non-root element gets the field but no lookup.
			if (!_boundItems.Contains(CurrentName))
			{
				_boundItems.Add(CurrentName);

				if (!_imports.Contains(this.CurrentTypeName))
				{
					_imports.Add(this.CurrentTypeName);
					this.AddTypeImport(this.CurrentTypeName);
				}

				BindingFieldsWriter.WriteLine("private var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ": " + this.CurrentTypeName);
				if (this.HasCurrentName)
				{
					BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = document.getElementById('" + CurrentName + "') as " + this.CurrentTypeName + ";");
				}
				else
				{
					if (this.IsRoot)
					{
						BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = document.querySelector('" + CodeGeneratingComponentRenderer.Spinalify(this.CurrentTypeName.Replace("Component", "")) + "') as " + this.CurrentTypeName + ";");
					}
				}
			}
		}
		/// <summary>
		/// Children are written as separate statements, so there is no nesting or indent to open.
		/// </summary>
		public override void StartSubProperties()
		{
			this.Writer.WriteLine("");
		}
		public override void EndType(string typeName)
		{
			this.Writer.WriteLine("");
			base.EndType(typeName);
		}
		public override void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
		{
			var propName = CodeGeneratingComponentRenderer.Camelify(prop);
			// A Name property without metadata produces nothing.
			if (propName == "name" && val.MetaData == null)
				return;

			// Element references become binding code instead of a direct assignment; as in
			// BeginType, the element's field and lookup are written the first time its name is
			// seen.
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

					BindingFieldsWriter.WriteLine("private var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + ": " + this.CurrentTypeName);
					if (this.HasCurrentName)
					{
						BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = document.getElementById('" + CurrentName + "') as " + this.CurrentTypeName + ";");
					}
					else {
						if (this.IsRoot)
						{
							BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(CurrentName) + " = document.querySelector('" + CodeGeneratingComponentRenderer.Spinalify(this.CurrentTypeName.Replace("Component", "")) + "') as " + this.CurrentTypeName + ";");
						}
					}
				}

				string refValue = CodeGeneratingComponentRenderer.Camelify(this.GetValueAsString(context, val, true));
				if (refValue != "null" && !refValue.StartsWith("this."))
				{
					refValue = "this." + refValue;
				}

				// A hyphenated name cannot follow a dot, so on an element typed "any" it uses
				// index syntax, e.g. el['data-x'] = this.h;. Custom events are attached with
				// addEventListener rather than assigned.
				if (this.CurrentTypeName == "any" && propName.Contains("-"))
				{
					this.BindingCodeWriter.WriteLine(CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + "['" + propName + "'] = " + refValue + ";");
				}
				else if (val.MetaData != null && val.MetaData.IsCustomEvent)
				{
					this.BindingCodeWriter.WriteLine(CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ".addEventListener(\"" + propName + "\", " + refValue + ");");
				}
				else
				{
					this.BindingCodeWriter.WriteLine(CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + "." + propName + " = " + refValue + ";");
				}

				return;
			}

			// Each property after the first starts on a new line.
			if (simplePropCount > 0)
			{
				this.Writer.WriteLine("");
			}

			// The same index-syntax rule applies to plain assignments, e.g. chart['data-x'] =
			// value;.
			if (this.CurrentTypeName == "any" && propName.Contains("-"))
			{
				this.Writer.Write(this.CurrentName + "['" + propName + "']");
			}
			else
			{
				this.Writer.Write(this.CurrentName + "." + CodeGeneratingComponentRenderer.Camelify(propName));
			}

			this.Writer.Write(" = ");
			this.Writer.Write(this.GetValueAsString(context, val, true));
			this.Writer.Write(";");
		}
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
		protected override string GetNullString()
		{
			return "null";
		}
		/// <summary>
		/// A null or empty source name gives "null". Otherwise the handler is returned as
		/// this.name, and unless that name is in _boundItems, a line reassigning it to its bound
		/// form goes to the init code first.
		/// </summary>
		protected override string GetEventReference(CodeGenerationItemBuilderPropertyInfo val)
		{
			if (!string.IsNullOrEmpty(val.SourceRef.Name))
			{
				this.TrackBinding(val);

				if (!_boundItems.Contains(val.SourceRef.Name))
				{
					this.BindingInitCodeWriter.WriteLine("this." + CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name) + " = this." + CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name) + ".bind(this);");
				}

				return "this." + CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name);
			}
			return this.GetNullString();
		}
		protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			return CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name);
		}
		protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			return CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name);
		}
		/// <summary>
		/// Without metadata the value is cast to string and quoted. Special values are resolved
		/// first and stored back into val.Value.
		/// </summary>
		protected override string GetValueAsString(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
		{
			if (val.MetaData == null)
			{
				return "\"" + (string)val.Value + "\"";
			}
			if (val.Value is CodeGenerationSpecialValue)
			{
				val.Value = this.ResolveSpecialValue(val);
			}
			switch (val.MetaData.KnownType)
			{
				// Geometry becomes constructor calls, e.g. a size of 10 by 20 gives "IgaSize(10,
				// 20)".
				case TypeDescriptionWellKnownType.Point:
				case TypeDescriptionWellKnownType.PixelPoint:
					{
						var val2 = (System.Windows.Point)val.Value;
						return "IgaPoint(" + val2.X + ", " + val2.Y + ")";
					}
				case TypeDescriptionWellKnownType.Rect:
				case TypeDescriptionWellKnownType.PixelRect:
					{
						var val2 = (System.Windows.Rect)val.Value;
						return "IgaRect(" + val2.Left + ", " + val2.Top + ", " + val2.Width + ", " + val2.Height + ")";
					}
				case TypeDescriptionWellKnownType.Size:
				case TypeDescriptionWellKnownType.PixelSize:
					{
						var val2 = (System.Windows.Size)val.Value;
						return "IgaSize(" + val2.Width + ", " + val2.Height + ")";
					}
				// bool.ToString gives "True" and "False", so bools are written in lower case
				// explicitly.
				case TypeDescriptionWellKnownType.Unknown:
					{
						if (val.Value == null)
						{
							return "null";
						}
						if (val.Value is string)
						{
							return "\"" + val.Value.ToString() + "\"";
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
				// Color, brush and string values wrap the base class's text, e.g. a base result of
				// red becomes IgaColor.fromString("red").
				case TypeDescriptionWellKnownType.Color:
					{
						return "IgaColor.fromString(\"" + base.GetValueAsString(context, val, isPascal) + "\")";
					}
				case TypeDescriptionWellKnownType.Brush:
					{
						return "IgaBrush.fromString(\"" + base.GetValueAsString(context, val, isPascal) + "\")";
					}
				case TypeDescriptionWellKnownType.String:
					{
						return "\"" + base.GetValueAsString(context, val, isPascal) + "\"";
					}
				case TypeDescriptionWellKnownType.DoubleCollection:
					{
						return "DoubleArray(" + base.GetValueAsString(context, val, isPascal) + ")";
					}
				// Each brush string gets its own fromString call: red and blue give
				// arrayOf<IgaBrush?>(IgaBrush.fromString("red"), IgaBrush.fromString("blue")).
				case TypeDescriptionWellKnownType.BrushCollection:
					{
						return "arrayOf<IgaBrush?>(IgaBrush.fromString(\"" + string.Join("\"), IgaBrush.fromString(\"", base.GetBrushStrings(val, isPascal)) + "\"))";
					}
				case TypeDescriptionWellKnownType.ColorCollection:
					{
						return "arrayOf<IgaColor?>(IgaColor.fromString(\"" + string.Join("\"), IgaColor.fromString(\"", base.GetBrushStrings(val, isPascal)) + "\"))";
					}
				// Collection values are handled by EmitSubProperty, which emits each item, so
				// reaching here throws.
				case TypeDescriptionWellKnownType.Collection:
					{
						throw new NotSupportedException("shouldn't get here");
					}
				default:
					{
						return base.GetValueAsString(context, val, isPascal);
					}
			}
		}
		/// <summary>
		/// Each child is emitted through Emit before it is attached, which relies on LastPoppedName
		/// holding that child's variable name and CurrentName naming the parent again afterwards.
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

							this.Writer.WriteLine(this.CurrentName + "." + prop + ".add(" + this.LastPoppedName + ");");
						}
					}
				}
			}
			else if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Array)
			{
				// The cast throws for a value that is not object[], and a null array writes
				// nothing. Children are collected into one arrayOf call with the trailing comma
				// trimmed, so two children a and b give "parent.Series = arrayOf(a,b);".
				var xaml = (object[])val.Value;
				if (xaml != null)
				{
					var arr = "arrayOf(";

					for (int i = 0; i < xaml.Length; i++)
					{
						var item = xaml[i];
						if (item is CodeGenerationItemBuilder)
						{
							((CodeGenerationItemBuilder)item).Emit(this, false);
							arr = arr + this.LastPoppedName + ",";
						}
					}
					arr = arr.TrimEnd(new char[] { ',' });
					arr += ")";
					this.Writer.WriteLine(this.CurrentName + "." + prop + " = " + arr + ";");
				}
			}
			else
			{
				var valueSubItem = val.Value as CodeGenerationItemBuilder;
				if (valueSubItem != null)
				{
					((CodeGenerationItemBuilder)val.Value).Emit(this, false);
					this.Writer.WriteLine(this.CurrentName + "." + prop + " = " + this.LastPoppedName + ";");
				}
			}
		}
		protected override string Prefix
		{
			get
			{
				return "Iga";
			}
		}
	}
}
