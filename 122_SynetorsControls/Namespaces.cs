// Namespaces that files of this part import (using) but that hold none of their types here;
// their types belong to other suite assemblies or were never used.
namespace Synetors.Analytics { }
namespace Synetors.Core { }
namespace Synetors.Shared { }
namespace Synetors.Controls.Primitives { }
namespace Synetors.Controls.Charts.Util { }
namespace Synetors.Controls.DataSource.Internal { }
namespace Synetors.Controls.Layouts { }
