/// <summary>
/// Holds compile-time string constants for the resource base name and the assembly's name, product
/// and description; the SR constructor repeats the resource base name as its own literal.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Documents.RichText.Word.strings";

  internal const string       AssemblyName						= "LordeDex.Documents.RichTextDocument.Word.v15.1";
  internal const string       AssemblyProduct						= "Synetors Ultimate";
  internal const string       AssemblyDescriptionBase				= "RichTextDocument Word Serialization Provider Component for WPF";
  internal const string		  ProductTitleSuffix					= "";

}
