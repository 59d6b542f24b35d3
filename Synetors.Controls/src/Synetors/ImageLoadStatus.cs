/*
 * Public enum of image load states; NotExecuted shares Unknown's value 0, so the two compare
 * equal.
 */
using System.Runtime.CompilerServices;

namespace Synetors;

[XamWidget]
[UwpWidget]
[WFWidget]
[SwiftWidget]
[KotlinWidget]
[JAVADontHide]
public enum ImageLoadStatus
{
    Unknown,
    Loading,
    Completed,
    Failed,
    Canceled,
    NotExecuted = Unknown
}
