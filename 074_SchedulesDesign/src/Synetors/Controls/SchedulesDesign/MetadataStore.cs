/*
 * Adds designer metadata through the callback builder passed in, asking a helper for new-item-type
 * attributes for the dialog factory and data connector base types and attaching each to its
 * property by name.
 */
using Synetors.Controls.Schedules;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.SchedulesDesign
{
	internal partial class MetadataStore : IProvideAttributeTable
	{
		private static void AddConnectivityAttributes( AttributeCallbackBuilder callbackBuilder )
		{
			NewItemTypesAttribute dialogFactoryAttr = DesignTimeHelper.CreateNewItemTypesAttribute( typeof( ScheduleDialogFactoryBase ) );
			// The helper may return null, and the property is then left without an attribute
			// instead of being given a null one.
			if ( dialogFactoryAttr != null )
				callbackBuilder.AddCustomAttributes( "DialogFactory", dialogFactoryAttr );

			NewItemTypesAttribute dataConnectorAttr = DesignTimeHelper.CreateNewItemTypesAttribute( typeof( ScheduleDataConnectorBase ) );
			if ( dataConnectorAttr != null )
				callbackBuilder.AddCustomAttributes( "DataConnector", dataConnectorAttr );
		} 
	}
}
