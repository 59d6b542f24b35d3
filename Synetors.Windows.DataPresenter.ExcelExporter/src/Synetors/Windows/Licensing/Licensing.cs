// The enum files import this namespace but use nothing from it; the suite's licensing code is not
// among the parts.
namespace Synetors.Windows.Licensing
{
}
