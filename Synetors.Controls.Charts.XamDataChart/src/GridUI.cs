using System.Windows;
using System.Windows.Controls;

using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
}
