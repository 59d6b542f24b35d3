/*
 * Emits component trees as JSX-style markup through three writers: Writer gets tags and
 * attributes, BindingFieldsWriter gets class members (fields, lazy getters, ref callbacks), and
 * BindingInitCodeWriter gets bind(this) lines. Calls must nest as BeginType, EmitProperty for each
 * attribute, StartSubProperties, EmitSubProperty for children, then EndType. BeginType opens the
 * tag without ">", StartSubProperties closes it and EndType writes the closing tag. A stack of
 * wrapped-component flags follows that nesting, and two name sets make each import and each member
 * declaration happen once per emitter.
 */
#region Using Statements
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
#endregion // Using Statements

namespace Synetors.Controls.Description
{
	internal class ReactMarkupCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
	{
		/// <summary>
		/// Names already declared as component fields. GetEventReference also uses this set to tell
		/// component names from handler methods.
		/// </summary>
		private HashSet<string> _boundItems = new HashSet<string>();
		/// <summary>
		/// Type names already passed to AddTypeImport, shared by component types and enum types.
		/// </summary>
		private HashSet<string> _imports = new HashSet<string>();
		/// <summary>
		/// One entry per open BeginType, popped in EndType, so the top always describes the
		/// innermost component being written.
		/// </summary>
		private Stack<bool> _isWrappedComponents = new Stack<bool>();

		public ReactMarkupCodeGeneratingComponentRendererCodeEmitter( CodeGenerationRendererOptions options, CodeGeneratingRendererResult result ) : base( options, result ) {;}

		public override bool IsCodeBehind
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Generates a lazily built property: a nullable backing field plus a getter that runs
		/// codeBlock on first access, caches the result and then returns the cache. For name
		/// "brush1" this emits a field "_" plus the camelified name, a getter under the camelified
		/// name, and returns the Pascalified name to the caller.
		/// </summary>
		protected override string EmitConvertedCodeField( TypeDescriptionContext context, CodeGenerationItemBuilder item, string codeBlock, string name )
		{
			name = base.EmitConvertedCodeField( context, item, codeBlock, name );

			string fieldType = item.GetPlatformItemType();

			this.BindingFieldsWriter.WriteLine( "private  _" + CodeGeneratingComponentRenderer.Camelify( name ) + ": " + fieldType + " | null = null;" );
			this.BindingFieldsWriter.WriteLine( "public get " + CodeGeneratingComponentRenderer.Camelify( name ) + "(): " + fieldType + " {" );
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine( "if (this._" + CodeGeneratingComponentRenderer.Camelify( name ) + " == null)" );
			this.BindingFieldsWriter.WriteLine( "{" );
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteCode( codeBlock );
			this.BindingFieldsWriter.WriteLine( "this._" + CodeGeneratingComponentRenderer.Camelify( name ) + " = " + name + ";" );
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine( "}" );
			this.BindingFieldsWriter.WriteLine( "return this._" + CodeGeneratingComponentRenderer.Camelify( name ) + ";" );
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine( "}" );

			return CodeGeneratingComponentRenderer.Pascalify( name );
		}

		protected override string EmitConvertedCodeFieldFromArray( CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context, List<CodeGenerationItemBuilder> items, List<string> codeBlocks, string name )
		{
			name = base.EmitConvertedCodeFieldFromArray( val, context, items, codeBlocks, name );

			// Element type comes from the first item. With no items it falls back to the property
			// metadata, so an empty array still gets a typed declaration.
			string itemType = null;

			if ( items.Count > 0 )
			{
				itemType = items[ 0 ].GetPlatformItemType() + "[]";
			}
			else
			{
				string itemTypeName = val.MetaData.SpecificExternalType;
				itemType = CodeGenerationItemBuilder.GetItemTypeHelper( this.Result.Platform, itemTypeName, context, this.ComponentPrefix, this.ComponentSuffix ) + "[]";
			}

			this.BindingFieldsWriter.WriteLine( "private _" + CodeGeneratingComponentRenderer.Camelify( name ) + ": " + itemType + " | null = null;" );
			this.BindingFieldsWriter.WriteLine( "public get " + CodeGeneratingComponentRenderer.Camelify( name ) + "(): " + itemType + " {" );
			this.BindingFieldsWriter.IncreaseIndent();
			this.BindingFieldsWriter.WriteLine( "if (this._" + CodeGeneratingComponentRenderer.Camelify( name ) + " == null)" );
			this.BindingFieldsWriter.WriteLine( "{" );
			this.BindingFieldsWriter.IncreaseIndent();

			// The getter builds the array at runtime. codeBlocks must line up with items index by
			// index, because block i is expected to declare the variable named by item i's
			// SuggestedRootName before it is pushed.
			this.BindingFieldsWriter.WriteCode( "let " + name + ": " + itemType + " = [];" );
			for ( int i = 0; i < items.Count; i++ )
			{
				this.BindingFieldsWriter.WriteCode( codeBlocks[ i ] );
				this.BindingFieldsWriter.WriteCode( name + ".push(" + items[ i ].SuggestedRootName + ")" );
			}

			this.BindingFieldsWriter.WriteLine( "this._" + CodeGeneratingComponentRenderer.Camelify( name ) + " = " + name + ";" );
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine( "}" );
			this.BindingFieldsWriter.WriteLine( "return this._" + CodeGeneratingComponentRenderer.Camelify( name ) + ";" );
			this.BindingFieldsWriter.DecreaseIndent();
			this.BindingFieldsWriter.WriteLine( "}" );

			return CodeGeneratingComponentRenderer.Pascalify( name );
		}

		protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter( CodeGenerationRendererOptions options, CodeGeneratingRendererResult result )
		{
			return new ReactCodeBehindCodeGeneratingComponentRendererCodeEmitter( options, result );
		}

		/// <summary>
		/// Value must be an object array. A null value becomes the JSX expression {null}.
		/// </summary>
		protected override string GetArrayLiteral( TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val )
		{
			if ( val.Value == null )
			{
				return "{null}";
			}

			// Double collections become a bare comma list with no brackets, using invariant
			// culture so decimals keep a dot. For example, {1, 2.5} gives "1, 2.5".
			if ( val.MetaData != null && val.MetaData.KnownType == TypeDescriptionWellKnownType.DoubleCollection )
			{
				Object[] vals = ( Object[] )val.Value;

				string tempStrBinding = "";

				for ( int j = 0; j < vals.Length; j++ )
				{
					if ( j > 0 )
					{
						tempStrBinding += ", ";
					}

					tempStrBinding += Convert.ToString( vals[ j ], CultureInfo.InvariantCulture );
				}

				return tempStrBinding;
			}

			Object[] valz = ( Object[] )val.Value;

			var sb = "[";

			for ( int j = 0; j < valz.Length; j++ )
			{
				if ( j > 0 )
				{
					sb += ", ";
				}

				// Other arrays get brackets. Elements are left unquoted only when the external
				// type is int or double and are quoted otherwise, so {"a","b"} gives ["a", "b"]
				// with quotes.
				if ( val.MetaData != null )
				{
					if ( val.MetaData.SpecificExternalType == "int" || val.MetaData.SpecificExternalType == "double" )
					{
						sb += Convert.ToString( valz[ j ], CultureInfo.InvariantCulture );
						continue;
					}
				}

				sb += "\"" + valz[ j ].ToString() + "\"";
			}

			sb += "]";

			return sb;
		}

		/// <summary>
		/// String-union properties emit the camelified literal. Regular enums emit "Type.Value" and
		/// import their type once. Anything else is left to the base class.
		/// </summary>
		protected override string GetEnumValue( CodeGenerationItemBuilderPropertyInfo val )
		{
			if (this.MustUseStringUnion(val) )
				return CodeGeneratingComponentRenderer.SmartCamelify(val.Value.ToString());

			if (this.IsRegularEnum( val ) )
			{
				if (!this._imports.Contains(val.MetaData.SpecificType) )
				{
					this._imports.Add(val.MetaData.SpecificType);
					// The import name may carry a ":package" suffix that
					// WebImportsHalper.CollectImportsOverride later splits off.
					var importName = WebImportsHalper.GetNameWithPackageOverride(val,this.Result);
					this.AddTypeImport( importName);
				}

				return (val.MetaData != null ? val.MetaData.SpecificType + "." : "") + (val.Value != null ? val.Value.ToString() : "");
			}
			return base.GetEnumValue( val );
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
				return "Igr";
			}
		}

		#region Fields

		/// <summary>
		/// Peek on an empty stack throws, so this is only valid between BeginType and EndType.
		/// </summary>
		protected bool IsWrappedComponent
		{
			get
			{
				return this._isWrappedComponents.Peek();
			}
		}

		#endregion

		#region Write Methods

