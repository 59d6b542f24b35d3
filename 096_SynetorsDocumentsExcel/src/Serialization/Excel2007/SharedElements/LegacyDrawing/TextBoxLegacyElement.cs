/*
 * Captures the VML textbox element and its whole subtree into LegacyShapeData.TextBoxCache as
 * element caches, not as model objects. Load first caches this element itself. It then walks the
 * children with a callback that files each child's cache under its parent's cache, or at the top
 * of TextBoxCache when there is no parent cache.
 */
using System.Collections.Generic;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class TextBoxLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "textbox";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:vml/textbox";

	#endregion // QualifiedName

        #endregion // Constants

        #region Methods

        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
            LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            shapeData.TextBoxCache = XmlElementBase.CacheElementValues(manager, this, element);

            // Using parentElementCache.Elements keeps grandchildren nested under their own parent.
            // Falling back to TextBoxCache.Elements places direct children under the cache built
            // just above, so that cache must exist before LoadChildElements runs.
            XmlElementBase.BeforeLoadElementCallback beforeCallback =
                delegate( XmlElementBase elementHandler, ElementDataCache parentElementCache, ref List<ElementDataCache> parentElementCacheCollection )
                {
                    parentElementCacheCollection = 
                        (parentElementCache != null ? parentElementCache.Elements : shapeData.TextBoxCache.Elements);
                };

            // isReaderOnNextNode is passed by reference so the caller sees where the child walk
            // left the reader.
            XmlElementBase.LoadChildElements( manager, element, beforeCallback, null, ref isReaderOnNextNode);	    
	}

	#endregion // Load

        #region LoadChildNodes

        /// <summary>
        /// Returns false, because Load reads the children itself through LoadChildElements.
        /// </summary>
        protected override bool LoadChildNodes
        {
            get
            {
                return false;
            }
        }

        #endregion // LoadChildNodes

	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	}

	#endregion Save

        #endregion // Methods
    }
}
