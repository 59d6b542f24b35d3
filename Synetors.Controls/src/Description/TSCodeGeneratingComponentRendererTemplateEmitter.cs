/*
 * Adapts generated TypeScript template code and its imports to the Angular, React or Web
 * Components target given to the constructor. WriteImport rewrites each import's package path and
 * name prefixes, registers them, and records Angular EventArgs renames in this instance's
 * _specialAngularTypes. TransformTemplateCode then rewrites prefixes, helper lookups and Angular
 * sender parameters in a template string, consulting the same table. The table belongs to each
 * instance, so renames recorded by a separate handler emitter do not reach templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents.DocumentStructures;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A template emitter for the TS platform.
    /// </summary>
    class TSCodeGeneratingComponentRendererTemplateEmitter : CodeGeneratingComponentRendererTemplateEmitter
    {
        /// <summary>
        /// Target platform that drives PlatformLower, Prefix and the Angular and React branches.
        /// </summary>
        private CodeGenerationTargetPlatforms _platform;

        /// <summary>
        /// Angular rename table: it starts with the row and cell type entries and grows with each
        /// Igx...EventArgs name imported from the Angular main package, stored in its I... form.
        /// </summary>
        Dictionary<string, string> _specialAngularTypes = new Dictionary<string, string>();

        /// <summary>
        /// Creates a new emitter.
        /// </summary>
        /// <param name="options">The options used.</param>
        /// <param name="result">The result to use.</param>
        /// <param name="platform">The platform to target.</param>
        public TSCodeGeneratingComponentRendererTemplateEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result, CodeGenerationTargetPlatforms platform) : base(options, result)
        {
            _platform = platform;
            _specialAngularTypes["IgxRowType"] = "RowType";
            _specialAngularTypes["IgxCellType"] = "CellType";
        }

        /// <summary>
        /// Gets the platform to target as a lowercase string.
        /// </summary>
        protected string PlatformLower
        {
            get
            {
                // Empty for any other platform, which strips the platform words from rewritten
                // paths.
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
                // Target prefix substituted for any Igc, Igr or Igx prefix in imports and template
                // text.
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

            // Group 1 is the braced name list and group 2 the module path; Execute's result is not
            // kept, so only the callback's registrations count.
            CodeGeneratingRegexHelper importsRegex = new CodeGeneratingRegexHelper("import {([^}]+)}\\s+from\\s+['\"]([^'\"]+)['\"]");
            importsRegex.Execute(str, (Func<Func<int, string>, int, int, string>)((getGroup, start, length) =>
            {
                string imports = getGroup(1);
                string location = getGroup(2);

                // Example for Angular: 'pkg-react/grids' becomes 'pkg-angular/grids', and then
                // '/grids' is removed.
                location = location.Replace("webcomponents", PlatformLower);
				location = location.Replace("react", PlatformLower);
				location = location.Replace("angular", PlatformLower);
                if (PlatformLower == "angular" || PlatformLower == "react") {
					if (location.Contains("/grids")) {
						location = location.Replace("/grids", "");
					}
                }
                if (PlatformLower == "angular" && location.Contains("igniteui-angular-grids"))
                {
                    location = location.Replace("igniteui-angular-grids", "igniteui-angular");
                    
                }

                // Each name gets the target prefix. React names also lose a trailing Component,
                // and names from the Angular main package go through the rename table, so
                // IgcRowType becomes IgxRowType and then RowType.
                foreach (string import in imports.Split(','))
                {
                    string impt = import.Trim();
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
					if (impt.StartsWith("Igr") && impt.EndsWith("Component")) {
						impt = impt.Substring(0, impt.Length - "Component".Length);
					}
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
        /// Fixes template code.
        /// </summary>
        /// <param name="key">The code name.</param>
        /// <param name="str">The string to fix.</param>
        /// <returns>The fixed string.</returns>
        protected override string TransformTemplateCode(string key, string str)
        {
            CodeGeneratingRegexHelper componentRegex2 = new CodeGeneratingRegexHelper("(Ig[crx])(\\w+)");
            // Rewrites each Igc/Igr/Igx word to Prefix. It splits off Component so the Angular
            // table sees the full name, then restores the suffix except for React; for example,
            // IgxGridComponent becomes IgrGrid for React.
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
            // A description lookup becomes this.<field> when the result has that description and
            // helper lookups are not forced; otherwise the callback returns null to the helper.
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
            // Unless helper lookups are forced, findByName becomes a direct this.<name> reference.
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

            // Angular sender and argument pairs are folded into one destructured parameter, so
            // (sender: S, e: T) becomes ({ sender, e }: { sender: S, e: T }).
            if (_platform == CodeGenerationTargetPlatforms.Angular)
            {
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