		public override void BeginType( string typeName, string originalType, TypeDescriptionContext context )
		{
			// Pushed before anything else, so IsWrappedComponent reflects this type for the whole
			// emission of its tag.
			this._isWrappedComponents.Push( GetIsWrappedComponent( originalType, context ) );
			base.BeginType( typeName, originalType, context );

			this.Writer.WriteLine( "<" + this.ToMarkupName( typeName ) ?? "" );
			this.Writer.IncreaseIndent(); // we do this, so that the attributes are indented relative to the tag name

			if (!this._imports.Contains( this.CurrentTypeName))
			{
				this._imports.Add( this.CurrentTypeName );
				this.AddTypeImport( this.CurrentTypeName );
				
			}
			// Each distinct CurrentName gets one field. A second component with the same name
			// reuses the first declaration.
			if (!this._boundItems.Contains( this.CurrentName))
			{
				this._boundItems.Add( this.CurrentName );
				 
				this.BindingFieldsWriter.WriteLine( "private " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ": " + this.CurrentTypeName );
				// Only the root gets a ref callback method, bound in the init code. EmitProperty
				// pairs it with a ref={this.<name>Ref} attribute.
				if ( this.IsRoot )
				{
					this.BindingFieldsWriter.WriteLine( "private " + CodeGeneratingComponentRenderer.Camelify( this.CurrentName ) + "Ref(r: " + this.CurrentTypeName + ") {" );
					this.BindingFieldsWriter.IncreaseIndent();
					this.BindingFieldsWriter.WriteLine( "this." + CodeGeneratingComponentRenderer.Camelify( this.CurrentName ) + " = r;" );
					this.BindingFieldsWriter.WriteLine( "this.setState({});" ); //We need to redo this to rebind the properties to sources.
					this.BindingFieldsWriter.DecreaseIndent();
					this.BindingFieldsWriter.WriteLine( "}" );
					this.BindingInitCodeWriter.WriteLine( "this." + CodeGeneratingComponentRenderer.Camelify( this.CurrentName ) + "Ref = this." + CodeGeneratingComponentRenderer.Camelify( this.CurrentName ) + "Ref.bind(this);" );
				}
			}
		
		}
		/// <summary>
		/// A type counts as wrapped when its metadata carries "__tagNameWC". A null type name is
		/// looked up as an empty string.
		/// </summary>
		private bool GetIsWrappedComponent( string typeName, TypeDescriptionContext context )
		{
			Object poObj = context.GetMetadata( typeName ?? "", "__tagNameWC" );
			if (poObj != null)
				return true;
			return false;
		}
		/// <summary>
		/// An enum is regular only when it is an exported type, its external type is string, and
		/// its owning type is a wrapped component.
		/// </summary>
		private bool IsRegularEnum( CodeGenerationItemBuilderPropertyInfo val )
		{
			return val.MetaData != null && val.MetaData.KnownType == TypeDescriptionWellKnownType.ExportedType &&
				val.MetaData.SpecificExternalType == "string" && this.GetIsWrappedComponent(val.MetaData.OwningType, val.MetaData.OwningContext);
		}

		/// <summary>
		/// Drops a trailing "Component" before Pascalifying, so "DataChartComponent" is written as
		/// "DataChart".
		/// </summary>
		private string ToMarkupName([System.Runtime.CompilerServices.MutableParameterAttribute] string typeName )
		{
			if ( typeName.EndsWith( "Component" ) )
				typeName = typeName.Substring( 0, typeName.Length - "Component".Length );
			return CodeGeneratingComponentRenderer.Pascalify( typeName );
		}

		/// <summary>
		/// True only when the property lists string-union platforms and one of them matches
		/// PlatformLower, compared case-insensitively on the list side.
		/// </summary>
		private bool MustUseStringUnion(CodeGenerationItemBuilderPropertyInfo val)
		{
			if ( !val.MetaData.OwningContext.HasStringUnionPlatforms( val.MetaData.OwningType, val.MetaData.PropertyName ) )
				return false;
			foreach ( var platform in val.MetaData.OwningContext.GetStringUnionPlatforms( val.MetaData.OwningType, val.MetaData.PropertyName ) )
				if ( platform.ToLower() == this.PlatformLower )
					return true;
			return false;
		}

		public override void StartSubProperties()
		{
			// A nested, unnamed, non-wrapped component still needs a name attribute, so one is
			// generated from its type name.
			if (!this.IsRoot && !this.HasCurrentName && !this.IsWrappedComponent )
			{
				var name = this.GetAnonName();
				
				this.Writer.WriteLine("" );
				this.Writer.WriteLine("name=\"" + name + "\"" );
			}
			// Undoes the attribute indent from BeginType, closes the start tag, then indents again
			// for child elements. EndType removes that second indent.
			this.Writer.DecreaseIndent();
			

			this.Writer.WriteLine(">" + "" );
			this.Writer.IncreaseIndent();
			
		}

