/*
 * Configures code-behind emission for React output: IsCodeBehind is true, GetCodeBehindEmitter
 * returns another instance of this class, Prefix is "Igc", and imports are gathered by the base
 * class before WebImportsHalper resolves their packages. IsPlainType decides from type metadata
 * flags alone.
 */
#region using
using System.Collections.Generic;
#endregion
namespace Synetors.Controls.Description
{
    internal class ReactCodeBehindCodeGeneratingComponentRendererCodeEmitter : WebCodeBehindCodeGeneratingComponentRendererCodeEmitter
    {
        #region public functions

        public ReactCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
        {
        }

        public override bool IsCodeBehind
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region protected functions

        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            return new ReactCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }
        protected override string Prefix
        {
            get
            {
                return "Igc";
            }
        }
        protected override void CollectImportsOverride( TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports )
        {
            base.CollectImportsOverride( context, importedTypes, imports );
            // Runs after the base collection, so WebImportsHalper resolves packages for the full
            // list in importedTypes.
            WebImportsHalper.CollectImportsOverride( this.Result, this.PlatformLower, this.PackageName, this.Prefix, context, importedTypes, imports );
        }
        
        /// <summary>
        /// A type is plain only when it carries "__isPlainObject" and either also carries
        /// "__isTSPlainInterface" or lacks "__marshalByValue".
        /// </summary>
        public override bool IsPlainType( string originalType, TypeDescriptionContext context )
        {
            bool isPlain = false;
            object poObj = context.GetMetadata(originalType, "__isPlainObject");
            if (poObj != null)
            {
                if (context.GetMetadata(originalType, "__isTSPlainInterface") != null ||
                        context.GetMetadata(originalType, "__marshalByValue") == null)
                {
                    isPlain = true;
                }
            }

            // In the "grids" package, "__isPlainObject" alone is enough. A type with
            // "__isPlainObject" and "__marshalByValue" but no TS flag is false elsewhere and true
            // here.
            if ( context.GetMetadata(originalType, "__isPlainObject") != null && this.PackageName == "grids")
                isPlain = true;
            return isPlain;
        }
        #endregion
    }
}
