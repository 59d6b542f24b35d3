using System.Linq;

namespace Synetors.Documents.OfficeOpenXml.Core
{
    /// <summary>
    ///		This element specifies a color taken from a predefined set of preset colors.
    /// </summary>
    internal class CT_PresetColor : EG_ColorChoice, IEG_ColorChoice
    {
        /// <summary>
        /// Double dispatch: the visitor receives this preset color and the caller's argument, and
        /// its result is returned unchanged.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
        {
            // Calls the preset-color overload, so visitors handle this choice separately from the
            // other color kinds.
            return visitor.VisitCT_PresetColor(this, argument);
        }

        /// <summary>
        ///         Preset Color Value
        ///     </summary>
        public ST_PresetColorVal Value { get; set; }
    }
}