		private string GetAnonName()
		{
			// Removes every occurrence of Prefix and "Component" from the type name before
			// camelifying. For example, "IgrDataChartComponent" becomes the camelified form of
			// "DataChart" before Result.Decollide is applied.
			var name = CodeGeneratingComponentRenderer.Camelify( this.CurrentTypeName.Replace( this.Prefix, "" ).Replace( "Component", "" ) );
			name = this.Result.Decollide( name );
			return name;
		}


		protected override string GetEventReference( CodeGenerationItemBuilderPropertyInfo val )
		{
			// A named source that is not a component field is treated as a handler method, and its
			// bind(this) line is added to the init code. The return is "this.<name>", or "null"
			// when there is no name.
			if ( !string.IsNullOrEmpty( val.SourceRef.Name ) )
			{
				this.TrackBinding( val );
				if ( !_boundItems.Contains( val.SourceRef.Name ) )
				{
					this.BindingInitCodeWriter.WriteLine( "this." + CodeGeneratingComponentRenderer.Camelify( val.SourceRef.Name ) + " = this." + CodeGeneratingComponentRenderer.Camelify( val.SourceRef.Name ) + ".bind(this);" );
				}
				return "this." + CodeGeneratingComponentRenderer.Camelify( val.SourceRef.Name );
			}

			return this.GetNullString();
		}

		public override void EndType( string typeName )
		{
			this.Writer.DecreaseIndent();
			this.Writer.WriteLine( "</" + this.ToMarkupName( typeName ) + ">" );
			base.EndType( typeName );
			// Popped last, after base.EndType, so the flag stays valid for anything the base does
			// while closing the type.
			this._isWrappedComponents.Pop();
		}

		/// <summary>
		/// For wrapped components in the "grids" package, "name" is emitted only for a named root.
		/// For example, a root named component returns false, while any nested component returns
		/// true.
		/// </summary>
		public override bool ShouldSkipEmitProperty( string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context )
		{
			////When reusing control add name attribute
			if ( this.IsWrappedComponent && prop.ToLower() == "name" && this.PackageName == "grids")
			{
				return !this.HasCurrentName || !this.IsRoot;
			}
			return base.ShouldSkipEmitProperty( prop, val, context );
		}

