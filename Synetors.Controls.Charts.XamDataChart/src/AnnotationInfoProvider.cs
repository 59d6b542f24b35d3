/*
 * Concrete IAnnotationInfoProvider built by the factory that AnnotationFactoryManager registers;
 * it declares no members.
 */
namespace Synetors.Controls.Charts
{
    class AnnotationInfoProvider : IAnnotationInfoProvider
    {
    }
}
