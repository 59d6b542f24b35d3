/*
 * Emits the module registration section of generated code. It records a package reference for each
 * module string, and it can also write a lazily built renderer property that registers a
 * description module for each module. A "withDescriptions" entry switches on description output on
 * non-Blazor platforms, but only for modules that come after it. StartModules resets the count.
 * The first described module writes the opening of the property, and EndModules writes the
 * closing.
 */
using System.Collections.Generic;
using Synetors.Controls;

namespace Synetors.Controls.Description
{
    internal class SwiftCodeGeneratingComponentRendererModuleEmitter : CodeGeneratingComponentRendererModuleEmitter
    {
        private CodeGenerationTargetPlatforms _platform;
        private int _moduleCount;
        private bool _emitDescriptionModules;
        private Dictionary<string, List<string>> _moduleMaps = new Dictionary<string, List<string>>();
        public SwiftCodeGeneratingComponentRendererModuleEmitter(CodeGenerationTargetPlatforms platform, CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) 
            : base(options, result) {
            
            _platform = platform;
        }
        /// <summary>
        /// Counts only the modules that were registered while description output was on.
        /// </summary>
        protected int ModuleCount
        {
            get
            {
                return _moduleCount;
            }
        }
        protected override void StartModules() {
            
            base.StartModules();
            _moduleCount = 0;

        }
        
        /// <summary>
        /// Maps the target platform to a name prefix, and returns an empty string for any platform
        /// that is not listed.
        /// </summary>
        protected string Prefix {
            get {
                switch (_platform) {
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
        protected override void EmitModule(TypeDescriptionContext context, string modString, bool isWebSpecificModule) {
            base.EmitModule( context, modString, isWebSpecificModule);
            // On non-Blazor platforms "withDescriptions" is a switch rather than a module, so it
            // adds no package reference. On Blazor it is handled like any other module string.
            if (modString == "withDescriptions" && _platform != CodeGenerationTargetPlatforms.Blazor) {
                this._emitDescriptionModules = true;
                return;
            }
            string moduleName = "";
            var parts = modString.Split(new char[] { '/' });
            // A string such as "pkg/GridModule" adds a package reference for "pkg" and uses
            // "GridModule" as the module. A string without a slash is used as both.
            if (parts.Length == 1) {
                moduleName = parts[0];
                this.Result.AddPackageRef(moduleName);
            } else {
                this.Result.AddPackageRef(parts[0]);
                moduleName = parts[1];
            }
            
            
            if (_emitDescriptionModules) {
                // The first described module opens the getter and the null-check block, and later
                // modules only add register lines inside it.
                if (_moduleCount == 0) {
                    this.DescriptionRegisterWriter.WriteLine("private var _componentRenderer: ComponentRenderer? = null;");
                    this.DescriptionRegisterWriter.WriteLine("public var renderer: ComponentRenderer {");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("get {");
                    this.DescriptionRegisterWriter.IncreaseIndent();
                    this.DescriptionRegisterWriter.WriteLine("if (this._componentRenderer == null) {");
                    this.DescriptionRegisterWriter.IncreaseIndent(); 
                    this.DescriptionRegisterWriter.WriteLine("this._componentRenderer = ComponentRenderer();");
                    this.DescriptionRegisterWriter.WriteLine("var context = this._componentRenderer.context;");
                }

                string mod = moduleName;
                // A trailing "Module" is replaced, so "GridModule" registers
                // "GridDescriptionModule". Names without that suffix are used as they stand.
                if (mod.EndsWith("Module")) {
                    mod = mod.Substring(0, mod.Length - "Module".Length);
                    mod += "DescriptionModule";
                }
                this.DescriptionRegisterWriter.WriteLine(mod + ".register(context);");
            }
            // Counts only modules registered while description output is on, so the header is
            // written for the first of them.
            if (_emitDescriptionModules) {
                _moduleCount++;
            }
        }
        protected override void EndModules()
        {
            base.EndModules();
            // These three indent decreases and braces mirror the three openings written for the
            // first described module: the null check, the getter and the property.
            if (_emitDescriptionModules) {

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
