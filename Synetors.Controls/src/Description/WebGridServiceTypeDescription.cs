using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Defines the description of type embedded in Synetors.Controls.Grids
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebGridServiceTypeDescription : Description
    {
      /// <summary>
      /// Fields are written only through the setters below, which mark each property dirty.
      /// </summary>
      private WebGridTypeDescription _grid;
      private object _crudService;
      /// <summary>
      /// Cms holds a column moving service description, as its type and metadata signature show.
      /// </summary>
      private WebColumnMovingServiceDescription _cms;            
      
          /// <summary>
          /// Gets the type name of the WidgetDescription.
          /// </summary>
          public virtual string Type { get { return "WebGridServiceType" ;} }
      
      /// <summary>
      /// Initializes a new instance of the WebGridServiceTypeDescription class.
      /// </summary>
      public WebGridServiceTypeDescription()
          : base() { }
      
      #region Properties
      
          /// <summary>
          /// Gets or sets the Grid of the WebGridServiceTypeDescription.
          /// </summary>
          [ClientName("grid")]
          public WebGridTypeDescription Grid
          {
            get { return _grid; }
            set {
              _grid = value;            
              // Only the reference is stored; the grid description is not updated to point back at
              // this service.
              MarkDirty("Grid");
            }
          }
      
          /// <summary>
          /// Gets or sets the CrudService of the WebGridServiceTypeDescription.
          /// </summary>
          [ClientName("crudService")]
          public object CrudService
          {
            get { return _crudService; }
            set {
              _crudService = value;            
              // Typed as object with "Unknown" metadata, so any value including null is stored
              // without checks.
              MarkDirty("CrudService");
            }
          }
      
          /// <summary>
          /// Gets or sets the Cms of the WebGridServiceTypeDescription.
          /// </summary>
          [ClientName("cms")]
          public WebColumnMovingServiceDescription Cms
          {
            get { return _cms; }
            set {
              _cms = value;            
              MarkDirty("Cms");
            }
          }
      #endregion Properties
    }
}
