/*
 * Turns a component description tree into TypeScript code-behind statements that build each
 * component as a variable, set its properties and attach its children. For each component,
 * BeginType declares the variable and, once per name, a private field plus a lookup line.
 * EmitProperty then either writes an inline assignment or sends element references to the binding
 * writers. EmitSubProperty recurses into child builders and attaches each finished child through
 * LastPoppedName. The sets _boundItems and _imports are shared across these methods, so a name
 * gets one field and a type one import no matter which path meets it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Base emitter for web code-behind: builds each component as a TypeScript variable, assigns
    /// its properties, and attaches child objects and collections.
    /// </summary>
    internal abstract class WebCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        /// <summary>
        /// MetaData must be non-null here because it is dereferenced at once; each listed platform
        /// name is lowercased before it is compared with PlatformLower.
        /// </summary>
        private bool MustUseStringUnion(CodeGenerationItemBuilderPropertyInfo val)
        {
            // Without a list for this owner and property the answer is false, and
            // GetStringUnionPlatforms is never called.
            if (!val.MetaData.OwningContext.HasStringUnionPlatforms(val.MetaData.OwningType, val.MetaData.PropertyName))
                return false;

            var stringUnionPlatforms = val.MetaData.OwningContext.GetStringUnionPlatforms(val.MetaData.OwningType, val.MetaData.PropertyName);
            foreach (var platformName in stringUnionPlatforms)
            {
                if (platformName.ToLower() == this.PlatformLower)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// String-union properties become quoted literals; other enums become Type.Member, and the
        /// type is imported once per SpecificType, tracked in _imports.
        /// </summary>
        protected override string GetEnumValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (MustUseStringUnion(val))
            {
                // The quotes make the camel-cased member a TypeScript string literal rather than
                // an enum access.
                return "\"" + SmartCamelify(val.Value.ToString()) + "\"";
            }
            // _imports is also filled by BeginType and EmitProperty with component type names, so
            // a name imported by any of these paths is not imported again.
            if (!_imports.Contains(val.MetaData.SpecificType))
            {
                _imports.Add(val.MetaData.SpecificType);
                // The set is keyed by SpecificType, but the import added is the name from
                // WebImportsHalper, which may apply a package override.
                var platformTypeName = WebImportsHalper.GetNameWithPackageOverride(val, this.Result);
                AddTypeImport(platformTypeName);
            }
            // For example SpecificType "Orientation" with value Horizontal gives
            // "Orientation.Horizontal".
            return 
                (val.MetaData != null ? val.MetaData.SpecificType + "." : "") + 
                (val.Value != null ? val.Value.ToString() : "");
        }

        /// <summary>
        /// Unlike the markup version this returns a TypeScript array literal, for example {1, 2}
        /// becomes "[1, 2]".
        /// </summary>
        protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
                return "null";
            // The direct cast requires an object[]; a value-type array such as double[] is not one
            // and throws InvalidCastException.
            var arr = (object[])val.Value;
            var str = "[";
            for (var i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                    str += ", ";
                // The invariant culture keeps the decimal point fixed, so 1.5 is written "1.5" on
                // any machine.
                str += Convert.ToString(arr[i], CultureInfo.InvariantCulture);
            }
            return str + "]";
        }

        protected override bool UseRgba { get { return true; } }

        /// <summary>
        /// Names of components that already have a private field and a lookup line.
        /// </summary>
        private HashSet<string> _boundItems = new HashSet<string>();
        /// <summary>
        /// Type names already passed to AddTypeImport, holding both component and enum type names.
        /// </summary>
        private HashSet<string> _imports = new HashSet<string>();
        private int _numBindings = 0;

        public override bool IsCodeBehind { get { return true; } }

        public WebCodeBehindCodeGeneratingComponentRendererCodeEmitter(
            CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : base(options, result)
        {
        }

        /// <summary>
        /// base.BeginType runs first; the lines below then read CurrentName, CurrentTypeName and
        /// IsRoot.
        /// </summary>
        public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
        {
            base.BeginType(typeName, originalType, context);

            // Plain types are written as casted object literals because they have no constructor;
            // other types are created with new.
            if (IsPlainType(originalType, context))
            {
                if (IsRoot)
                {
                    // For example typeName "IgcFoo" and name "foo1" give "var foo1: IgcFoo = {} as
                    // IgcFoo;".
                    Writer.WriteLine("var " + CurrentName + ": " + typeName + " = {} as " + typeName + ";");
                }
                else
                {
                    Writer.WriteLine("var " + CurrentName + ": " + typeName + " = {} as " + typeName + ";");
                }
            }
            else
            {
                if (IsRoot)
                {
                    // For example "var grid1 = new IgcGrid();".
                    Writer.WriteLine("var " + CurrentName + " = " + "new " + typeName + "();");
                }
                else
                {
                    Writer.WriteLine("var " + CurrentName + " = " + "new " + typeName + "();");
                }
            }

            // Registration happens once per CurrentName, so a component met again later in
            // EmitProperty does not get a second field.
            if (!_boundItems.Contains(CurrentName))
            {
                _boundItems.Add(CurrentName);
                if (!_imports.Contains(CurrentTypeName))
                {
                    _imports.Add(CurrentTypeName);
                    AddTypeImport(CurrentTypeName);
                }
                // For example "private grid1: IgcGridComponent", using the camel-cased name as the
                // field.
                BindingFieldsWriter.WriteLine("private " + Camelify(CurrentName) + ": " + CurrentTypeName);

                // Same lookup rule as the markup emitter: unnamed non-root elements get a field
                // but no init line.
                if (!HasCurrentName)
                {
                    if (IsRoot)
                    {
                        // Replace removes every "Component" in the type name, not only a trailing
                        // one as ToMarkupName does.
                        BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.querySelector('" + Spinalify(CurrentTypeName.Replace("Component", "")) + "') as " + CurrentTypeName + ";");
                    }
                }
                else
                {
                    // The variable and field use the camel-cased name, but the id passed to
                    // getElementById is CurrentName unchanged.
                    BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.getElementById" + "('" + CurrentName + "') as " + CurrentTypeName + ";");
                }
            }
        }

        /// <summary>
        /// Only a trailing "Component" is removed before spinal-casing.
        /// </summary>
        private string ToMarkupName(string typeName)
        {
            if (typeName.EndsWith("Component"))
            {
                typeName = typeName.Substring(0, typeName.Length - "Component".Length);
            }

            return Spinalify(typeName);
        }

        public override void StartSubProperties()
        {
            // Code-behind has no tag to close; only a blank separator line is written.
            Writer.WriteLine("");
        }

        /// <summary>
        /// Nothing is written, because the statements for children need no closing counterpart.
        /// </summary>
        public override void EndSubProperties(int subPropCount)
        {
        }

        /// <summary>
        /// The blank line separating this component's statements from the next block is written
        /// before base.EndType runs.
        /// </summary>
        public override void EndType(string typeName)
        {
            Writer.WriteLine("");
            base.EndType(typeName);
        }

        /// <summary>
        /// Handles one simple property of the current component, writing either to Writer or to the
        /// binding writers.
        /// </summary>
        public override void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            string propCameled = Camelify(prop);

            // A name entry without metadata is only the markup id, so it is skipped here.
            if (propCameled == "name" && val.MetaData == null)
            {
                return;
            }

            // Only element references go to the binding code; everything else, including event
            // references, is assigned inline below.
            if (IsElementRef(val))
            {
                // The binding is recorded before the element is registered and its assignment is
                // written.
                TrackBinding(val);
                // This repeats the registration from BeginType, and the shared set keeps it to one
                // field and lookup per name.
                if (!_boundItems.Contains(CurrentName))
                {
                    _boundItems.Add(CurrentName);
                    if (!_imports.Contains(CurrentTypeName))
                    {
                        _imports.Add(CurrentTypeName);
                        AddTypeImport(CurrentTypeName);
                    }
                    BindingFieldsWriter.WriteLine("private " + Camelify(CurrentName) + ": " + CurrentTypeName);

                    if (!HasCurrentName)
                    {
                        if (IsRoot)
                        {
                            BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.querySelector('" + Spinalify(CurrentTypeName.Replace("Component", "")) + "') as " + CurrentTypeName + ";");
                        }
                    }
                    else
                    {
                        BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.getElementById" + "('" + CurrentName + "') as " + CurrentTypeName + ";");
                    }
                }

                // A bare name becomes "this.<name>", "null" is kept so the property is cleared,
                // and a value already starting with "this." is not prefixed twice.
                string bindingValue = Camelify(GetValueAsString(context, val, true));
                if (bindingValue != "null" && !bindingValue.StartsWith("this."))
                {
                    bindingValue = "this." + bindingValue;
                }
                // Untyped objects with hyphenated keys need bracket syntax, because a dotted
                // property access would not be valid TypeScript.
                if (CurrentTypeName == "any" && propCameled.Contains("-"))
                {
                    // For example name "opts" and key "data-x" give "opts['data-x'] =
                    // this.value;".
                    BindingCodeWriter.WriteLine(Camelify(CurrentName) + "['" + propCameled + "'] = " + bindingValue + ";");
                }
                else if (val.MetaData != null && val.MetaData.IsCustomEvent)
                {
                    // Custom events are wired with addEventListener under the camel-cased property
                    // name instead of being assigned.
                    BindingCodeWriter.WriteLine(Camelify(CurrentName) + ".addEventListener(\"" + propCameled + "\", " + bindingValue + ");");
                }
                else
                {
                    BindingCodeWriter.WriteLine(Camelify(CurrentName) + "." + propCameled + " = " + bindingValue + ";");
                }
            }
            else
            {
                // Assignments are written without a line break, so each later property first ends
                // the previous line; the first one starts on the fresh line after the declaration.
                if (simplePropCount > 0)
                {
                    Writer.WriteLine("");
                }
                if (CurrentTypeName == "any" && propCameled.Contains("-"))
                {
                    // This path indexes CurrentName itself with bracket syntax.
                    Writer.Write(CurrentName + "['" + propCameled + "']");
                }
                else
                {
                    // For example "chart1.width = 200;" once the value and the semicolon follow.
                    Writer.Write(CurrentName + "." + Camelify(propCameled));
                }
                Writer.Write(" = ");
                Writer.Write(GetValueAsString(context, val, true));
                Writer.Write(";");
            }
        }

        /// <summary>
        /// Every special-value kind is unwrapped the same way, returning the wrapped Value
        /// unchanged.
        /// </summary>
        protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            var cgsv = (CodeGenerationSpecialValue)val.Value;
            switch (cgsv.Type)
            {
                case CodeGenerationSpecialValueType.Color:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontFamily:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontStyles:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontWeights:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.Other:
                default:
                    return cgsv.Value;
            }
        }

        /// <summary>
        /// This is TypeScript's null literal; GetEventReference also returns it when the source
        /// name is empty.
        /// </summary>
        protected override string GetNullString()
        {
            return "null";
        }

        /// <summary>
        /// Only the camel-cased source name is returned; EmitProperty adds the "this." prefix.
        /// </summary>
        protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return Camelify(val.SourceRef.Name); ;
        }

        protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return Camelify(val.SourceRef.Name);
        }

        /// <summary>
        /// A named handler is emitted as a method reference bound to the instance in the init code,
        /// so "this" holds when it runs; an empty name gives "null".
        /// </summary>
        protected override string GetEventReference(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!string.IsNullOrEmpty(val.SourceRef.Name))
            {
                TrackBinding(val);
                if (!_boundItems.Contains(val.SourceRef.Name))
                {
                    // For example handler "onClick" gives "this.onClick =
                    // this.onClick.bind(this);".
                    BindingInitCodeWriter.WriteLine("this." + Camelify(val.SourceRef.Name) + " = " + "this." + Camelify(val.SourceRef.Name) + ".bind(this);");
                }

                return "this." + Camelify(val.SourceRef.Name);
            }

            return this.GetNullString();
        }

        /// <summary>
        /// Each value type maps to a TypeScript literal, for example Point (3,4) becomes "{ x: 3,
        /// y: 4}" and Size 10x20 becomes "{ width: 10, height: 20}".
        /// </summary>
        protected override string GetValueAsString(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
        {
            // With no metadata the value is cast directly to string and quoted; any other value
            // type here throws InvalidCastException.
            if (val.MetaData == null)
            {
                // For example "grid1" becomes "\"grid1\"".
                return "\"" + (string)val.Value + "\"";
            }
            // The special value is unwrapped before the known-type switch, so the casts below see
            // the plain value.
            if (val.Value is CodeGenerationSpecialValue)
            {
                // The resolved value is written back to val, so later reads of the same property
                // see the plain value.
                val.Value = ResolveSpecialValue(val);
            }

            switch (val.MetaData.KnownType)
            {
                case TypeDescriptionWellKnownType.Point:
                case TypeDescriptionWellKnownType.PixelPoint:
                    {
                        // Point and PixelPoint share one shape, so both must hold a
                        // System.Windows.Point or the cast throws.
                        var p = (System.Windows.Point)val.Value;
                        // Numbers are written with the invariant culture's decimal separator.
                        var ret = "{ x: " + p.X.ToString(CultureInfo.InvariantCulture) + ", " + "y: " + p.Y.ToString(CultureInfo.InvariantCulture) + "}";
                        return ret;
                    }
                case TypeDescriptionWellKnownType.Rect:
                case TypeDescriptionWellKnownType.PixelRect:
                    {
                        var r = (System.Windows.Rect)val.Value;
                        // For example Rect(1,2,30,40) becomes "{ left: 1, top: 2, width: 30,
                        // height: 40}".
                        var ret = "{ left: " + r.Left.ToString(CultureInfo.InvariantCulture) + ", " + "top: " + r.Top.ToString(CultureInfo.InvariantCulture) + ", " + "width: " + r.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + r.Height.ToString(CultureInfo.InvariantCulture) + "}";
                        return ret;
                    }
                case TypeDescriptionWellKnownType.Size:
                case TypeDescriptionWellKnownType.PixelSize:
                    {
                        // Size and PixelSize both expect a System.Windows.Size.
                        var s = (System.Windows.Size)val.Value;
                        var ret = "{ width: " + s.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + s.Height.ToString(CultureInfo.InvariantCulture) + "}";
                        return ret;
                    }
                case TypeDescriptionWellKnownType.Unknown:
                    {
                        // With an unknown type, the value's runtime type decides the literal:
                        // null, quoted string, lowercase bool, or plain ToString for anything
                        // else.
                        if (val.Value == null)
                        {
                            return "null";
                        }
                        else if (val.Value is string)
                        {
                            return ("\"" + val.Value.ToString() + "\"");
                        }
                        else if (val.Value is bool)
                        {
                            // A bool is written as lowercase true or false; C#'s ToString would
                            // give "True" or "False", which TypeScript does not accept.
                            if (!((bool)val.Value))
                            {
                                return "false";
                            }
                            return "true";
                        }
                        return val.Value.ToString();
                    }
                case TypeDescriptionWellKnownType.String:
                case TypeDescriptionWellKnownType.Color:
                    // The base text is quoted so strings and colors become TypeScript string
                    // literals.
                    return ("\"" + base.GetValueAsString(context, val, isPascal) + "\"");

                case TypeDescriptionWellKnownType.DoubleCollection:
                    // The base text is wrapped in brackets to form an array literal.
                    return ("[" + base.GetValueAsString(context, val, isPascal) + "]");
                case TypeDescriptionWellKnownType.BrushCollection:
                    // Each brush string is quoted and joined, for example red and blue become
                    // ["red", "blue"].
                    return ("[\"" + string.Join("\", \"", base.GetBrushStrings(val, isPascal)) + "\"]");
                case TypeDescriptionWellKnownType.ColorCollection:
                    return ("[\"" + string.Join("\", \"", base.GetColorStrings(val, isPascal)) + "\"]");
                case TypeDescriptionWellKnownType.Collection:
                    // Collections go through EmitSubProperty; reaching this case means a
                    // collection was passed as a simple property.
                    throw new NotSupportedException("shouldn't get here");
            }
            // Any other known type uses the base conversion unchanged.
            return base.GetValueAsString(context, val, isPascal);
        }

        /// <summary>
        /// Handles three shapes: a collection of child builders, an array of builders, or a single
        /// child builder, and attaches each child to CurrentName.
        /// </summary>
        public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            // Each child is emitted first, which leaves its variable in LastPoppedName; only then
            // can the parent attach it.
            if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
            {
                // A null value or one that is not an IList writes nothing.
                var coll = val.Value as System.Collections.IList;
                if (coll != null)
                {
                    // firstAdd is local to this call, so the "= []" line is written once per
                    // collection property.
                    var firstAdd = true;
                    foreach (var m in coll)
                    {
                        if (m is CodeGenerationItemBuilder)
                        {
                            ((CodeGenerationItemBuilder)m).Emit(this, false);
                            var owningType = val.MetaData.OwningType;
                            // Owners marked with "__isPlainObject" metadata get a plain array,
                            // created once before the first push; any other owner is expected to
                            // expose an add method.
                            var everythingMetadata = context.GetMetadata(owningType, "__isPlainObject");
                            var isPlainObject = false;
                            if (everythingMetadata != null)
                            {
                                isPlainObject = true;
                            }
                            if (isPlainObject)
                            {
                                if (firstAdd)
                                {
                                    firstAdd = false;
                                    // For example "series1.items = []" followed by
                                    // "series1.items.push(item1);".
                                    Writer.WriteLine(CurrentName + "." + prop + " = []");
                                }
                                Writer.WriteLine(CurrentName + "." + prop + ".push(" + LastPoppedName + ");");
                            }
                            else
                            {
                                // For example "chart1.series.add(series2);".
                                Writer.WriteLine(CurrentName + "." + prop + ".add(" + LastPoppedName + ");");
                            }
                        }
                    }
                }
            } 
            else if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Array)
            {
                // The direct cast lets null through to the check below but throws for any array
                // that is not an object[].
                var arr = (object[])val.Value;
                if (arr != null)
                {
                    var writeStr = "[";
                    for (var i = 0; i < arr.Length; i++)
                    {
                        var obj = arr[i];
                        if (obj is CodeGenerationItemBuilder)
                        {
                            ((CodeGenerationItemBuilder)obj).Emit(this, false);
                            // Non-builder entries are dropped; the trailing comma is trimmed, so
                            // an empty or builder-free array becomes "[]".
                            writeStr = writeStr + LastPoppedName + ",";
                        }
                    }
                    writeStr = writeStr.TrimEnd(',');
                    writeStr += "]";
                    // For example two builders col1 and col2 give "grid1.columns = [col1,col2];".
                    Writer.WriteLine(CurrentName + "." + prop + " = " + writeStr + ";");
                }
            }
            else
            {
                // A value that is not a builder writes nothing.
                if (val.Value is CodeGenerationItemBuilder)
                {
                    
                    ((CodeGenerationItemBuilder)val.Value).Emit(this, false);
                    // For example "chart1.legend = legend1;".
                    Writer.WriteLine(CurrentName + "." + prop + " = " + LastPoppedName + ";");
                }
            }
        }
    }

    /// <summary>
    /// Web Components flavour of the code-behind emitter: sets the "Igc" prefix and adds the
    /// platform imports.
    /// </summary>
    internal class WebComponentsCodeBehindCodeGeneratingComponentRendererCodeEmitter : WebCodeBehindCodeGeneratingComponentRendererCodeEmitter
    {
        /// <summary>
        /// The "Igc" prefix is what CollectImportsOverride passes on to WebImportsHalper.
        /// </summary>
        protected override string Prefix { get { return "Igc"; } }

        /// <summary>
        /// The base imports are collected first, then WebImportsHalper adds the platform imports
        /// using the same platform, package and prefix.
        /// </summary>
        protected override void CollectImportsOverride(TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports)
        {
            base.CollectImportsOverride(context, importedTypes, imports);
            WebImportsHalper.CollectImportsOverride(this.Result, this.PlatformLower, this.PackageName, this.Prefix, context, importedTypes, imports);
        }

        /// <summary>
        /// Returns a new emitter of this same type built from the given options and result.
        /// </summary>
        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            return new WebComponentsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }

        public WebComponentsCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
        {
        }
    }
}
