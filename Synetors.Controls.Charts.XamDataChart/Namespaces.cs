// Namespaces that files of this part import (using) but that hold none of the types built here.
namespace Synetors.Windows.Controls { }
namespace Synetors.Controls.Charts.Util { }