		public override void EmitProperty( int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context )
		{
			string camelPropertyName = CodeGeneratingComponentRenderer.Camelify( prop );
			string newValue = this.GetValueAsString( context, val, true );
			// Events on wrapped components are renamed with an "on" prefix. For example,
			// "seriesClick" becomes "onSeriesClick".
			bool isWrappedComponent = val.MetaData != null && this.GetIsWrappedComponent( val.MetaData.OwningType, context );
			if ( isWrappedComponent && val.MetaData.KnownType == TypeDescriptionWellKnownType.EventRef )
				camelPropertyName = "on" + CodeGeneratingComponentRenderer.Pascalify( camelPropertyName );
			////Do we have a ref attribute and this is the reference property.
			if ( val.MetaData != null && context.HasNameBinding( val.MetaData.OwningType, CodeGeneratingComponentRenderer.Pascalify(val.MetaData.PropertyName)) && this.IsBinding( context, val ) )
			{
				this.TrackBinding( val );
				//move to next line for the first property
				if ( simplePropCount > 0 )
				{
					this.Writer.WriteLine( "" );
				}

				if ( val.SourceRef == null || val.SourceRef.Name == null )
				{
					//Null out the name.
					this.Writer.Write( camelPropertyName + "Name=" + "{null}" );
				}
				else
				{
					//there is a name that was defined
					this.Writer.Write( camelPropertyName + "Name" + "=" + "\"" + val.SourceRef.Name + "\"" );
				}
				return;
			}

			//// The root component's name is emitted as a ref instead of an attribute.
			if ( camelPropertyName != "name" || !this.IsRoot )
			{
				// The && binds tighter than ||, so arrays always count as typed. Booleans,
				// numbers, pixels and regular enums count as typed only on wrapped components.
				var arrayCheck = val.MetaData != null && val.MetaData.KnownType == TypeDescriptionWellKnownType.Array;
				var isBool = val.MetaData != null && val.MetaData.KnownType == TypeDescriptionWellKnownType.Boolean;
				var isNumber = val.MetaData != null && (val.MetaData.KnownType == TypeDescriptionWellKnownType.Number || val.MetaData.KnownType == TypeDescriptionWellKnownType.Pixel);
				var isEnum = val.MetaData != null && !this.MustUseStringUnion( val ) && this.IsRegularEnum(val);
				var hasTypescriptType = arrayCheck || isWrappedComponent && ( isBool || isNumber || isEnum );

				// Bound values become {this.<source>} unless already prefixed or null. Typed
				// values are wrapped in braces. Everything else is quoted. For example, a wrapped
				// boolean writes visible={true} and a plain one writes visible="true".
				if ( this.IsBinding( context, val ) )
				{
					this.TrackBinding( val );
					var sourceName = CodeGeneratingComponentRenderer.Camelify( newValue );
					if ( sourceName != "null" && !sourceName.StartsWith( "this." ) )
						sourceName = "this." + sourceName;
					newValue = "{" + sourceName + "}";
				}
				else if ( hasTypescriptType )
					newValue = "{" + newValue + "}";

				//move to next line for the first property
				if ( simplePropCount > 0 )
				{
					this.Writer.WriteLine( "" );
				}

				this.Writer.Write( camelPropertyName );
				this.Writer.Write( "=" );
				if (!this.IsBinding( context, val ) && !hasTypescriptType )
					this.Writer.Write("\"" );
				this.Writer.Write( newValue );
				if (!this.IsBinding( context, val ) && !hasTypescriptType  )
					this.Writer.Write("\"" );


				// Only the local count changes. The caller's count is not affected.
				simplePropCount++;
			}

			// The root's name becomes a ref to the callback method declared in BeginType instead
			// of a name attribute.
			if (camelPropertyName == "name" && this.IsRoot)
			{
				//move to next line for the first property
				if ( simplePropCount > 0 )
				{
					this.Writer.WriteLine( "" );
				}
				this.Writer.Write( "ref={this." + CodeGeneratingComponentRenderer.Camelify( this.GetValueAsString( context, val, true ) ) + "Ref}" );
			}
		}

		/// <summary>
		/// Value must be a CodeGenerationSpecialValue. Every special value type resolves to its raw
		/// Value unchanged.
		/// </summary>
		protected override object ResolveSpecialValue( CodeGenerationItemBuilderPropertyInfo val )
		{
			CodeGenerationSpecialValue csv = ( CodeGenerationSpecialValue )val.Value;

			switch ( csv.Type )
			{
				case CodeGenerationSpecialValueType.Color:
					return csv.Value;
				case CodeGenerationSpecialValueType.FontFamily:
					return csv.Value;
				case CodeGenerationSpecialValueType.FontStyles:
					return csv.Value;
				case CodeGenerationSpecialValueType.FontWeights:
					return csv.Value;
			}
			return csv.Value;
		}

		protected override string GetNullString()
		{
			return "null";
		}

		protected override string GetElementBinding( CodeGenerationItemBuilderPropertyInfo val )
		{
			return "this." + CodeGeneratingComponentRenderer.Camelify( val.SourceRef.Name );
		}

		protected override string GetRefBinding( CodeGenerationItemBuilderPropertyInfo val )
		{
			return "this." + CodeGeneratingComponentRenderer.Camelify( val.SourceRef.Name );
		}


		/// <summary>
		/// Collections emit each element that is an item builder as nested markup through this same
		/// emitter, skipping other elements. A single builder value is emitted the same way, and
		/// any other value writes nothing.
		/// </summary>
		public override void EmitSubProperty( int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context )
		{
			if ( val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				IList list = val.Value as IList;
				if ( list != null )
				{
					foreach ( var item in list )
					{
						if ( item is CodeGenerationItemBuilder )
							( ( CodeGenerationItemBuilder )item ).Emit( this, false );
					}
				}
			}
			else if ( val.Value is CodeGenerationItemBuilder )
			{
				( ( CodeGenerationItemBuilder )val.Value ).Emit( this, false );
			}
		}

		#endregion // Write Methods

		/// <summary>
		/// Same two-step import resolution as the code-behind emitter, with this class's "Igr"
		/// prefix.
		/// </summary>
		protected override void CollectImportsOverride( TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports )
		{
			base.CollectImportsOverride( context, importedTypes, imports );
			WebImportsHalper.CollectImportsOverride( this.Result, this.PlatformLower, this.PackageName, this.Prefix, context, importedTypes, imports );
		}
	}
}
