// Namespaces that files of this part import (using) but that hold none of their types here.
namespace Synetors.Windows.Helpers { }
