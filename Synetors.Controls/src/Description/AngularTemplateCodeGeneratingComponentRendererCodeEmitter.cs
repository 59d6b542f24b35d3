/*
 * Writes Angular template markup for a component tree, and at the same time writes TypeScript
 * class members through BindingFieldsWriter. BeginType opens an element tag, EmitProperty appends
 * attributes, StartSubProperties closes the opening tag, EmitSubProperty emits child builders as
 * nested elements through this same emitter, and EndType writes the closing tag. Bound values use
 * Angular syntax: parentheses for events and square brackets for everything else. Converted code
 * values become lazily built getters. Two sets persist across calls, so each named element gets
 * one @ViewChild field and each type is imported once.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	internal class AngularTemplateCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
	{
		public override bool IsCodeBehind
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Takes the final name from the base, then writes a nullable private backing field and a
		/// getter that runs codeBlock on first access, caches the value and returns it. The
		/// camel-cased name is returned so the template binds to the getter rather than to the raw
		/// variable.
		/// </summary>
		protected override string EmitConvertedCodeField(TypeDescriptionContext context, CodeGenerationItemBuilder item, string codeBlock, string name)
		{
			name = base.EmitConvertedCodeField(context, item, codeBlock, name);

			var typeName = item.GetPlatformItemType();

			this.BindingFieldsWriter.WriteLine("private  _" + CodeGeneratingComponentRenderer.Camelify(name) + ": " + typeName + " | null = null;");
			this.BindingFieldsWriter.WriteLine("public get " + CodeGeneratingComponentRenderer.Camelify(name) + "(): " + typeName + " {");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("if (this._" + CodeGeneratingComponentRenderer.Camelify(name) + " == null)");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			// The line after this assigns from the raw name, so codeBlock must declare a variable
			// with exactly that name.
			this.BindingFieldsWriter.WriteCode(codeBlock);
			this.BindingFieldsWriter.WriteLine("this._" + CodeGeneratingComponentRenderer.Camelify(name) + " = " + name + ";");
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");
			this.BindingFieldsWriter.WriteLine("return this._" + CodeGeneratingComponentRenderer.Camelify(name) + ";");
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			return CodeGeneratingComponentRenderer.Camelify(name);
		}

		protected override string EmitConvertedCodeFieldFromArray(CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context, List<CodeGenerationItemBuilder> items, List<string> codeBlocks, string name)
		{
			name = base.EmitConvertedCodeFieldFromArray(val, context, items, codeBlocks, name);

			string typeName = null;
			// The element type comes from the first item. An empty list takes it from the
			// metadata's SpecificExternalType instead, so a typed empty array is still declared.
			if (items.Count > 0)
			{
				typeName = items[0].GetPlatformItemType() + "[]";
			}
			else
			{
				string baseTypeName = val.MetaData.SpecificExternalType;
				typeName = CodeGenerationItemBuilder.GetItemTypeHelper(this.Result.Platform, baseTypeName, context, this.ComponentPrefix, this.ComponentSuffix) + "[]";
			}


			this.BindingFieldsWriter.WriteLine("private _" + CodeGeneratingComponentRenderer.Camelify(name) + ": " + typeName + " | null = null;");
			this.BindingFieldsWriter.WriteLine("public get " + CodeGeneratingComponentRenderer.Camelify(name) + "(): " + typeName + " {");
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine("if (this._" + CodeGeneratingComponentRenderer.Camelify(name) + " == null)");
			this.BindingFieldsWriter.WriteLine("{");
			this.BindingFieldsWriter.IncreaseIndent();
			// The array is declared, pushed to and assigned from under the raw name.
			this.BindingFieldsWriter.WriteCode("let " + name + ": " + typeName  + " = [];");
			// codeBlocks is read by the same index as items, so it needs at least items.Count
			// entries. Each block builds one item, which is then pushed by its SuggestedRootName.
			for (int i = 0; i < items.Count; i++)
			{
				this.BindingFieldsWriter.WriteCode(codeBlocks[i]);
				this.BindingFieldsWriter.WriteCode(name + ".push(" + items[i].SuggestedRootName + ")");
			}
			this.BindingFieldsWriter.WriteLine("this._" + CodeGeneratingComponentRenderer.Camelify(name) + " = " + name + ";");
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");
			this.BindingFieldsWriter.WriteLine("return this._" + CodeGeneratingComponentRenderer.Camelify(name) + ";");
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine("}");

			// Like EmitConvertedCodeField, this returns the camel-cased getter name.
			return CodeGeneratingComponentRenderer.Camelify(name);
		}

		protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
		{
			return new AngularCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
		}

		private HashSet<string> _boundItems = new HashSet<string>();
		private HashSet<string> _imports = new HashSet<string>();
		public AngularTemplateCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
		{
		}

		protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
		{
			// A null value gives the literal "null". Any other value is cast to object[], which
			// throws for other types. The items are joined with ", " using the invariant culture,
			// so {1.5, 2} gives "1.5, 2" in any locale, without brackets.
			if (val.Value == null)
			{
				return "null";
			}
			else
			{
				var list = (object[])val.Value;
				string str = "";
				for (int i = 0; i < list.Length; i++)
				{
					if (i > 0)
					{
						str += ", ";
					}
					str += Convert.ToString(list[i], System.Globalization.CultureInfo.InvariantCulture);
				}
				return str;
			}
		}

		protected override bool UseRgba
		{
			get
			{
				return true;
			}
		}

		protected override string Prefix
		{
			get
			{
				return "Igx";
			}
		}
		public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
		{
			base.BeginType(typeName, originalType, context);
			// The tag is left open without ">", so EmitProperty can keep appending attributes
			// until StartSubProperties closes it.
			this.Writer.WriteLine("<" + ToMarkupName(typeName) ?? "");


			// The @ViewChild query uses the camel-cased name, which matches the "#" reference that
			// EmitProperty writes for a "name" attribute.
			if (!this._boundItems.Contains(this.CurrentName))
			{
				this._boundItems.Add(this.CurrentName);
				if (!this._imports.Contains(this.CurrentTypeName))
				{
					this._imports.Add(this.CurrentTypeName);
					this.AddTypeImport(this.CurrentTypeName);
				}
				this.BindingFieldsWriter.WriteLine("@ViewChild(\"" + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + "\", { static: true } )");
				this.BindingFieldsWriter.WriteLine("private " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ": " + this.CurrentTypeName);
			}
		}

		protected override void CollectImportsOverride(TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports)
		{
			base.CollectImportsOverride(context, importedTypes, imports);

			WebImportsHalper.CollectImportsOverride(this.Result
				, this.PlatformLower
				, this.PackageName
				, this.Prefix
				, context
				, importedTypes
				, imports
			);
		}

		/// <summary>
		/// Drops a trailing "Component" before spinal-casing. For example, "IgxGridComponent"
		/// passes "IgxGrid" to Spinalify.
		/// </summary>
		private string ToMarkupName(string typeName)
		{
			if (typeName.EndsWith("Component"))
			{
				typeName = typeName.Substring(0, typeName.Length - "Component".Length);
			}
			return CodeGeneratingComponentRenderer.Spinalify(typeName);
		}

		public override void StartSubProperties()
		{
			// This closes the tag that BeginType left open. The DecreaseIndent in EndType undoes
			// the indent added here.
			this.Writer.WriteLine(">");
			this.Writer.IncreaseIndent();
		}

		public override void EndType(string typeName)
		{
			this.Writer.DecreaseIndent();
			this.Writer.WriteLine("</" + this.ToMarkupName(typeName) + ">");
			base.EndType(typeName);
		}

		public override void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
		{
			var propName = CodeGeneratingComponentRenderer.Camelify(prop);
			// A binding is recorded before its attribute name is wrapped: "(x)" for an event
			// binding and "[x]" for a property binding.
			if (this.IsBinding(context, val))
			{
				this.TrackBinding(val);

				if (this.IsEventBinding(val))
				{
					propName = "(" + propName + ")";
				} else
				{
					propName = "[" + propName + "]";
				}
			}

			// Every attribute after the first starts on a new line.
			if (simplePropCount > 0)
			{
				this.Writer.WriteLine("");
			}
			this.Writer.Write(propName);
			this.Writer.Write("=");
			this.Writer.Write("\"");
			this.Writer.Write(this.GetValueAsString(context, val, true));
			this.Writer.Write("\"");
			// This only matches an unbound "name", because a bound one has brackets by now. It
			// also writes a "#" template reference from the camel-cased value, which the
			// @ViewChild lookup from BeginType relies on.
			if (propName == "name")
			{
				this.Writer.WriteLine("");
				this.Writer.Write("#" + CodeGeneratingComponentRenderer.Camelify(this.GetValueAsString(context, val, true)));
			}
		}

		protected override string GetEventReference(CodeGenerationItemBuilderPropertyInfo val)
		{
			// A named source records the binding and calls the camel-cased handler with Angular's
			// $event. With no name, the result is "null".
			if (!String.IsNullOrEmpty(val.SourceRef.Name))
			{
				this.TrackBinding(val);

				return "this." + CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name) + "($event)";
			} else
			{
				return this.GetNullString();
			}
		}

		protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
		{
			// Value must be a CodeGenerationSpecialValue, or the cast throws. Every listed type,
			// and any other type, returns its raw Value unchanged.
			var specialVal = (CodeGenerationSpecialValue)val.Value;
			switch (specialVal.Type)
			{
				case CodeGenerationSpecialValueType.Color:
					return specialVal.Value;
				case CodeGenerationSpecialValueType.FontFamily:
					return specialVal.Value;
				case CodeGenerationSpecialValueType.FontStyles:
					return specialVal.Value;
				case CodeGenerationSpecialValueType.FontWeights:
					return specialVal.Value;
			}

			return specialVal.Value;
		}

		protected override string GetNullString()
		{
			return "null";
		}

		protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			return CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name);
		}

		protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
		{
			return CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name);
		}

		public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
		{
			// Each element of a collection that is a CodeGenerationItemBuilder is emitted as a
			// nested element, and other elements are skipped. A value that is not a collection is
			// emitted only if it is itself a builder.
			if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				var list = val.Value as System.Collections.IList;
				if (list != null)
				{
					foreach (var item in list)
					{
						if (item is CodeGenerationItemBuilder)
						{
							((CodeGenerationItemBuilder)item).Emit(this, false);
						}
					}
				}
			} else
			{
				if (val.Value is CodeGenerationItemBuilder)
				{
					((CodeGenerationItemBuilder)val.Value).Emit(this, false);
				}
			}
		}
	}
}
