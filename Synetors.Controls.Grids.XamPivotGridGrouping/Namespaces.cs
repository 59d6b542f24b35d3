// Namespaces that the grouping files import (using) but that hold none of their types here; their
// types belong to other suite assemblies or were never used.
namespace Synetors.Olap.Data.Native { }
namespace Synetors.Olap.FlatData.Base { }
namespace Synetors.Olap.FlatData.Advanced { }
namespace Synetors.Olap.Helpers { }
namespace Synetors.Olap.Schema.Base { }
namespace Synetors.Olap.Utilities { }
