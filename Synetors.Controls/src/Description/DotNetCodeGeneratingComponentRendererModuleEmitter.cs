/*
 * Generates module references and description-module registrations for .NET targets. Each module
 * string adds a package reference to the result. Once a "withDescriptions" entry has been seen on
 * a non-Blazor platform, each later module also gets a Register(context) line inside a generated,
 * lazily created Renderer property. StartModules resets the per-pass state, EmitModule writes the
 * property header once and then one registration per module, and EndModules closes the property.
 * Only modules after "withDescriptions" are registered, because earlier ones are not revisited.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    internal class DotNetCodeGeneratingComponentRendererModuleEmitter : CodeGeneratingComponentRendererModuleEmitter
    {
        private CodeGenerationTargetPlatforms _platform;
        private Dictionary<string, List<string>> _moduleMaps = new Dictionary<string, List<string>>();

        public DotNetCodeGeneratingComponentRendererModuleEmitter(CodeGenerationTargetPlatforms platform, CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : base( options, result)
        {
            _platform = platform;
        }

        /// <summary>
        /// Counts the modules handled in the current pass and is exposed as ModuleCount.
        /// </summary>
        private int _moduleCount = 0;

        private bool _rendererHeaderWritten = false;

        protected int ModuleCount { get { return _moduleCount; } }

        protected override void StartModules()
        {
            base.StartModules();
            // The count and header state are reset on each pass because the Renderer property
            // header is written only once per pass.
            _moduleCount = 0;
            _rendererHeaderWritten = false;
        }

        /// <summary>
        /// Maps each target platform to its control-name prefix. Any other platform gives an empty
        /// string.
        /// </summary>
        protected string Prefix
        {
            get
            {
                switch (_platform)
                {
                    case CodeGenerationTargetPlatforms.WPF:
                        return "Xam";

                    case CodeGenerationTargetPlatforms.WindowsForms:
                        return "Ultra";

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
        /// Set when a "withDescriptions" entry is seen. StartModules does not clear it, so it stays
        /// set for later passes.
        /// </summary>
        private bool _emitDescriptionModules = false;

        protected override void EmitModule(TypeDescriptionContext context, string modString, bool isWebSpecificModule)
        {
            base.EmitModule(context, modString, isWebSpecificModule);

            // On non-Blazor platforms this entry only sets the flag, with no package reference and
            // no count. On Blazor it is treated as an ordinary module name.
            if (modString == "withDescriptions" && _platform != CodeGenerationTargetPlatforms.Blazor)
            {
                _emitDescriptionModules = true;
                return;
            }

            string moduleShortName = "";
            // "P/M" adds package P and uses M as the short name. A single segment serves as both.
            // Segments after the second are ignored.
            string[] modules = modString.Split('/');
            if(modules.Length == 1)
            {
                moduleShortName = modules[0];
                this.Result.AddPackageRef(moduleShortName);
            }
            else
            {
                this.Result.AddPackageRef(modules[0]);
                moduleShortName = modules[1];
            }

            if (_emitDescriptionModules)
            {
                // The Renderer property header is written only for the first module that gets a
                // registration; EndModules closes it.
                if (!_rendererHeaderWritten)
                {
                    _rendererHeaderWritten = true;
                    this.DescriptionRegisterWriter.WriteLine("private ComponentRenderer _componentRenderer = null;");
                    this.DescriptionRegisterWriter.WriteLine("public ComponentRenderer Renderer");
                    this.DescriptionRegisterWriter.WriteLine("{");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("get");
                    this.DescriptionRegisterWriter.WriteLine("{");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("if (this._componentRenderer == null)");
                    this.DescriptionRegisterWriter.WriteLine("{");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("this._componentRenderer = new ComponentRenderer();");
                    this.DescriptionRegisterWriter.WriteLine("var context = this._componentRenderer.Context;");
                }

                string modName = moduleShortName;
                // For example, "GridModule" becomes "GridDescriptionModule". Names that do not end
                // in "Module" are used unchanged.
                if (modName.EndsWith("Module"))
                {
                    modName = modName.Substring(0, modName.Length - "Module".Length);
                    modName += "DescriptionModule";
                }

                this.DescriptionRegisterWriter.WriteLine(modName + ".Register(context);");
            }

            _moduleCount++;
        }

        /// <summary>
        /// The three closing braces end, in order, the null-check block, the getter, and the
        /// property opened in EmitModule. The return statement sits between the first two.
        /// </summary>
        protected override void EndModules()
        {
            base.EndModules();

            if (_emitDescriptionModules)
            {
                this.DescriptionImportsWriter.AddUsing("using Synetors.Controls.Description;");
                this.DescriptionRegisterWriter.DecreaseIndent();
                this.DescriptionRegisterWriter.WriteLine("}");
                this.DescriptionRegisterWriter.DecreaseIndent();
                this.DescriptionRegisterWriter.WriteLine("return this._componentRenderer;");
                this.DescriptionRegisterWriter.WriteLine("}");
                this.DescriptionRegisterWriter.DecreaseIndent();
                this.DescriptionRegisterWriter.WriteLine("}");
            }

        }
    }
}
