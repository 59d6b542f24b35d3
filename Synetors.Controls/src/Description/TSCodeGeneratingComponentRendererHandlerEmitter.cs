/*
 * Adapts generated TypeScript handler code and its imports to one of three web targets: Angular,
 * React or Web Components, as chosen by the platform passed to the constructor. WriteImport parses
 * each import statement, rewrites the package path and the Igc/Igr/Igx prefix of every imported
 * name, and registers the result with the import manager. TransformHandlerCode runs an ordered
 * chain of regex rewrites over handler source text. The two share _specialAngularTypes:
 * WriteImport adds Angular EventArgs renames to it, so a rename only reaches handler code
 * transformed after the matching import was written on the same instance. The on-init overrides
 * add a call to a method named after the camelified key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents.DocumentStructures;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A handler emitter for the TS platform.
    /// </summary>
    class TSCodeGeneratingComponentRendererHandlerEmitter : CodeGeneratingComponentRendererHandlerEmitter
    {
        /// <summary>
        /// Target used by PlatformLower, Prefix and the platform checks in the rewrites;
        /// ComponentPrefix and ComponentSuffix read the inherited Result.Platform instead.
        /// </summary>
        private CodeGenerationTargetPlatforms _platform;

        /// <summary>
        /// Maps Angular type names to the names used in their place. It starts with the two row and
        /// cell entries, and WriteImport adds each Igx...EventArgs name it imports from the Angular
        /// main package, mapped to its I... form. WriteImport and the Angular branch of
        /// TransformHandlerCode both look names up here.
        /// </summary>
        Dictionary<string, string> _specialAngularTypes = new Dictionary<string, string>();

        /// <summary>
        /// Creates a new emitter.
        /// </summary>
        /// <param name="options">The options used.</param>
        /// <param name="result">The result to use.</param>
        /// <param name="platform">The platform to target.</param>
        public TSCodeGeneratingComponentRendererHandlerEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result, CodeGenerationTargetPlatforms platform) : base(options, result)
        {
            _platform = platform;
            _specialAngularTypes["IgxRowType"] = "RowType";
            _specialAngularTypes["IgxCellType"] = "CellType";
        }

        /// <summary>
        /// Emits the call to handle the on init.
        /// </summary>
        /// <param name="key">The lookup key for the item.</param>
        /// <param name="isJS">Whether the platform is JS based.</param>
        protected override void EmitOnInitCall(string key, bool isJS)
        {
            base.EmitOnInitCall(key, isJS);
            // After the base work, adds a statement of the form this.<camelified key>(); to the
            // on-init output, so that output invokes the method generated under that key.
            OnInitWriter.WriteLine("this." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
        }

        /// <summary>
        /// Emits the call to handle the on view init.
        /// </summary>
        /// <param name="key">The lookup key for the item.</param>
        /// <param name="isJS">Whether the platform is JS based.</param>
        protected override void EmitOnViewInitCall(string key, bool isJS)
        {
            base.EmitOnViewInitCall(key, isJS);
            // Same as the on-init case, but written to the on-view-init output.
            OnViewInitWriter.WriteLine("this." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
        }

        /// <summary>
        /// Gets the platform to target as a lowercase string.
        /// </summary>
        protected string PlatformLower
        {
            get
            {
                // Used to rewrite package paths in WriteImport; any other platform yields an empty
                // string, which removes the platform words from a path.
                switch (this._platform)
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

        /// <summary>
        /// Gets the component prefix of the target platform.
        /// </summary>
        protected string Prefix
        {
            get
            {
                // Replaces whichever of Igc, Igr or Igx a source name carries; unlike
                // ComponentPrefix, this reads the constructor's platform.
                switch (this._platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "Igx";
                    case CodeGenerationTargetPlatforms.React:
                        return "Igr";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "Igc";
                    default:
                        return "";
                }
            }
        }


        /// <summary>
        /// Writes an import to the results manager.
        /// </summary>
        /// <param name="importsWriter">The manager to write the import to.</param>
        /// <param name="str">The import string to write.</param>
        protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
        {
			base.WriteImport(importsWriter, str);

            // Captures the braced name list (group 1) and the quoted module path (group 2) of an
            // import statement; Execute's return value is discarded, so the callback only serves
            // to register imports.
            CodeGeneratingRegexHelper importsRegex = new CodeGeneratingRegexHelper("import {([^}]+)}\\s+from\\s+['\"]([^'\"]+)['\"]");
            importsRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
                string imports = getGroup(1);
                string location = getGroup(2);

                // Every platform word becomes the target one, so a path written for any of the
                // three points at the target package. Example for React: 'pkg-webcomponents/grids'
                // becomes 'pkg-react/grids', then the rule below drops '/grids', leaving
                // 'pkg-react'.
                location = location.Replace("webcomponents", PlatformLower);
				location = location.Replace("react", PlatformLower);
				location = location.Replace("angular", PlatformLower);
                if (PlatformLower == "angular" || PlatformLower == "react") {
					if (location.Contains("/grids")) {
						location = location.Replace("/grids", "");
					}
                }
                // Angular grid imports are folded into the main Angular package, so the
                // exact-location check further down matches them too.
                if (PlatformLower == "angular" && location.Contains("igniteui-angular-grids"))
                {
                    location = location.Replace("igniteui-angular-grids", "igniteui-angular");
                    
                }

                // Each comma-separated name is handled on its own, trimmed before the prefix
                // tests.
                foreach (string import in imports.Split(','))
                {
                    string impt = import.Trim();
                    // The three prefix checks run in sequence, so a name with any source prefix
                    // ends with Prefix. For React, IgcGridComponent becomes IgrGridComponent, and
                    // the later checks just rewrite it to itself.
                    if (impt.StartsWith("Igc"))
                    {
                        impt = this.Prefix + impt.Substring(3);
                    }
					if (impt.StartsWith("Igr"))
					{
						impt = this.Prefix + impt.Substring(3);
					}
					if (impt.StartsWith("Igx"))
					{
						impt = this.Prefix + impt.Substring(3);
					}
					// React names drop the Component suffix, so IgrGridComponent is registered as
					// IgrGrid.
					if (impt.StartsWith("Igr") && impt.EndsWith("Component")) {
						impt = impt.Substring(0, impt.Length - "Component".Length);
					}
                    // Only imports from the Angular main package use the rename table. IgxCellType
                    // becomes CellType, and a name such as IgxGridEditEventArgs is recorded and
                    // imported as IGridEditEventArgs. Replace swaps every Igx occurrence in the
                    // name, not just the leading one.
                    if (location.Trim() == "igniteui-angular") {
                        if (_specialAngularTypes.ContainsKey(impt.Trim()))
                        {
                            impt = _specialAngularTypes[impt.Trim()];
                        }
                        if (impt.Trim().StartsWith("Igx") && impt.Trim().EndsWith("EventArgs")) {
                            _specialAngularTypes[impt.Trim()] = impt.Replace("Igx", "I");
                            impt = impt.Replace("Igx", "I");
                        }
                    }
                    importsWriter.AddPackageImport(location.Trim(), impt.Trim());
                    continue;
                }

                return null;
            }));
        }

        /// <summary>
        /// Gets the suffix to apply to component name.
        /// </summary>
        protected virtual string ComponentSuffix
        {
            get
            {
                // Suffix for the sender type built from binding metadata in TransformHandlerCode's
                // event step: Component for Angular and Web Components, empty for every other
                // platform.
                switch (this.Result.Platform)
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
        /// Gets the prefix to apply to component name.
        /// </summary>
        protected virtual string ComponentPrefix
        {
            get
            {
                // Passed with ComponentSuffix to GetItemTypeHelper to build the sender type; it
                // covers more platforms than Prefix and defaults to empty.
                switch (this.Result.Platform)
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
                    case CodeGenerationTargetPlatforms.Blazor:
                        return "Igb";
                    case CodeGenerationTargetPlatforms.Kotlin:
                        return "Iga";
                    case CodeGenerationTargetPlatforms.Swift:
                        return "Igs";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Transforms handler code for the TS language.
        /// </summary>
        /// <param name="str">The current handler string.</param>
        /// <param name="itemName">The item this handler is being generated for.</param>
        /// <returns>The transformed handler code.</returns>
        protected override string TransformHandlerCode(string str, string itemName)
        {
            // fix "new IgrRadialGaugeRangeComponent()"
            CodeGeneratingRegexHelper componentRegex = new CodeGeneratingRegexHelper("(new Ig[crx])(\\w+)(\\(\\))");
            // Step one, React only: a constructor call whose name ends in Component gets ({}) as
            // its argument list. For example, new IgcRadialGaugeRangeComponent() becomes new
            // IgcRadialGaugeRangeComponent({}), and the next step fixes the prefix.
            str = componentRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
                string match1 = getGroup(1);
                string match2 = getGroup(2);
                string match3 = getGroup(3);

                if (_platform == CodeGenerationTargetPlatforms.React && match2.EndsWith("Component")) {
                    // We use `({})` for the react component syntax.
                    match3 = "({})";
                }

                return match1 + match2 + match3;
            }));

            CodeGeneratingRegexHelper componentRegex2 = new CodeGeneratingRegexHelper("(Ig[crx])(\\w+)");
            // Step two rewrites every Igc/Igr/Igx-prefixed word to the target prefix. It splits
            // off a Component suffix so the Angular table lookup sees the full name, then restores
            // the suffix except for React. For Angular, IgcCellType becomes IgxCellType, which is
            // in the table, so the result is CellType; for React, IgcGridComponent becomes
            // IgrGrid. Because this runs before the event step, CustomEvent types there already
            // carry target names.
            str = componentRegex2.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
				string match1 = getGroup(1);
                string match2 = getGroup(2);
                string suffix = "";

                match1 = this.Prefix;

                if (match2.EndsWith("Component")) {
                    suffix = "Component";
                    match2 = match2.Substring(0, match2.Length - suffix.Length);
                }

                if (_platform == CodeGenerationTargetPlatforms.Angular && _specialAngularTypes.ContainsKey(match1 + match2 + suffix))
                {
                    return _specialAngularTypes[match1 + match2 + suffix];
                }

				if (_platform == CodeGenerationTargetPlatforms.React) {
					suffix = "";
				}

				return match1 + match2 + suffix;
            }));


            // Fix description retrieval.
            CodeGeneratingRegexHelper descriptionRegex = new CodeGeneratingRegexHelper("CodeGenHelper\\.getDescription<([^>]+)>\\(\"([^\"]*)\"\\)");
            // Step three turns a description lookup into a direct field access, this.<field>, when
            // the result holds a description of that name and helper lookups are not forced.
            // Otherwise the callback returns null to the helper.
            str = descriptionRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);

                if (this.Result.HasDescription(name) && !this.Result.GenerationOptions.ForceHelperLookups)
                {
                    string varName = this.Result.GetDescriptionField(name);
                    return "this."  + varName;
                }

                return null;
            }));

            // Fix name retrieval.
            CodeGeneratingRegexHelper nameRegex = new CodeGeneratingRegexHelper("CodeGenHelper\\.findByName<([^>]+)>\\(\"([^\"]*)\"\\)");
            // Step four: unless helper lookups are forced, a findByName call becomes this.<name>,
            // so the generated code reads a member of that name directly.
            str = nameRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);


                if (!this.Result.GenerationOptions.ForceHelperLookups)
                {
                    return "this." + name;
                }

                return null;
            }));

            // Fix event handling.
            if (_platform == CodeGenerationTargetPlatforms.React || _platform == CodeGenerationTargetPlatforms.Angular) {
                // Event rewriting applies only to React and Angular, and only while the handler
                // still types its argument as CustomEvent<...>.
                if (str.Contains("CustomEvent<")) {
                    bool foundEvent = true;
                    bool isReactWrapped = false;
                    string senderType = "any";
                    // The sender type is built from the owning type and context of the first
                    // tracked binding that is sourced from itemName and has metadata; it stays any
                    // if none matches. For React, the owning context is also checked for WebGrid
                    // __tagNameWC metadata, which marks the handler as wrapped.
                    foreach (CodeGenerationItemBuilderPropertyInfo info in this.Result.TrackedBindings) {
                        if (info.SourceRef != null && info.SourceRef.Name == itemName && info.MetaData != null) {
                            TypeDescriptionMetadata metadata = info.MetaData;
                            ContextTypeDescription owningModel = metadata.OwningType;
                            string tag = CodeGenerationItemBuilder.GetItemTypeHelper(this.Result.Platform, metadata.OwningType, metadata.OwningContext, this.ComponentPrefix, this.ComponentSuffix);
                            senderType = tag;
                            foundEvent = true;
                            if (this._platform != CodeGenerationTargetPlatforms.React) {
                                break;
                            }
                            isReactWrapped = metadata.OwningContext.GetMetadata("WebGrid", "__tagNameWC") != null;
                            break;
                        }
                    }
                    if (foundEvent) {
						if (_platform == CodeGenerationTargetPlatforms.React) {
							string foundArgsName = null;
							CodeGeneratingRegexHelper customEventRegex = new CodeGeneratingRegexHelper("\\((\\w*): CustomEvent<(\\w*)>\\)");
							// React: (e: CustomEvent<T>) becomes (sender: S, e: T), or just (e: T)
							// when wrapped.
							str = customEventRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
							{
								string argsName = getGroup(1);
								foundArgsName = argsName;
								string eventType = getGroup(2);

								if (isReactWrapped) {
									return "(" + argsName + ": " + eventType + ")";
								}
								return "(sender: " + senderType + ", " + argsName + ": " + eventType + ")";
							}));
						}
						else {
							string foundArgsName = null;
							CodeGeneratingRegexHelper customEventRegex = new CodeGeneratingRegexHelper("\\((\\w*): CustomEvent<(\\w*)>\\)");
							// Angular: the CustomEvent wrapper is dropped, so (e: CustomEvent<T>)
							// becomes (e: T); reads of e.detail are then shortened to e to match
							// the new argument type.
							str = customEventRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
							{
								string argsName = getGroup(1);
								foundArgsName = argsName;
								string eventType = getGroup(2);

								return "(" + argsName + ": " + eventType + ")";
							}));


							// foundArgsName holds the last matched argument name, so only that
							// name's .detail reads are rewritten.
							if (foundArgsName != null)
							{
								CodeGeneratingRegexHelper tetherRegex = new CodeGeneratingRegexHelper("(" + foundArgsName + ")\\.detail");
								str = tetherRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
								{
									string argsName = getGroup(1);
									return argsName;
								}));
							}
						}
                        
                    }
                }
            }

            if (_platform == CodeGenerationTargetPlatforms.Angular)
            {
                // Angular handlers take one destructured object: (sender: S, e: T) becomes ({
                // sender, e }: { sender: S, e: T }). This matches handler text that already has a
                // sender parameter, since the Angular event step above emits none.
                CodeGeneratingRegexHelper angularRegex = new CodeGeneratingRegexHelper("\\(sender:\\s*(\\w*),\\s*(\\w*): (\\w*)\\)");
                str = angularRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
                {
                    string senderType = getGroup(1);
                    string argsName = getGroup(2);
                    string eventType = getGroup(3);
                    
                    return "({ sender, " + argsName + " }: { sender: " + senderType + ", " + argsName + ": " + eventType + " })";
                }));
            }

            return str;
        }
    }
}
