/*
 * Writes the Kotlin module-registration output. Each module string gets a package reference, and
 * after the "withDescriptions" marker, each module also gets a register call for its description
 * module. The calls register into a lazily created ComponentRenderer getter written to
 * DescriptionRegisterWriter. The fields carry state across EmitModule calls, so call order
 * matters: only modules emitted after the marker are registered, and the getter header is written
 * once, before the first of them. EndModules closes the getter only when the marker was seen.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    internal class KotlinCodeGeneratingComponentRendererModuleEmitter :
        CodeGeneratingComponentRendererModuleEmitter
    {
        /// <summary>
        /// Reset by StartModules and increased once per emitted module. The marker string does not
        /// count.
        /// </summary>
        private int _moduleCount;
        private CodeGenerationTargetPlatforms _platform;

        Dictionary<string, List<string>> _moduleMaps = new Dictionary<string, List<string>>();

        private bool _emitDescriptionModules = false;
        private bool _descriptionHeaderWritten = false;

        public KotlinCodeGeneratingComponentRendererModuleEmitter(CodeGenerationTargetPlatforms platform, CodeGenerationRendererOptions options
            , CodeGeneratingRendererResult result) : base(options, result)
        {
            _platform = platform;
        }

        protected int ModuleCount
        {
            get { return _moduleCount; }
        }

        protected override void StartModules()
        {
            base.StartModules();
            _moduleCount = 0;
        }

        /// <summary>
        /// Gives a short prefix for each listed platform, and an empty string for any other
        /// platform.
        /// </summary>
        protected string Prefix
        {
            get
            {
                switch (_platform)
                {
                    case CodeGenerationTargetPlatforms.WPF: return "Xam";
                    case CodeGenerationTargetPlatforms.WindowsForms: return "Ultra";
                    case CodeGenerationTargetPlatforms.Blazor: return "Igb";
                    case CodeGenerationTargetPlatforms.Kotlin: return "Iga";
                    case CodeGenerationTargetPlatforms.Swift: return "Igs";
                }
                return "";
            }
        }

        protected override void EmitModule(TypeDescriptionContext context, string modString, bool isWebSpecificModule)
        {
            base.EmitModule(context, modString, isWebSpecificModule);

            // On non-Blazor platforms the marker only switches on description registration and
            // adds no package reference. On Blazor it falls through and is handled like an
            // ordinary module name.
            if (modString == "withDescriptions" && _platform != CodeGenerationTargetPlatforms.Blazor)
            {
                _emitDescriptionModules = true;
                return;
            }

            string moduleName = "";
            // "pkg/Mod" adds the package reference pkg and uses Mod as the module name. A single
            // part serves as both. Parts after the second are ignored.
            string[] actualModuleNames = modString.Split(new char[] { '/' });
            if (actualModuleNames.Length == 1)
            {
                moduleName = actualModuleNames[0];
                Result.AddPackageRef(moduleName);
            }
            else
            {
                Result.AddPackageRef(actualModuleNames[0]);
                moduleName = actualModuleNames[1];
            }

            if (_emitDescriptionModules)
            {
                // The getter header is written only before the first description module.
                if (!_descriptionHeaderWritten)
                {
                    _descriptionHeaderWritten = true;
                    DescriptionRegisterWriter.WriteLine("private var _componentRenderer: ComponentRenderer? = null;");
                    DescriptionRegisterWriter.WriteLine("public var Renderer: ComponentRenderer");
                    DescriptionRegisterWriter.IncreaseIndent();
                    DescriptionRegisterWriter.WriteLine("get () {");
                    DescriptionRegisterWriter.IncreaseIndent();
                    DescriptionRegisterWriter.WriteLine("if (this._componentRenderer == null) {");
                    DescriptionRegisterWriter.IncreaseIndent();
                    DescriptionRegisterWriter.WriteLine("this._componentRenderer = ComponentRenderer();");
                    DescriptionRegisterWriter.WriteLine("var context = this._componentRenderer.context;");
                }
                string descModuleName = moduleName;
                // A name ending in Module has that suffix replaced, so GridModule registers
                // GridDescriptionModule. Other names are used unchanged.
                if (descModuleName.EndsWith("Module"))
                {
                    descModuleName = descModuleName.Substring(0, descModuleName.Length - "Module".Length);
                    descModuleName += "DescriptionModule";
                }
                DescriptionRegisterWriter.WriteLine(descModuleName + ".register(context);");
            }
            _moduleCount++;
        }

        /// <summary>
        /// Closes the null-check block, writes the return and closes the getter, undoing the three
        /// indents opened with the header.
        /// </summary>
        protected override void EndModules()
        {
            base.EndModules();

            if (_emitDescriptionModules)
            {
                DescriptionRegisterWriter.DecreaseIndent();
                DescriptionRegisterWriter.WriteLine("}");
                DescriptionRegisterWriter.DecreaseIndent();
                DescriptionRegisterWriter.WriteLine("return this._componentRenderer;");
                DescriptionRegisterWriter.WriteLine("}");
                DescriptionRegisterWriter.DecreaseIndent();
            }

        }
    }
}
