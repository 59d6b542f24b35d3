/*
 * One recorded builder property: its metadata, value and source reference, if any.
 */
namespace Synetors.Controls.Description {
	internal class CodeGenerationItemBuilderPropertyInfo
	{
		public TypeDescriptionMetadata MetaData { get; set; }

		public object Value { get; set; }

		public DescriptionRef SourceRef { get; internal set; }
	}
}
