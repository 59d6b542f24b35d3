/*
 * Wraps one untyped object value in a settable property.
 */
namespace Synetors.Controls.Description
{
    public class DescriptionPathEvaluatorResult
    {
        public object Result { get; set; }
    }
}
