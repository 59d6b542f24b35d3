/*
 * Turns described component properties into platform-specific source text and gathers the imports
 * that text needs. The abstract emitter keeps stacks of open type names and current element names,
 * which callers must push and pop in matching pairs. GetValueAsString sends each property value by
 * its well-known type to overridable hooks, which return an empty string in the base. Values that
 * must be set in code are rendered by separate code-behind emitters, and their imported types are
 * copied back into the parent. The import manager removes duplicate using lines and package
 * imports while keeping first-seen order, renders them, and can merge two managers or subtract one
 * from another.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Synetors.Shared;

using System.Windows;
using System.Windows.Media;
using System.Collections;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Base of the per-platform emitters. Most hooks here return an empty string or the name
    /// unchanged, so everything actually written to the four writers comes from subclasses.
    /// </summary>
    internal abstract class CodeGeneratingComponentRendererCodeEmitter
    {
        private CodeGenerationRendererOptions _options;
        private CodeGeneratingRendererResult _result;
        /// <summary>
        /// Main output. ToString returns only this writer's text, so binding code written to the
        /// other three writers never appears in it.
        /// </summary>
        private CodeGeneratingCodeWriter _writer;
        /// <summary>
        /// Read back only by CollectBindings. The base never writes to it; subclasses reach it
        /// through BindingCodeWriter.
        /// </summary>
        private CodeGeneratingCodeWriter _bindingCodeWriter;
        /// <summary>
        /// Read back only by CollectInitBindings.
        /// </summary>
        private CodeGeneratingCodeWriter _bindingInitCodeWriter;
        /// <summary>
        /// Read back only by CollectFields.
        /// </summary>
        private CodeGeneratingCodeWriter _bindingFieldsWriter;
        /// <summary>
        /// When true, MustSetInCode always returns false and AlwaysNeedsAutoName defaults to true.
        /// </summary>
        public abstract bool IsCodeBehind { get; }

        /// <summary>
        /// Called once per nested item builder in ConvertToCodeBinding. After the item has emitted
        /// into the returned emitter, that emitter's ToString text and imported types are read.
        /// </summary>
        protected abstract CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result);

        /// <summary>
        /// Per-platform type-name prefix. Any platform not listed gets an empty string.
        /// </summary>
        protected virtual String ComponentPrefix
        {
            get
            {
                switch (this._result.Platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "Igx";
                    case CodeGenerationTargetPlatforms.React:
                        return "Igr";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "Igc";
                    case CodeGenerationTargetPlatforms.WindowsForms:
                        return "Ultra";
                    case CodeGenerationTargetPlatforms.WPF:
                        return "Xam";
                    case CodeGenerationTargetPlatforms.GTK:
                        return "Igg";
                    case CodeGenerationTargetPlatforms.Blazor:
                        return "Igb";
                    case CodeGenerationTargetPlatforms.Kotlin:
                        return "Iga";
                    case CodeGenerationTargetPlatforms.Swift:
                        return "Igs";
                }
                return "";
            }
        }

        /// <summary>
        /// Only two of the listed platforms get a non-empty suffix. Every other value, including
        /// any platform missing from the switch, falls back to an empty string.
        /// </summary>
        protected virtual String ComponentSuffix
        {
            get
            {
                switch (this._result.Platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "Component";
                    case CodeGenerationTargetPlatforms.React:
                        return "";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "Component";
                    case CodeGenerationTargetPlatforms.WindowsForms:
                        return "";
                    case CodeGenerationTargetPlatforms.WPF:
                        return "";
                    case CodeGenerationTargetPlatforms.GTK:
                        return "";
                    case CodeGenerationTargetPlatforms.Kotlin:
                        return "";
                    case CodeGenerationTargetPlatforms.Swift:
                        return "";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Lowercase platform name for the three web platforms, and an empty string for all others.
        /// Unlike the prefix and suffix, subclasses cannot override it.
        /// </summary>
        protected String PlatformLower
        {
            get
            {
                switch (this._result.Platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "angular";
                    case CodeGenerationTargetPlatforms.React:
                        return "react";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "webcomponents";
                    default:
                        return "";
                }
            }
        }
        private List<CodeGenerationItemBuilderPropertyInfo> _bindings = new List<CodeGenerationItemBuilderPropertyInfo>();

        protected CodeGenerationRendererOptions Options
        {
            get
            {
                return this._options;
            }
        }
        /// <summary>
        /// Forwards to the shared result, so tracked bindings collect there rather than on this
        /// emitter. GetEventReference and GetMethodReference reach this through their
        /// non-empty-name path.
        /// </summary>
        protected void TrackBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            this._result.TrackBinding(val);
        }
        protected CodeGeneratingRendererResult Result
        {
            get
            {
                return this._result;
            }
        }

        /// <summary>
        /// Duplicates are kept. Entries come from AddTypeImport and from child emitters in
        /// ConvertItem, and the list is handed whole to CollectImportsOverride.
        /// </summary>
        private List<String> _importedTypes = new List<string>();

        /// <summary>
        /// All four writers are built with the same options. None of them is replaced later, so the
        /// emitter keeps one set of writers for its whole life.
        /// </summary>
        public CodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            this._options = options;
            this._result = result;

            _writer = new CodeGeneratingCodeWriter(this._options);
            _bindingCodeWriter = new CodeGeneratingCodeWriter(this._options);
            _bindingInitCodeWriter = new CodeGeneratingCodeWriter(this._options);
            _bindingFieldsWriter = new CodeGeneratingCodeWriter(this._options);
        }

        protected CodeGeneratingCodeWriter Writer
        {
            get
            {
                return _writer;
            }
        }
        protected CodeGeneratingCodeWriter BindingCodeWriter
        {
            get
            {
                return _bindingCodeWriter;
            }
        }
        protected CodeGeneratingCodeWriter BindingInitCodeWriter
        {
            get
            {
                return _bindingInitCodeWriter;
            }
        }
        protected CodeGeneratingCodeWriter BindingFieldsWriter
        {
            get
            {
                return _bindingFieldsWriter;
            }
        }

        /// <summary>
        /// Null and "any" are ignored, presumably because neither needs an import. Repeated names
        /// are not filtered here.
        /// </summary>
        protected void AddTypeImport(String typeName)
        {
            if (typeName == null || typeName == "any")
            {
                return;
            }
            _importedTypes.Add(typeName);
        }

        /// <summary>
        /// Pushed by BeginType and popped by EndType. CurrentTypeName and IsRoot read it, and Peek
        /// or Pop on an empty stack throws InvalidOperationException.
        /// </summary>
        Stack<String> _typeNames = new Stack<String>();
        /// <summary>
        /// Kept at the same depth as _hasAutoName. Every push or pop method changes both stacks
        /// together.
        /// </summary>
        Stack<String> _currentName = new Stack<String>();
        /// <summary>
        /// Records whether the matching entry in _currentName was generated (true) or given
        /// explicitly (false).
        /// </summary>
        Stack<Boolean> _hasAutoName = new Stack<bool>();

        /// <summary>
        /// Returns true only for non-code-behind emitters, and only when the context lists the
        /// current platform for this owning type and property. Platform names are parsed ignoring
        /// case, and names that do not parse are skipped. Example: the list {"react", "bogus"} with
        /// platform React gives true, because "react" parses to React.
        /// </summary>
        protected internal virtual bool MustSetInCode(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (IsCodeBehind)
            {
                return false;
            }
            if (context.HasMustSetInCodePlatforms(val.MetaData.OwningType, val.MetaData.PropertyName))
            {
                foreach (String csp in context.GetMustSetInCodePlatforms(val.MetaData.OwningType, val.MetaData.PropertyName))
                {
                    CodeGenerationTargetPlatforms cgp = CodeGenerationTargetPlatforms.WPF;
                    if (Enum.TryParse <CodeGenerationTargetPlatforms>(csp, true, out cgp))
                    {
                        if (cgp == this._result.Platform)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Two separate routes lead to true. Either a reference-kind value (data, event, template
        /// or method) has a SourceRef, or an exported, collection or array value must be set in
        /// code on this platform. Missing metadata always gives false.
        /// </summary>
        protected internal bool IsBinding(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.MetaData != null && (val.MetaData.KnownType == TypeDescriptionWellKnownType.DataRef || val.MetaData.KnownType == TypeDescriptionWellKnownType.EventRef || val.MetaData.KnownType == TypeDescriptionWellKnownType.TemplateRef || val.MetaData.KnownType == TypeDescriptionWellKnownType.MethodRef))
            {
                if (val.SourceRef != null)
                {
                    return true;
                }
            }

            if (val.MetaData != null && (val.MetaData.KnownType == TypeDescriptionWellKnownType.ExportedType || val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection || val.MetaData.KnownType == TypeDescriptionWellKnownType.Array))
            {
                if (MustSetInCode(context, val))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Narrower than IsBinding: only event references that actually have a SourceRef count.
        /// </summary>
        protected internal bool IsEventBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.MetaData != null && val.MetaData.KnownType == TypeDescriptionWellKnownType.EventRef && val.SourceRef != null )
            {
                return true;
            }
            return false;
        }

        protected String CurrentTypeName
        {
            get
            {
                // Throws InvalidOperationException when no type has been begun.
                return _typeNames.Peek();
            }
        }

        /// <summary>
        /// The base only pushes the name. Overrides should call it so that EndType's pop stays
        /// balanced.
        /// </summary>
        public virtual void BeginType(string typeName, string originalType, TypeDescriptionContext context)
        {
            _typeNames.Push(typeName);
        }

        /// <summary>
        /// Any non-null "__isPlainObject" metadata counts, whatever its value, so a stored false
        /// still makes the type plain.
        /// </summary>
        public virtual bool IsPlainType(string originalType, TypeDescriptionContext context)
        {
            bool ret = false;

            Object isPlainMD = context.GetMetadata(originalType, "__isPlainObject");
            if (isPlainMD != null )
            {
                ret = true;
            }

            return ret;
        }

        public virtual void StartSubProperties()
        {

        }
        public virtual void EndSubProperties(int subPropCount)
        {

        }
        /// <summary>
        /// Must match an earlier BeginType; popping an empty stack throws.
        /// </summary>
        public virtual void EndType(string typeName)
        {
            _typeNames.Pop();
        }

        /// <summary>
        /// Skips only a property named "type", in any letter casing, that has no metadata.
        /// Properties with metadata are never skipped here.
        /// </summary>
        public virtual bool ShouldSkipEmitProperty(string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            return (val.MetaData == null && prop.ToLower() == "type");
        }
        /// <summary>
        /// Does nothing in the base; subclasses write the property through Writer.
        /// </summary>
        public virtual void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {

        }
        /// <summary>
        /// Sub-properties reuse EmitProperty, with the sub-property count passed where the simple
        /// count would go.
        /// </summary>
        public virtual void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            EmitProperty(subPropCount, prop, val, context);
        }

        public override String ToString()
        {
            return _writer.ToString();
        }

        /// <summary>
        /// Overridable null literal. Most null paths in GetValueAsString use it, so subclasses can
        /// change how null is spelled.
        /// </summary>
        protected virtual String GetNullString()
        {
            return "null";

        }

        /// <summary>
        /// Converts one property value to text according to its well-known type. With no metadata
        /// the raw value is cast to string, so it must already be a string or null. Cases that
        /// break out of the switch, and types not listed, produce an empty string.
        /// </summary>
        protected virtual String GetValueAsString(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
        {
            if (val.MetaData == null)
            {
                return (String)val.Value;
            }

            // The resolved value is written back into val.Value, so later calls on the same
            // property see the resolved value and skip this step.
            if (val.Value is CodeGenerationSpecialValue)
            {
                val.Value = ResolveSpecialValue(val);
            }
            switch (val.MetaData.KnownType)
            {
                // Values that must be set in code become a named code binding; otherwise the value
                // is written inline through GetArrayLiteral.
                case TypeDescriptionWellKnownType.Array: //special
                    if (MustSetInCode(context, val))
                    {
                        return ConvertToCodeBinding(context, val);
                    }

                    return GetArrayLiteral(context, val);
                case TypeDescriptionWellKnownType.DoubleCollection: //special
                    if (MustSetInCode(context, val))
                    {
                        return ConvertToCodeBinding(context, val);
                    }
                    return GetArrayLiteral(context, val);
                case TypeDescriptionWellKnownType.Boolean:
                    {
                        // Unboxing assumes a non-null bool; a null value throws
                        // NullReferenceException.
                        if ((bool)val.Value == false)
                        {
                            return "false";
                        }
                        else
                        {
                            return "true";
                        }
                    }
                case TypeDescriptionWellKnownType.Brush:
                    return BrushToString(val);

                case TypeDescriptionWellKnownType.BrushCollection:
                    // Each brush becomes one token, and the tokens are separated by single spaces.
                    // Two brushes give "a b", and an empty list gives "".
                    return String.Join(" ", GetBrushStrings(val, isPascal));
                case TypeDescriptionWellKnownType.Collection:
                    if (MustSetInCode(context, val))
                    {
                        return ConvertToCodeBinding(context, val);
                    }
                    throw new NotSupportedException("shouldn't get here");
                case TypeDescriptionWellKnownType.Color:
                    return ColorToString(val);
                case TypeDescriptionWellKnownType.ColorCollection:
                    return String.Join(" ", GetColorStrings(val, isPascal));
                case TypeDescriptionWellKnownType.DataRef:
                    // A source reference wins over the stored value. A non-null value with no
                    // reference breaks out of the switch and ends up as "".
                    if (val.SourceRef != null)
                    {
                        return GetSourceRef(val);
                    }
                    else if (val.Value == null)
                    {
                        return GetNullString();
                    }
                    break;
                case TypeDescriptionWellKnownType.TemplateRef:
                    if (val.SourceRef != null)
                    {
                        return GetSourceRef(val);
                    }
                    else if (val.Value == null)
                    {
                        return GetNullString();
                    }
                    break;
                case TypeDescriptionWellKnownType.DataTemplate:
                    throw new NotSupportedException("need to figure this out");
                case TypeDescriptionWellKnownType.Date:
                    throw new NotSupportedException("need to figure this out");
                case TypeDescriptionWellKnownType.EventRef:
                    // Without a source reference the result is the null string, even when Value is
                    // set.
                    if (val.SourceRef != null)
                    {
                        return GetEventReference(val);
                    }
                    return GetNullString();
                case TypeDescriptionWellKnownType.ExportedType:
                    // Checked in order: string-backed exported types are emitted as enum values
                    // first, then source-reference names, then a code binding.
                    if (val.MetaData.SpecificExternalType == "string")
                    {
                        return GetEnumValue(val);
                    }
                    if (val.SourceRef != null)
                    {
                        return GetExportedTypeReference(val);
                    }
                    if (MustSetInCode(context, val))
                    {
                        return ConvertToCodeBinding(context, val);
                    }
                    throw new NotSupportedException("shouldn't get here");
                case TypeDescriptionWellKnownType.IList:
                    throw new NotSupportedException("shouldn't get here");
                case TypeDescriptionWellKnownType.MethodRef:
                    if (val.SourceRef != null)
                    {
                        return GetMethodReference(val);
                    }
                    return GetNullString();
                case TypeDescriptionWellKnownType.Number:
                    // Default ToString follows the current culture, so the decimal separator of a
                    // double can vary between machines.
                    return val.Value.ToString();
                case TypeDescriptionWellKnownType.Point:
                    Point p = (Point)val.Value;
                    // Writes "X, Y"; Point(3, 4) becomes "3, 4".
                    return p.X.ToString() + ", " + p.Y.ToString();
                case TypeDescriptionWellKnownType.Rect:
                    Rect r = (Rect)val.Value;
                    // Writes "Left, Top, Width, Height"; Rect(1, 2, 30, 40) becomes "1, 2, 30,
                    // 40".
                    return r.Left.ToString() + ", " + r.Top.ToString() + ", " + r.Width.ToString() + ", " + r.Height.ToString();
                case TypeDescriptionWellKnownType.Size:
                    Size s = (Size)val.Value;
                    return s.Width.ToString() + ", " + s.Height.ToString();
                case TypeDescriptionWellKnownType.String:
                    if (val.Value == null)
                    {
                        return GetNullString();
                    }
                    return val.Value.ToString();
                case TypeDescriptionWellKnownType.TimeSpan:
                    return TimespanToString(val.Value);
                case TypeDescriptionWellKnownType.Unknown:
                    if (val.Value == null)
                    {
                        // Returns the literal "null" rather than GetNullString, so an override of
                        // GetNullString does not affect this case.
                        return "null";
                    }

                    return val.Value.ToString();
                case TypeDescriptionWellKnownType.Void:
                    throw new NotSupportedException("shouldn't get here");
                // The pixel variants use exactly the same text formats as Number, Point, Rect and
                // Size.
                case TypeDescriptionWellKnownType.Pixel:
                    return val.Value.ToString();
                case TypeDescriptionWellKnownType.PixelPoint:
                    Point p1 = (Point)val.Value;
                    return p1.X.ToString() + ", " + p1.Y.ToString();
                case TypeDescriptionWellKnownType.PixelRect:
                    Rect r1 = (Rect)val.Value;
                    return r1.Left.ToString() + ", " + r1.Top.ToString() + ", " + r1.Width.ToString() + ", " + r1.Height.ToString();
                case TypeDescriptionWellKnownType.PixelSize:
                    Size s1 = (Size)val.Value;
                    return s1.Width.ToString() + ", " + s1.Height.ToString();
            }
            return "";
        }

        /// <summary>
        /// With no metadata the raw value is wrapped as a one-item list. Otherwise the value must
        /// be an IList, and each entry goes through BrushObjectToString, where a null entry becomes
        /// "". The base ignores isPascal.
        /// </summary>
        protected virtual List<String> GetBrushStrings(CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
        {
            if (val.MetaData == null)
            {
                return new List<string>() { (String)val.Value };
            }

            if (val.Value is CodeGenerationSpecialValue)
            {
                val.Value = ResolveSpecialValue(val);
            }
            IList brushList = (IList)val.Value;
            List<String> brushListStrings = new List<string>();
            for (int i = 0; i < brushList.Count; i++)
            {
                brushListStrings.Add(this.BrushObjectToString(brushList[i]));
            }
            return brushListStrings;
        }

        /// <summary>
        /// Same shape as GetBrushStrings, but entries must be unboxable Colors.
        /// </summary>
        protected virtual List<String> GetColorStrings(CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
        {
            if (val.MetaData == null)
            {
                return new List<string>() { (String)val.Value };
            }

            if (val.Value is CodeGenerationSpecialValue)
            {
                val.Value = ResolveSpecialValue(val);
            }
            IList colorList = (IList)val.Value;
            List<String> colorListStrings = new List<string>();
            for (int i = 0; i < colorList.Count; i++)
            {
                colorListStrings.Add(this.ColorObjectToString(colorList[i]));
            }
            return colorListStrings;
        }

        /// <summary>
        /// A null value gives "", not the null string.
        /// </summary>
        protected virtual String TimespanToString(object value)
        {
            if (value == null)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// Works out the binding name first. A nested item builder, or builders inside a list or
        /// array, are then rendered by code-behind emitters, and the EmitConvertedCodeField hooks
        /// can replace the name that is returned. A null value returns the null string from
        /// ResolveConvertedBindingName unchanged.
        /// </summary>
        protected virtual String ConvertToCodeBinding(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            String ret = ResolveConvertedBindingName(context, val);
            if (val.Value != null)
            {
                Object v = val.Value;
                // Turning a List<Object> into an array lets the array branch below handle it. No
                // other list type is converted.
                if (v is System.Collections.Generic.List<Object>)
                {
                    v = ((System.Collections.Generic.List<Object>)v).ToArray();
                }
                if (v is CodeGenerationItemBuilder)
                {
                    CodeGeneratingComponentRendererCodeEmitter cbEmitter = this.GetCodeBehindEmitter(this._options, this._result);
                    // A single nested item is rendered with the binding name itself as its
                    // suggested root name.
                    String codeBlock = ConvertItem(ret, (CodeGenerationItemBuilder)val.Value, cbEmitter);
                    ret = this.EmitConvertedCodeField(context, (CodeGenerationItemBuilder)val.Value, codeBlock, ret);

                }
                else if (v is Array)
                {
                    Object[] valArr = (Object[])v;

                    List<CodeGenerationItemBuilder> items = new List<CodeGenerationItemBuilder>();
                    List<String> codeBlocks = new List<String>();

                    // Elements that are not item builders are skipped, so items and codeBlocks
                    // stay paired. The index i still counts every element.
                    for (int i = 0; i < valArr.Length; i++)
                    {
                        if (valArr[i] is CodeGenerationItemBuilder)
                        {
                            // Each element gets its own code-behind emitter, so one element's code
                            // block and imports never mix with another's.
                            CodeGeneratingComponentRendererCodeEmitter cbEmitter = this.GetCodeBehindEmitter(this._options, this._result);
                            String subName = ret;
                            String local = ((CodeGenerationItemBuilder)valArr[i]).GetNameIfPresent();
                            if (local == null)
                            {
                                local = ((CodeGenerationItemBuilder)valArr[i]).GetItemType();
                                local = GetAutoName(local);
                            }

                            if (local != null)
                            {
                                // An element whose explicit or auto name equals the parent name
                                // gets the parent name plus its index. With ret "series" and
                                // element name "series" at index 2, subName becomes "series_2".
                                if (local != subName)
                                {
                                    subName = local;
                                }
                                else
                                {
                                    subName = ret + "_" + i.ToString();
                                }
                            }
                            String codeBlock = ConvertItem(subName, (CodeGenerationItemBuilder)valArr[i], cbEmitter);
                            items.Add((CodeGenerationItemBuilder)valArr[i]);
                            codeBlocks.Add(codeBlock);
                        }
                    }
                    // The base hook returns the name unchanged and drops the code blocks;
                    // subclasses decide where they go.
                    ret = EmitConvertedCodeFieldFromArray(val, context, items, codeBlocks, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Emit must run before ToString, since the code block is whatever the child emitter wrote.
        /// The child's imported types are copied into this emitter, so the parent's CollectImports
        /// also covers nested items.
        /// </summary>
        private String ConvertItem(String name, CodeGenerationItemBuilder item, CodeGeneratingComponentRendererCodeEmitter emitter)
        {
            
            item.SuggestedRootName = name;
            item.Emit(emitter, true);

            String codeBlock = emitter.ToString();

            foreach (String s in emitter._importedTypes)
            {
                this._importedTypes.Add(s);
            }

            return codeBlock;
        }

        /// <summary>
        /// The base returns the name as it is; the code block is used only by overrides.
        /// </summary>
        protected virtual String EmitConvertedCodeField(TypeDescriptionContext context, CodeGenerationItemBuilder item, String codeBlock, String name)
        {
            return name;
        }
        protected virtual String EmitConvertedCodeFieldFromArray(CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context, List<CodeGenerationItemBuilder> items, List<String> codeBlocks,  String name)
        {
            return name;
        }

        /// <summary>
        /// Uses an item's explicit name, or else an auto name from its item type. For a list, only
        /// the first element decides. An empty list, or one whose first entry is not an item
        /// builder, falls back to an auto name from the property name, which needs non-null
        /// metadata.
        /// </summary>
        protected virtual String ResolveConvertedBindingName(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
            {
                return GetNullString();
            }
            if (val.Value is CodeGenerationItemBuilder)
            {
                String name = ((CodeGenerationItemBuilder)val.Value).GetNameIfPresent();
                if (name != null)
                {
                    return name;
                }
                var typeName = ((CodeGenerationItemBuilder)val.Value).GetItemType();
                return GetAutoName(typeName);
                
            }
            else if (val.Value is IList)
            {
                IList a = (IList)val.Value;
                if (a.Count > 0  && a[0] is CodeGenerationItemBuilder)
                {
                    Object v = a[0];
                    String name = ((CodeGenerationItemBuilder)v).GetNameIfPresent();
                    if (name != null)
                    {
                        return name;
                    }
                    var typeName = ((CodeGenerationItemBuilder)v).GetItemType();
                    return GetAutoName(typeName);
                }
                return GetAutoName(val.MetaData.PropertyName);
            }
            else if (val.Value is Array)
            {
                Object[] a = (Object[])val.Value;
                if (a.Length > 0 && a[0] is CodeGenerationItemBuilder)
                {
                    String name = ((CodeGenerationItemBuilder)val.Value).GetNameIfPresent();
                    if (name != null)
                    {
                        return name;
                    }
                    var typeName = ((CodeGenerationItemBuilder)val.Value).GetItemType();
                    return GetAutoName(typeName);
                }
                return GetAutoName(val.MetaData.PropertyName);
            }

            // Any other value type gets the null string as its name.
            return GetNullString();
        }
        /// <summary>
        /// The base writes no inline array; subclasses supply the literal.
        /// </summary>
        protected virtual String GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            return "";
        }

        /// <summary>
        /// Identity in the base. GetValueAsString, GetBrushStrings and GetColorStrings call this
        /// before reading a special value.
        /// </summary>
        protected virtual Object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            return val.Value;
        }


        /// <summary>
        /// Callers must check that SourceRef is non-null first. An empty name gives the null
        /// string; otherwise the system-value flag chooses between an element binding and a ref
        /// binding.
        /// </summary>
        private String GetSourceRef(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!String.IsNullOrEmpty(val.SourceRef.Name))
            {
                if (val.SourceRef.HasSystemValue)
                {
                    return GetElementBinding(val);
                }
                return GetRefBinding(val);
            }
            else
            {
                return GetNullString();
            }
        }

        /// <summary>
        /// Uses the same test GetSourceRef applies before it chooses GetElementBinding, and also
        /// checks that SourceRef exists.
        /// </summary>
        protected bool IsElementRef(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.SourceRef != null && !String.IsNullOrEmpty(val.SourceRef.Name) && val.SourceRef.HasSystemValue)
            {
                return true;
            }

            return false;
        }

        protected virtual String GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return "";
        }

        protected virtual String GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return "";
        }

        /// <summary>
        /// Returns the referenced name directly and, unlike GetEventReference, does not record it
        /// through TrackBinding.
        /// </summary>
        private String GetExportedTypeReference(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!String.IsNullOrEmpty(val.SourceRef.Name))
            {
                return val.SourceRef.Name;
            }
            else
            {
                return GetNullString();
            }
        }

        /// <summary>
        /// A null value gives "", not the null string.
        /// </summary>
        protected virtual String GetEnumValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
            {
                return "";
            }

            return val.Value.ToString();
        }

        /// <summary>
        /// Method references share event handling, including the TrackBinding call.
        /// </summary>
        protected virtual String GetMethodReference(CodeGenerationItemBuilderPropertyInfo val)
        {
            return GetEventReference(val);
        }

        /// <summary>
        /// Only a non-empty name is tracked on the result. An empty name produces the null string
        /// and records nothing.
        /// </summary>
        protected virtual String GetEventReference(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!String.IsNullOrEmpty(val.SourceRef.Name))
            {
                TrackBinding(val);
                return val.SourceRef.Name;
            }
            else
            {
                return GetNullString();
            }
        }

        /// <summary>
        /// Passed to ColorUtil by every color and brush conversion below.
        /// </summary>
        protected virtual bool UseRgba
        {
            get
            {
                return false;
            }
        }
        protected virtual String ColorToString(CodeGenerationItemBuilderPropertyInfo val)
        {
            // The value must be a boxed Color. A null value throws NullReferenceException, and any
            // other type throws InvalidCastException.
            return Synetors.ColorUtil.ColorToString((System.Windows.Media.Color)val.Value, UseRgba);
        }
        protected virtual String ColorObjectToString(Object val)
        {
            return Synetors.ColorUtil.ColorToString((System.Windows.Media.Color)val, UseRgba);
        }

        protected virtual String BrushToString(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
            {
                return "";
            }
            // Only SolidColorBrush is accepted, and its single color is what gets written; any
            // other brush type throws InvalidCastException.
            return Synetors.ColorUtil.ColorToString(((System.Windows.Media.SolidColorBrush)val.Value).Color, UseRgba);
        }

        protected virtual String BrushObjectToString(Object val)
        {
            if (val == null)
            {
                return "";
            }
            return Synetors.ColorUtil.ColorToString(((System.Windows.Media.SolidColorBrush)val).Color, UseRgba);
        }

        /// <summary>
        /// An explicit name, flagged false on the auto-name stack.
        /// </summary>
        public void PushName(String value)
        {
            _currentName.Push(value);
            _hasAutoName.Push(false);
        }

        public void PushAutoName(String typeName)
        {
            // The generated name comes from GetAutoName, so the result has the final say on the
            // text that is pushed.
            String autoName = GetAutoName(typeName);

            _currentName.Push(autoName);
            _hasAutoName.Push(true);
        }

        /// <summary>
        /// Removes every occurrence of Prefix (when it is non-empty) and of "Component", camelifies
        /// what is left, and lets the shared result produce the final name. With Prefix "Igx",
        /// "IgxGridComponent" reaches Camelify as "Grid". A null typeName with an empty Prefix
        /// throws on Replace.
        /// </summary>
        private String GetAutoName(String typeName)
        {
            String autoName = (String.IsNullOrEmpty(this.Prefix) ? typeName : typeName.Replace(this.Prefix, "")).Replace("Component", "");
            autoName = CodeGeneratingComponentRenderer.Camelify(autoName);

            return this._result.GetAutoName(autoName);
        }

        public void PopAutoName()
        {
            // Behaves exactly like PopName: both stacks are popped and the popped name is recorded
            // in LastPoppedName.
            this.LastPoppedName = _currentName.Pop();
            _hasAutoName.Pop();
        }


        /// <summary>
        /// Separate from ComponentPrefix. Only this value is stripped when names are built, and it
        /// is empty unless a subclass overrides it.
        /// </summary>
        protected virtual String Prefix
        {
            get
            {
                return "";
            }
        }

        protected internal String CurrentName
        {
            get
            {
                // An explicitly pushed or auto name takes priority over the derived one.
                if (_currentName.Count > 0)
                {
                    return _currentName.Peek();
                }
                // Falls back to the open type name, stripped and camelified the same way as in
                // GetAutoName but without going through the result. It throws when both stacks are
                // empty.
                return CodeGeneratingComponentRenderer.Camelify((String.IsNullOrEmpty(this.Prefix) ? this.CurrentTypeName : this.CurrentTypeName.Replace(this.Prefix, "")).Replace("Component", ""));
            }
        }

        protected bool IsRoot
        {
            get
            {
                // True only while exactly one type is open, that is, the outermost one.
                return _typeNames.Count == 1;
            }
        }

        protected bool HasAutoName
        {
            get
            {
                // With no names pushed, the answer is false rather than an exception.
                if (_hasAutoName.Count == 0)
                {
                    return false;
                }
                return _hasAutoName.Peek();
            }
        }
        protected bool HasCurrentName
        {
            get
            {
                if (_currentName.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }


        public String PackageName
        {
            get;
            internal set;
        }

        public virtual bool UsesCamelProperties
        {
            get
            {
                return true;
            }
        }

        public String LastPoppedName
        {
            get;
            set;
        }

        /// <summary>
        /// Code-behind emitters need an auto name by default, unless a subclass overrides this.
        /// </summary>
        public virtual bool AlwaysNeedsAutoName
        {
            get
            {
                return this.IsCodeBehind;
            }
        }

        public void PopName()
        {
            this.LastPoppedName = _currentName.Pop();
            _hasAutoName.Pop();
        }
        /// <summary>
        /// Appends this emitter's field code to a builder shared by the caller, and adds nothing
        /// when the writer is empty.
        /// </summary>
        public void CollectFields(StringBuilder fields)
        {
            String code = this.BindingFieldsWriter.ToString();
            if (code.Length > 0)
            {
                fields.Append(code);
            }
        }
        public void CollectInitBindings(StringBuilder bindings)
        {
            String code = this.BindingInitCodeWriter.ToString();
            if (code.Length > 0)
            {
                bindings.Append(code);
            }
        }
        public void CollectBindings(StringBuilder bindings)
        {
            String code = this.BindingCodeWriter.ToString();
            if (code.Length > 0)
            {
                bindings.Append(code);
            }
        }

        /// <summary>
        /// The override is called only when at least one type was imported. The list it receives
        /// may contain duplicates.
        /// </summary>
        public virtual void CollectImports(TypeDescriptionContext context, CodeGeneratingImportManager imports)
        {
            if (this._importedTypes.Count > 0)
            {
                CollectImportsOverride(context, this._importedTypes, imports);
            }
        }

        protected virtual void CollectImportsOverride(TypeDescriptionContext context, List<String> importedTypes, CodeGeneratingImportManager imports)
        {

        }
    }

    /// <summary>
    /// Collects using lines and package imports, dropping exact duplicates and keeping the order in
    /// which each first appeared.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class CodeGeneratingImportManager
    {
        public CodeGeneratingImportManager()
        {

        }
        /// <summary>
        /// Rendering order of the using lines; _seenUsings below mirrors it for fast duplicate
        /// checks.
        /// </summary>
        private List<String> _usings = new List<string>();
        private HashSet<String> _seenUsings = new HashSet<string>();
        /// <summary>
        /// Packages in order of first appearance. It is kept in step with the keys of
        /// _packageImports and _seenPackageImports.
        /// </summary>
        private List<String> _packages = new List<string>();
        /// <summary>
        /// Only packages first created by AddDefaultImport are marked here. Adding a type later
        /// does not change a package's kind.
        /// </summary>
        private HashSet<String> _isDefaultImport = new HashSet<string>();
        private Dictionary<String, List<String>> _packageImports = new Dictionary<String,List<String>>();
        private Dictionary<String, HashSet<String>> _seenPackageImports = new Dictionary<String, HashSet<String>>();

        /// <summary>
        /// When non-null, every later add goes to this package instead of the one given.
        /// </summary>
        public String PackageOverride
        {
            get;
            set;
        }

        /// <summary>
        /// When true, PackageImportsToString writes only the imported names, with no import
        /// statements.
        /// </summary>
        public bool IsImportsOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Duplicates are matched by exact text, so "using A;" and " using A;" both stay.
        /// </summary>
        public void AddUsing(String usingStatement)
        {
            if (!_seenUsings.Contains(usingStatement))
            {
                _seenUsings.Add(usingStatement);
                _usings.Add(usingStatement);
            }
        }

        public bool HasPackageImports
        {
            get
            {
                return _packageImports.Count > 0;
            }
        }

        /// <summary>
        /// Each package becomes one line, in order of first appearance. A named import of A and B
        /// from "lib" gives "import { A, B } from 'lib';". In imports-only mode the name lists are
        /// joined by a comma and a line break, with no trailing newline and no package text.
        /// </summary>
        public String PackageImportsToString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _packages.Count; i++)
            {
                String pkg = _packages[i];
                List<String> pkgImports = _packageImports[pkg];
                String importsStr = string.Join(", ", pkgImports);
                if ( this.IsImportsOnly && i > 0)
                {
                    sb.AppendLine(",");
                }
                if (this.IsImportsOnly)
                {
                    sb.Append(importsStr);
                }
                else if (_isDefaultImport.Contains(pkg) )
                {
                    // The bare import form is used only when "@SELF@" is the package's only entry.
                    // Together with other names it would be joined into the default form, for
                    // example "@SELF@, X".
                    if (importsStr == "@SELF@")
                    {
                        sb.AppendLine("import '" + pkg + "';");
                    }
                    else
                    {
                        sb.AppendLine("import " + importsStr + " from '" + pkg + "';");
                    }
                }
                else
                {
                    sb.AppendLine("import { " + importsStr + " } from '" + pkg + "';");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// In Razor mode each using line gets an "@" prefix unless it already starts with one after
        /// trimming. Outside Razor mode lines are copied unchanged.
        /// </summary>
        public String UsingsToString(bool isRazor)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _usings.Count; i++)
            {
                if (!_usings[i].Trim().StartsWith("@") & isRazor)
                {
                    sb.AppendLine("@"+_usings[i]);
                }
                else
                {
                    sb.AppendLine(_usings[i]);
                }
                
            }

            return sb.ToString();
        }

        /// <summary>
        /// Indicates whether any using or import namespace or value is present on the CodeGeneratingImportManager
        /// </summary>
        /// <returns>Boolean that indicates presence of imports</returns>
        public Boolean Any()
        {
            bool any = false;

            // Having a package in the list means at least one import was added, so checking both
            // lists is enough.
            if (this._packages.Count > 0 || this._usings.Count > 0)
            {
                any = true;
            }

            return any;
        }

        /// <summary>
        /// The override is applied before the lookup, so duplicates are checked against the
        /// overriding package. The first add of a package creates its entries as a named package.
        /// </summary>
        public void AddPackageImport([MutableParameter] String pkg, String type)
        {
            if (this.PackageOverride != null)
            {
                pkg = this.PackageOverride;
            }
            if (!_seenPackageImports.ContainsKey(pkg))
            {
                _packages.Add(pkg);
                _seenPackageImports.Add(pkg, new HashSet<string>());
                _packageImports.Add(pkg, new List<string>());
            }
            if (!_seenPackageImports[pkg].Contains(type))
            {
                _seenPackageImports[pkg].Add(type);
                _packageImports[pkg].Add(type);
            }
        }

        /// <summary>
        /// The default flag is set only when this call creates the package. A package first added
        /// by AddPackageImport stays a named package.
        /// </summary>
        public void AddDefaultImport([MutableParameter] String pkg, String type)
        {
            if (this.PackageOverride != null)
            {
                pkg = this.PackageOverride;
            }
            if (!_seenPackageImports.ContainsKey(pkg))
            {
                _packages.Add(pkg);
                _seenPackageImports.Add(pkg, new HashSet<string>());
                _packageImports.Add(pkg, new List<string>());
                _isDefaultImport.Add(pkg);
            }
            if (!_seenPackageImports[pkg].Contains(type))
            {
                _seenPackageImports[pkg].Add(type);
                _packageImports[pkg].Add(type);
            }
        }

        /// <summary>
        /// Builds a new manager, which is imports-only if either input is. If either input has
        /// package imports, only package imports are copied, a's before b's, and the usings of both
        /// are left out. Otherwise the usings of a and then b are copied. The result has no
        /// override, so package names are kept as they are.
        /// </summary>
        public static CodeGeneratingImportManager Merge(CodeGeneratingImportManager a, CodeGeneratingImportManager b)
        {
            CodeGeneratingImportManager ret = new CodeGeneratingImportManager();
            if (a.IsImportsOnly || b.IsImportsOnly)
            {
                ret.IsImportsOnly = true;
            }
            if (b._packageImports.Count > 0 || a._packageImports.Count > 0)
            {
                foreach (String pkg in a._packageImports.Keys)
                {
                    List<String> pkgImports = a._packageImports[pkg];
                    foreach (String s in pkgImports)
                    {
                        if (a._isDefaultImport.Contains(pkg))
                        {
                            // The default flag comes from each input. A package already added as
                            // named by a stays named even if b marks it as default.
                            ret.AddDefaultImport(pkg, s);
                        }
                        else
                        {
                            ret.AddPackageImport(pkg, s);
                        }
                    }
                }
                foreach (String pkg in b._packageImports.Keys)
                {
                    List<String> pkgImports = b._packageImports[pkg];
                    foreach (String s in pkgImports)
                    {
                        if (b._isDefaultImport.Contains(pkg))
                        {
                            ret.AddDefaultImport(pkg, s);
                        }
                        else
                        {
                            ret.AddPackageImport(pkg, s);
                        }
                    }
                }
            }
            else
            {
                foreach (String s in a._usings)
                {
                    ret.AddUsing(s);
                }
                foreach (String s in b._usings)
                {
                    ret.AddUsing(s);
                }
            }
            return ret;
        }

        /// <summary>
        /// Starts from a copy of this manager made with Merge, then takes out every entry that
        /// toRemove also has. Usings are removed only when toRemove has no package imports, and the
        /// copy keeps no usings when this manager has package imports.
        /// </summary>
        public CodeGeneratingImportManager RemoveDuplicates(CodeGeneratingImportManager toRemove)
        {
            CodeGeneratingImportManager ret = CodeGeneratingImportManager.Merge(this, new CodeGeneratingImportManager());
            if (this.IsImportsOnly)
            {
                ret.IsImportsOnly = true;
            }
            if (toRemove._packageImports.Count > 0)
            {
                foreach (String pkg in toRemove._packageImports.Keys)
                {
                    // Only packages this manager also has are considered; the check is against
                    // this manager, not the copy.
                    if (this._packageImports.ContainsKey(pkg))
                    {
                        List<String> pkgImports = toRemove._packageImports[pkg];
                        foreach (String s in pkgImports)
                        {
                            if (ret._seenPackageImports.ContainsKey(pkg) && ret._seenPackageImports[pkg].Contains(s))
                            {
                                // remove
                                ret._seenPackageImports[pkg].Remove(s);
                                ret._packageImports[pkg].Remove(s);
                                // A package left with no imports is removed from every collection,
                                // so rendering never prints an import with an empty name list.
                                if (ret._packageImports[pkg].Count == 0)
                                {
                                    ret._packages.Remove(pkg);
                                    ret._isDefaultImport.Remove(pkg);
                                    ret._seenPackageImports.Remove(pkg);
                                    ret._packageImports.Remove(pkg);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (String s in toRemove._usings)
                {
                    if (ret._seenUsings.Contains(s))
                    {
                        ret._seenUsings.Remove(s);
                        ret._usings.Remove(s);
                    }
                }
            }
            return ret;
        }
    }
}
