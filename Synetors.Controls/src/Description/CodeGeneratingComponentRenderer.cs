/*
 * Turns a loaded component description into generated source code for one target platform, which
 * is fixed together with the generation options when the renderer is constructed. LoadCodeJson
 * loads the description with a factory that makes every container a CodeGenerationContainer, and
 * EmitCode later casts each key of States back to that type. The Process* overrides run the base
 * handling and keep the modules, strings, refs and initializer sections of the description in
 * fields. EmitCode then passes the containers and those saved sections, in a fixed order, to
 * platform-specific emitters chosen by the Get*Emitter switches, and all of them write into one
 * CodeGeneratingRendererResult that is finally handed to the caller's template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CodeGeneratingComponentRenderer : ComponentRenderer
    {
        /// <summary>
        /// Loads a description in which each container is built by the factory as a
        /// CodeGenerationContainer, with the factory argument as its Id. EmitCode and MarkRefUsed
        /// depend on this, because they cast every States key to that type.
        /// </summary>
        public void LoadCodeJson(string json)
        {
            LoadJson(json, c => new CodeGenerationContainer() { Id = c });
        }

        /// <summary>
        /// Writes the flag onto the options object given to the constructor, which is the same
        /// object EmitCode later stores on the result as GenerationOptions.
        /// </summary>
        protected override void OnSkipAlterDataCasingAltered(bool value)
        {
            _options.FileSkipAlterDataCasing = value;
        }

        /// <summary>
        /// Options passed to the constructor. Every emitter receives this object, and ToMemberPath
        /// reads its casing switch.
        /// </summary>
        private CodeGenerationRendererOptions _options;
        /// <summary>
        /// Target platform chosen at construction. Every emitter factory and ToMemberPath switch on
        /// it.
        /// </summary>
        private CodeGenerationTargetPlatforms _codePlatform;

        /// <summary>
        /// Always false for this renderer.
        /// </summary>
        protected override bool AllowEnumIntCoerce()
        {
            return false;
        }

        /// <summary>
        /// Lowercases only the first character and leaves the rest as it is, e.g. "FooBar" becomes
        /// "fooBar" and "X" becomes "x". An empty string reaches Substring(0, 1), which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string Camelify(string value)
        {
            if (value == null) return null;

            if (value.Length == 1)
            {
                return value.ToLower();
            }
            else
            {
                return value.Substring(0, 1).ToLower() + value.Substring(1);
            }
        }

        /// <summary>
        /// Same as Camelify except that a value equal to its own uppercase form is returned
        /// unchanged, so "ID" stays "ID" while "Id" becomes "id". Because caseless characters count
        /// as uppercase here, a value such as "A1" is also left as it is.
        /// </summary>
        internal static string SmartCamelify(string value)
        {
            if (value == null) return null;

            if (value.Length == 1)
            {
                return value.ToLower();
            }
            else
            {
                // True when the value has no lowercase characters at all, which is taken as an
                // acronym.
                if (value.ToUpper().Equals(value))
                {
                    return value;
                }

                return value.Substring(0, 1).ToLower() + value.Substring(1);
            }
        }

        /// <summary>
        /// Uppercases only the first character, e.g. "fooBar" becomes "FooBar". As in Camelify, an
        /// empty string throws from Substring.
        /// </summary>
        internal static string Pascalify(string value)
        {
            if (value == null) return null;

            if (value.Length == 1)
            {
                return value.ToUpper();
            }
            else
            {
                return value.Substring(0, 1).ToUpper() + value.Substring(1);
            }
        }

        /// <summary>
        /// Lowercases the value and inserts hyphens at word boundaries, with uppers counting the
        /// run of uppercase characters just seen. "MyValue" gives "my-value". For "XMLData", the
        /// run x,m,l,d is followed by 'a', so a hyphen is inserted before the last buffered 'd',
        /// giving "xml-data".
        /// </summary>
        internal static string Spinalify(string value)
        {
            if (value == null) return null;

            var buffer = new List<char>();
            var uppers = 0;
            int count;
            int i;
            for (i = 0; i < value.Length; i++)
            {
                var c = value[i];
                // Despite the names, these hold the uppercase and lowercase forms of c, and each
                // is compared with c to classify it. Digits and other caseless characters equal
                // both forms, so they take the uppercase branch: "item2" becomes "item-2".
                var isUpper = char.ToUpper(c);
                var isLower = char.ToLower(c);
                // A new word starts when an uppercase character follows a non-uppercase one, but
                // never at the very start of the value.
                var needsHyphen = uppers == 0 && buffer.Count > 0;
                // After two or more uppercase characters, a following lowercase character means
                // the last uppercase one began a new word.
                var needsYAHyphen = uppers > 1;
                if (isUpper == c)
                {
                    if (needsHyphen)
                    {
                        buffer.Add('-');
                    }
                    ++uppers;
                }
                else if (isLower == c)
                {
                    if (needsYAHyphen)
                    {
                        // Puts the hyphen before the last buffered character, which is the
                        // previous uppercase letter, so that the acronym run is split off from the
                        // next word.
                        buffer.Insert(buffer.Count - 1, '-');
                    }
                    uppers = 0;
                }
                else
                {
                    // Reached only by characters that match neither their uppercase nor their
                    // lowercase form. Such a character resets the run without adding a hyphen.
                    uppers = 0;
                }
                // Every character is added in lowercase form, including the ones that were
                // uppercase.
                buffer.Add(isLower);
            }

            var result = new StringBuilder();
            count = buffer.Count;
            for (i = 0; i<count; i++)
            {
                result.Append(buffer[i]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Always true for this renderer.
        /// </summary>
        protected override bool ShouldForcePascal()
        {
            return true;
        }
        /// <summary>
        /// Builds a WPF Point from a PointDescription. A null value becomes (NaN, NaN), and any
        /// value of another type makes the cast throw InvalidCastException.
        /// </summary>
        internal override object CoerceToPoint(DescriptionTreeAction action)
        {
            PointDescription point = (PointDescription)action.NewValue;
            if (point == null)
            {
                return new Point(double.NaN, double.NaN);
            }
            else
            {
                return new Point(point.X, point.Y);
            }
        }

        /// <summary>
        /// Builds a WPF Rect from a RectDescription in left, top, width, height order. A null value
        /// becomes Rect.Empty.
        /// </summary>
        internal override object CoerceToRect(DescriptionTreeAction action)
        {
            RectDescription rect = (RectDescription)action.NewValue;
            if (rect == null)
            {
                return Rect.Empty;
            }
            else
            {
                return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
            }
        }

        /// <summary>
        /// A null SizeDescription becomes a Size of (NaN, NaN). Otherwise its width and height are
        /// copied.
        /// </summary>
        internal override object CoerceToSize(DescriptionTreeAction action)
        {
            SizeDescription size = (SizeDescription)action.NewValue;
            if (size == null)
            {
                return new Size(double.NaN, double.NaN);
            }
            else
            {
                return new Size(size.Width, size.Height);
            }
        }

        /// <summary>
        /// Returns a double, not a TimeSpan. An int is widened, e.g. 250 becomes 250.0, a double
        /// passes through, and a string is read with double.Parse, which uses the current culture
        /// and throws FormatException on text it cannot parse. Null or any other type gives NaN.
        /// </summary>
        internal override object CoerceToTimeSpan(DescriptionTreeAction action)
        {
            object value = action.NewValue;
            if (value is int)
            {
                return (double)(int)value;
            }
            else if (value is double)
            {
                return (double)value;
            }
            else if (value is string)
            {
                return double.Parse((string)value);
            }

            return double.NaN;
        }

        /// <summary>
        /// Null stays null. Any other string is converted to a brush by CSSColorUtil.
        /// </summary>
        protected override object ToBrush(string v)
        {
            if (v == null) return null;

            return CSSColorUtil.StringToBrush(v);
        }

        /// <summary>
        /// Null stays null. Any other string is converted to a color by CSSColorUtil.
        /// </summary>
        protected override object ToColor(string color)
        {
            if (color == null) return null;

            return CSSColorUtil.StringToColor(color);
        }

        /// <summary>
        /// Sections of the description kept by the Process* overrides and read only by EmitCode. A
        /// field stays null when its section was never processed, and EmitCode checks for that.
        /// </summary>
        private JsonDictionaryItem _outputModules;
        private JsonDictionaryItem _outputRefs;
        private JsonDictionaryItem _outputStrings;
        private JsonDictionaryItem _onViewInits;
        private JsonDictionaryItem _onInits;

        /// <summary>
        /// Lets the base class process the modules first, then keeps them so that EmitCode can pass
        /// them to the module emitter.
        /// </summary>
        internal override bool ProcessModules(JsonDictionaryItem modules)
        {
            base.ProcessModules(modules);
            _outputModules = modules;
            return true;
        }

        /// <summary>
        /// Keeps the strings section. EmitCode defines its entries on the result only when it is a
        /// JsonDictionaryObject.
        /// </summary>
        internal override bool ProcessStrings(JsonDictionaryItem strings)
        {
            base.ProcessStrings(strings);
            _outputStrings = strings;
            return true;
        }

        /// <summary>
        /// Keeps the initializers, which may be a single value or an array. EmitCode flattens
        /// either form to strings.
        /// </summary>
        internal override bool ProcessOnInit(JsonDictionaryItem initializers)
        {
            base.ProcessOnInit(initializers);
            _onInits = initializers;
            return true;
        }

        /// <summary>
        /// Same as ProcessOnInit, but for the view-init initializers.
        /// </summary>
        internal override bool ProcessOnViewInit(JsonDictionaryItem initializers)
        {
            base.ProcessOnViewInit(initializers);
            _onViewInits = initializers;
            return true;
        }

        /// <summary>
        /// Keeps the refs, which EmitCode passes to the data emitter as they are, even when null.
        /// </summary>
        internal override bool ProcessRefs(JsonDictionaryItem refs)
        {
            base.ProcessRefs(refs);
            _outputRefs = refs;
            return true;
        }

        /// <summary>
        /// Chooses the code emitter from the platform, and for most platforms picks the code-behind
        /// variant only when options.ForceCodeBehind is set. For WindowsForms, Kotlin and Swift
        /// both branches build the same code-behind emitter, GTK always gets its code-behind
        /// emitter, and a platform not listed returns null.
        /// </summary>
        internal CodeGeneratingComponentRendererCodeEmitter GetEmitter(CodeGenerationItemBuilder item, CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            switch (_codePlatform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    if (options.ForceCodeBehind)
                    {
                        return new AngularCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new AngularTemplateCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.React:
                    if (options.ForceCodeBehind)
                    {
                        return new ReactCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new ReactMarkupCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.WebComponents:
                    if (options.ForceCodeBehind)
                    {
                        return new WebComponentsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new WebComponentsMarkupCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.WindowsForms:
                    if (options.ForceCodeBehind)
                    {
                        return new WindowsFormsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new WindowsFormsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.WPF:
                    if (options.ForceCodeBehind)
                    {
                        return new WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new WPFXamlCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.Kotlin:
                    if (options.ForceCodeBehind)
                    {
                        return new KotlinCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new KotlinCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.Swift:
                    if (options.ForceCodeBehind)
                    {
                        return new SwiftCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new SwiftCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.Blazor:
                    if (options.ForceCodeBehind)
                    {
                        return new BlazorCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                    else
                    {
                        return new BlazorRazorCodeGeneratingComponentRendererCodeEmitter(options, result);
                    }
                case CodeGenerationTargetPlatforms.GTK:
                    return new GtkCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
            }
            return null;
        }

        /// <summary>
        /// The web platforms share the TS data emitter, and WPF, WindowsForms, Blazor and GTK share
        /// the DotNet one, while Kotlin and Swift each get their own. Any other platform returns
        /// null.
        /// </summary>
        internal CodeGeneratingComponentRendererDataEmitter GetDataEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            switch (_codePlatform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    return new TSCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.React:
                    return new TSCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.WebComponents:
                    return new TSCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.WindowsForms:
                    return new DotNetCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.Kotlin:
                    return new KotlinCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.Swift:
                    return new SwiftCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.WPF:
                    return new DotNetCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.Blazor:
                    return new DotNetCodeGeneratingComponentRendererDataEmitter(options, result);
                case CodeGenerationTargetPlatforms.GTK:
                    return new DotNetCodeGeneratingComponentRendererDataEmitter(options, result);
            }
            return null;
        }

        /// <summary>
        /// Maps the platform to a handler emitter with the same grouping as the data emitters. Only
        /// the TS emitter is also given the platform, since it serves three targets.
        /// </summary>
        internal CodeGeneratingComponentRendererHandlerEmitter GetHandlerEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            switch (_codePlatform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    return new TSCodeGeneratingComponentRendererHandlerEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.React:
                    return new TSCodeGeneratingComponentRendererHandlerEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.WebComponents:
                    return new TSCodeGeneratingComponentRendererHandlerEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.Kotlin:
                    return new KotlinCodeGeneratingComponentRendererHandlerEmitter(options, result);
                case CodeGenerationTargetPlatforms.Swift:
                    return new SwiftCodeGeneratingComponentRendererHandlerEmitter(options, result);
                case CodeGenerationTargetPlatforms.WPF:
                    return new DotNetCodeGeneratingComponentRendererHandlerEmitter(options, result);
                case CodeGenerationTargetPlatforms.WindowsForms:
                    return new DotNetCodeGeneratingComponentRendererHandlerEmitter(options, result);
                case CodeGenerationTargetPlatforms.Blazor:
                    return new DotNetCodeGeneratingComponentRendererHandlerEmitter(options, result);
                case CodeGenerationTargetPlatforms.GTK:
                    return new DotNetCodeGeneratingComponentRendererHandlerEmitter(options, result);
            }
            return null;
        }

        /// <summary>
        /// Maps the platform to a template emitter with the same grouping as the handler emitters.
        /// A platform not listed returns null.
        /// </summary>
        internal CodeGeneratingComponentRendererTemplateEmitter GetTemplateEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            switch (_codePlatform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    return new TSCodeGeneratingComponentRendererTemplateEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.React:
                    return new TSCodeGeneratingComponentRendererTemplateEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.WebComponents:
                    return new TSCodeGeneratingComponentRendererTemplateEmitter(options, result, _codePlatform);
                case CodeGenerationTargetPlatforms.Kotlin:
                    return new KotlinCodeGeneratingComponentRendererTemplateEmitter(options, result);
                case CodeGenerationTargetPlatforms.Swift:
                    return new SwiftCodeGeneratingComponentRendererTemplateEmitter(options, result);
                case CodeGenerationTargetPlatforms.WPF:
                    return new DotNetCodeGeneratingComponentRendererTemplateEmitter(options, result);
                case CodeGenerationTargetPlatforms.WindowsForms:
                    return new DotNetCodeGeneratingComponentRendererTemplateEmitter(options, result);
                case CodeGenerationTargetPlatforms.Blazor:
                    return new DotNetCodeGeneratingComponentRendererTemplateEmitter(options, result);
                case CodeGenerationTargetPlatforms.GTK:
                    return new DotNetCodeGeneratingComponentRendererTemplateEmitter(options, result);
            }
            return null;
        }

        /// <summary>
        /// Like the other factories, except that Blazor gets its own module emitter instead of the
        /// DotNet one. Every module emitter is given the platform.
        /// </summary>
        internal CodeGeneratingComponentRendererModuleEmitter GetModuleEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            switch (_codePlatform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    return new TSCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.React:
                    return new TSCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.WebComponents:
                    return new TSCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.WindowsForms:
                    return new DotNetCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.Kotlin:
                    return new KotlinCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.Swift:
                    return new SwiftCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.WPF:
                    return new DotNetCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.Blazor:
                    return new BlazorCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
                case CodeGenerationTargetPlatforms.GTK:
                    return new DotNetCodeGeneratingComponentRendererModuleEmitter(_codePlatform, options, result);
            }
            return null;
        }

        /// <summary>
        /// Forwards the ref name to every container in States. Each key must be a
        /// CodeGenerationContainer, or the cast throws.
        /// </summary>
        public void MarkRefUsed(string name)
        {
            foreach (Panel k in States.Keys)
            {
                ((CodeGenerationContainer)(object)k).MarkRefUsed(name);
            }
        }

        /// <summary>
        /// Runs the whole generation into a new result and returns it after the template has run.
        /// The first loop records field names for every container before any container emits, so
        /// the result already holds all of them when the first Emit call runs. After that come the
        /// containers, modules, strings, data, handlers and templates, each written into the same
        /// output.
        /// </summary>
        public CodeGeneratingRendererResult EmitCode(ICodeGenerationRendererTemplate template)
        {
            CodeGeneratingRendererResult output = new CodeGeneratingRendererResult();
            output.Platform = _codePlatform;
            output.GenerationOptions = _options;
            foreach (Panel key in States.Keys)
            {
                CodeGenerationContainer containerState = (CodeGenerationContainer)(object)key;
                var containerId = containerState.Id;
                foreach (var item in containerState.ChildItems)
                {
                    // Items are checked under both "Name" and "name". When both are set, both
                    // values are tracked, and a non-string value makes the cast throw.
                    if (item.GetPropertyValue("Name") != null)
                    {
                        output.TrackDescriptionField(containerId, (string)item.GetPropertyValue("Name"));
                    }
                    
                    if (item.GetPropertyValue("name") != null)
                    {
                        output.TrackDescriptionField(containerId, (string)item.GetPropertyValue("name"));
                    }
                }                
            }
            foreach (Panel key in States.Keys)
            {
                CodeGenerationContainer containerState = (CodeGenerationContainer)(object)key;

                containerState.Emit(Context, output, this, _options);
            }
            // Modules are emitted only if a modules section was processed. They use the same
            // Context that the containers emitted with.
            if (_outputModules != null)
            {
                GetModuleEmitter(_options, output).EmitModules(_outputModules, Context);
            }
            // Only an object-shaped strings section is used. Each entry must be a
            // JsonDictionaryValue whose Value is a string, and it is defined on the result under
            // its key.
            if (_outputStrings != null && _outputStrings is JsonDictionaryObject)
            {
                JsonDictionaryObject s = (JsonDictionaryObject)(object)_outputStrings;
                foreach (string k in s.GetKeys())
                {
                    output.DefineString(k, (string)((JsonDictionaryValue)(object)s[k]).Value);
                }
            }
            // Runs for every platform, whether or not a refs section was processed, and in that
            // case receives null.
            GetDataEmitter(_options, output).EmitData(_outputRefs);
            CodeGeneratingComponentRendererHandlerEmitter handlerEmitter = GetHandlerEmitter(_options, output);
            List<String> lstInits = new List<string>();
            List<String> lstViewInits = new List<string>();
            // Initializers are flattened to strings. An array contributes each item's Value in
            // order, while a single value contributes one entry, and any other shape or a null
            // Items list contributes nothing.
            if (_onInits != null)
            {
                if (_onInits is JsonDictionaryArray)
                {
                    JsonDictionaryArray funcs = (JsonDictionaryArray)(object)_onInits;
                    if (funcs.Items != null)
                    {
                        foreach (var initializer in funcs.Items)
                        {
                            lstInits.Add(((JsonDictionaryValue)(object)initializer).Value.ToString());
                        }
                    }
                }
                else if (_onInits is JsonDictionaryValue)
                {
                    JsonDictionaryValue func = (JsonDictionaryValue)(object)_onInits;
                    lstInits.Add(func.Value.ToString());
                }
            }
            // View initializers are collected the same way as the plain initializers, into their
            // own list.
            if (_onViewInits !=null)
            {
                if (_onViewInits is JsonDictionaryArray)
                {
                    JsonDictionaryArray funcs = (JsonDictionaryArray)(object)_onViewInits;
                    if (funcs.Items != null)
                    {
                        foreach (var initializer in funcs.Items)
                        {
                            lstViewInits.Add(((JsonDictionaryValue)(object)initializer).Value.ToString());
                        }
                    }
                }
                else if (_onViewInits is JsonDictionaryValue)
                {
                    JsonDictionaryValue func = (JsonDictionaryValue)(object)_onViewInits;
                    lstViewInits.Add(func.Value.ToString());
                }
            }
            // Both lists are always passed, even when empty, so the handler emitter receives empty
            // arrays rather than null.
            handlerEmitter.EmitHandlers(lstInits.ToArray(), lstViewInits.ToArray());
            GetTemplateEmitter(_options, output).EmitTemplates();
            // Runs last, so the template sees the result with every emitter's output already in
            // it.
            ProcessResults(output, template);
            return output;
        }


        /// <summary>
        /// Hands the finished result to the caller's template.
        /// </summary>
        private void ProcessResults(CodeGeneratingRendererResult result, ICodeGenerationRendererTemplate template)
        {
            template.Execute(result);
        }

        [System.Runtime.CompilerServices.WeakAttribute]
        private string TransformMemberPath([System.Runtime.CompilerServices.MutableParameterAttribute] string value)
        {
            string result = value;
            if (value.StartsWith("{"))
            {
                if (!value.StartsWith("{["))
                {
                    value = value.Substring(1, value.Length - 2);
                    value = "{" + ToMemberPath(value) + "}";
                    result = value;
                }
            }
            else
            {
                result = ToMemberPath(value);
            }
            return result;
        }
        /// <summary>
        /// Always turns hyphens into underscores. Unless ResolvedSkipAlterDataCasing is set, it
        /// then camel-cases for Angular, React, WebComponents, Kotlin and Swift and Pascal-cases
        /// for WPF, WindowsForms, Blazor and GTK, so for WPF "foo-bar" becomes "Foo_bar". Platforms
        /// not listed keep only the underscore replacement.
        /// </summary>
        private string ToMemberPath([System.Runtime.CompilerServices.MutableParameterAttribute] string value)
        {
            value = value.Replace("-", "_");
            if (!_options.ResolvedSkipAlterDataCasing)
            {
                switch (_codePlatform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return Camelify(value);
                    case CodeGenerationTargetPlatforms.React:
                        return Camelify(value);
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return Camelify(value);
                    case CodeGenerationTargetPlatforms.WPF:
                        return Pascalify(value);
                    case CodeGenerationTargetPlatforms.WindowsForms:
                        return Pascalify(value);
                    case CodeGenerationTargetPlatforms.Blazor:
                        return Pascalify(value);
                    case CodeGenerationTargetPlatforms.Kotlin:
                        return Camelify(value);
                    case CodeGenerationTargetPlatforms.Swift:
                        return Camelify(value);
                    case CodeGenerationTargetPlatforms.GTK:
                        return Pascalify(value);
                }
            }

            return value;
        }

        /// <summary>
        /// Gives the base class TransformMemberPath bound to this instance, so the transform
        /// follows this renderer's platform and options.
        /// </summary>
        protected override Func<string, string> ResolveCustomMemberPathTransformer()
        {
            return TransformMemberPath;
        }

        /// <summary>
        /// The order matters here. Platform is set before the Context is built from it, and the new
        /// adapter is given the current Adapter, so it is created before the Context that uses it.
        /// A ReusedContext in the options replaces building a new Context.
        /// </summary>
        public CodeGeneratingComponentRenderer(CodeGenerationTargetPlatforms platform, CodeGenerationRendererOptions options, System.Windows.Threading.Dispatcher dispatcher)
        {
            _options = options;
            _codePlatform = platform;
            PreserveKeyOrder = true;
            this.Platform = ToPlatform(platform);
            Adapter = new CodeGenerationRendererAdapter(platform, Adapter, dispatcher);

            if (options.ReusedContext != null)
            {
                Context = options.ReusedContext;
            }
            else
            {
                Context = new TypeDescriptionContext(Adapter, Platform);
            }

            Transformer = new CodeGenerationTransformer(platform);
        }

        /// <summary>
        /// Arrays are always typed as object, whatever specific type is named.
        /// </summary>
        protected override Type GetObjectTypeForArray(string specificType)
        {
            return typeof(object);
        }

        /// <summary>
        /// Maps each code platform to the matching description platform, with WPF as the fallback
        /// for any value not listed.
        /// </summary>
        private static TypeDescriptionPlatform ToPlatform(CodeGenerationTargetPlatforms platform)
        {
            switch (platform)
            {
                case CodeGenerationTargetPlatforms.Angular:
                    return TypeDescriptionPlatform.Angular;
                case CodeGenerationTargetPlatforms.React:
                    return TypeDescriptionPlatform.React;
                case CodeGenerationTargetPlatforms.WebComponents:
                    return TypeDescriptionPlatform.WebComponents;
                case CodeGenerationTargetPlatforms.WindowsForms:
                    return TypeDescriptionPlatform.WindowsForms;
                case CodeGenerationTargetPlatforms.WPF:
                    return TypeDescriptionPlatform.WPF;
                case CodeGenerationTargetPlatforms.Blazor:
                    return TypeDescriptionPlatform.Blazor;
                case CodeGenerationTargetPlatforms.Kotlin:
                    return TypeDescriptionPlatform.Kotlin;
                case CodeGenerationTargetPlatforms.Swift:
                    return TypeDescriptionPlatform.Swift;
                case CodeGenerationTargetPlatforms.GTK:
                    return TypeDescriptionPlatform.GTK;
            }
            return TypeDescriptionPlatform.WPF;
        }
    }
}
