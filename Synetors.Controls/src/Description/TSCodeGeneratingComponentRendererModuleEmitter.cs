/*
 * Builds a comma-separated registration list of prefixed module names, grouped package imports
 * and, optionally, description-registration code for TypeScript targets. StartModules resets the
 * count. Each EmitModule call writes one module name to Writer and records where it comes from in
 * _moduleMaps or _importExpressions. EndModules turns those records into imports. A
 * "withDescriptions" entry turns on description output for the modules that follow it; this opens
 * a lazy renderer getter in DescriptionRegisterWriter, which EndModules closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
    internal class TSCodeGeneratingComponentRendererModuleEmitter : CodeGeneratingComponentRendererModuleEmitter
    {
        /// <summary>
        /// Maps a package specifier to the prefixed module names imported from it by name in
        /// EndModules.
        /// </summary>
        private Dictionary<string, List<string>> _moduleMaps = new Dictionary<string, List<string>>();

        CodeGenerationTargetPlatforms _platform;
        int _moduleCount = 0;
        bool _emitDescriptionModules;
        /// <summary>
        /// Makes sure the renderer getter's opening lines are written only once per emitter.
        /// </summary>
        bool _emittedRenderer;
        /// <summary>
        /// Holds override import expressions, each added once and default-imported in EndModules.
        /// </summary>
        HashSet<string> _importExpressions = new HashSet<string>();

        public TSCodeGeneratingComponentRendererModuleEmitter(
            CodeGenerationTargetPlatforms platform, 
            CodeGenerationRendererOptions options, 
            CodeGeneratingRendererResult result) :
            base(options, result)
        {
            this._platform = platform;
        }

        /// <summary>
        /// Resetting the count means the first module of a pass gets no leading comma.
        /// </summary>
        protected override void StartModules()
        {
            base.StartModules();
            this._moduleCount = 0;
        }

        /// <summary>
        /// Prepended to every registered module name. An unlisted platform gets an empty prefix.
        /// </summary>
        protected string Prefix
        {
            get
            {
                switch (this._platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "Igx";
                    case CodeGenerationTargetPlatforms.React:
                        return "Igr";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "Igc";
                }

                return "";
            }
        }

        protected string PlatformLower
        {
            get
            {
                switch (this._platform)
                {
                    case CodeGenerationTargetPlatforms.Angular:
                        return "angular";
                    case CodeGenerationTargetPlatforms.React:
                        return "react";
                    case CodeGenerationTargetPlatforms.WebComponents:
                        return "webcomponents";
                }

                return "";
            }
        }

        protected override void EmitModule(TypeDescriptionContext context, string modString, bool isWebSpecificModule)
        {
            base.EmitModule(context, modString, isWebSpecificModule);

            // This entry is a switch, not a module. Only modules emitted after it get description
            // registration.
            if (modString == "withDescriptions")
            {
                this._emitDescriptionModules = true;
                return;
            }

            string platformString = "igniteui-" + this.PlatformLower + "-core";
            string modName = "";
            // A bare "ChartModule" imports from the platform's core package. In
            // "charts/ChartModule", the part before the slash picks the package: "webinputs" maps
            // to the base platform package, "webgrids" to the "grids" suffix, and anything else is
            // appended as its own suffix. The package reference records the raw first part, or the
            // bare module name.
            string[] parts = modString.Split(new char[] { '/' });
            if (parts.Length == 1)
            {
                modName = parts[0];
                this.Result.AddPackageRef(modName);
            } 
            else
            {
                platformString = parts[0];
                this.Result.AddPackageRef(platformString);

                if (platformString == "webinputs")
                {
                    platformString = "igniteui-" + this.PlatformLower;
                }
                else
                {
                    if(platformString == "webgrids")
                    {
                        platformString = "grids";
                    }

                    platformString = "igniteui-" + this.PlatformLower + "-" + platformString;
                }

                modName = parts[1];
            }


            bool skipRegister = false;
            string variableOverride = null;
            // Builds the metadata lookup name: "ChartModule" becomes "Chart", or "WebChart" for a
            // web-specific module. Replace removes every occurrence of "Module", not only the
            // suffix.
            string importNameOverride = modName.Replace("Module", "");

            if (isWebSpecificModule)
            {
                importNameOverride = "Web" + importNameOverride;
            }

            // Metadata keys carry the platform enum name, for example "__skipModuleRegisterReact".
            if (context.GetMetadata(importNameOverride, "__skipModuleRegister" + this._platform.ToString()) != null)
            {
                skipRegister = true;
            }

            if (context.GetMetadata(importNameOverride, "__importOverride" + this._platform.ToString()) != null)
            {
                variableOverride = context.GetMetadata(importNameOverride, "__importOverride" + this._platform.ToString()).SpecificExternalType;
            }

            // An overridden module gets no named import entry; its expression is recorded for a
            // default import instead.
            if (variableOverride != null)
            {
                if (this._importExpressions.Contains(variableOverride) == false)
                {
                    this._importExpressions.Add(variableOverride);
                }
            }
            else
            {
                if (!this._moduleMaps.ContainsKey(platformString))
                {
                    this._moduleMaps.Add(platformString, new List<string>());
                }
            }

            // Puts a comma before each registered module except the first in the pass.
            if (this._moduleCount > 0 && !skipRegister)
            {
                this.Writer.WriteLine(",");
            }

            if (!skipRegister)
            {
                this.Writer.Write(this.Prefix + modName);
                this._moduleCount++;
            }

            // Only registered modules without an override are imported by name. A skipped module
            // without an override still leaves its package key in place, with nothing added to it.
            if (variableOverride == null && !skipRegister)
            {
                this._moduleMaps[platformString].Add(this.Prefix + modName);
            }

            // This runs even when registration is skipped, so such a module can still have its
            // description module registered.
            if (this._emitDescriptionModules)
            {
                // The getter header opens the getter and an if block without closing them;
                // EndModules writes both closing braces.
                if(!this._emittedRenderer)
                {
                    this._emittedRenderer = true;
                    this.DescriptionRegisterWriter.WriteLine("private _componentRenderer: ComponentRenderer = null;");
                    this.DescriptionRegisterWriter.WriteLine("public get renderer(): ComponentRenderer {");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("if (this._componentRenderer == null) {");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("this._componentRenderer = new ComponentRenderer();");
                    this.DescriptionRegisterWriter.WriteLine("var context = this._componentRenderer.context;");
                    this.DescriptionImportsWriter.AddPackageImport("igniteui-" + this.PlatformLower + "-core", "ComponentRenderer");
                }

                // "ChartModule" becomes "ChartDescriptionModule", and "WebChartDescriptionModule"
                // when web-specific. Names that do not end in "Module" are used unchanged.
                string modNameWithDescriptions = modName;
                if (modNameWithDescriptions.EndsWith("Module"))
                {
                    modNameWithDescriptions = modNameWithDescriptions.Substring(0, modNameWithDescriptions.Length - "Module".Length);
                    modNameWithDescriptions += "DescriptionModule";
                }

                if (isWebSpecificModule)
                {
                    modNameWithDescriptions = "Web" + modNameWithDescriptions;
                }

                this.DescriptionImportsWriter.AddPackageImport("igniteui-" + this.PlatformLower + "-core", modNameWithDescriptions);
                this.DescriptionRegisterWriter.WriteLine(modNameWithDescriptions + ".register(context);");
            }
        }

        protected override void EndModules()
        {
            base.EndModules();

            // Emits one named import per recorded module, grouped under its package specifier.
            foreach (string platform in this._moduleMaps.Keys)
            {
                string importSpec = platform;
                foreach (string mod in this._moduleMaps[platform])
                {
                    this.ImportsWriter.AddPackageImport(importSpec, mod);
                }
            }

            // Each override expression is default-imported under the literal name "@SELF@".
            foreach (string importSpec in this._importExpressions)
            {
                this.ImportsWriter.AddDefaultImport(importSpec, "@SELF@");
            }

            // Closes the if block and the getter opened in EmitModule, after returning the cached
            // renderer.
            if (this._emitDescriptionModules)
            {
                this.DescriptionRegisterWriter.DecreaseIndent();
                this.DescriptionRegisterWriter.WriteLine("}");
                this.DescriptionRegisterWriter.WriteLine("return this._componentRenderer;");
                this.DescriptionRegisterWriter.DecreaseIndent();
                this.DescriptionRegisterWriter.WriteLine("}");
            }
        }
    }
}
