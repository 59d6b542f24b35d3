/*
 * Converts task-list entries read by LegacyAttributeFileReader into CBC ChoiceTaskListItem
 * objects, translating their Random or Fixed type and marking every converted task as included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data.Conjoint;
using ChoiceTaskListItem = BRASATEC.Data.CBC.CBCData.ChoiceTaskListItem;

namespace BRASATEC.Data.CBC
{
    public static class ExtensionMethods
    {
        public static ChoiceTaskType ToCBCChoiceTaskType( this LegacyAttributeFileReader.TaskListItemType ltype )
        {
            switch( ltype )
            {
                case LegacyAttributeFileReader.TaskListItemType.Random:
                    return ChoiceTaskType.Random;
                case LegacyAttributeFileReader.TaskListItemType.Fixed:
                    return ChoiceTaskType.Fixed;
                // Any task type other than Random or Fixed throws, so a new legacy type needs its
                // own case here.
                default:
                    throw new ArgumentException();
            }
        }

        public static ChoiceTaskListItem ToCBCChoiceTaskListItem( this LegacyAttributeFileReader.TaskListItem item )
        {
            return new ChoiceTaskListItem( item.TaskLabel, item.TaskType.ToCBCChoiceTaskType(), true );
        }

        public static IEnumerable<ChoiceTaskListItem> ToCBCChoiceTaskListItemList( this IEnumerable<LegacyAttributeFileReader.TaskListItem> items )
        {
            // Select is lazy, so each item is converted, and an unknown type throws, only when the
            // result is enumerated, and again on every enumeration.
            return items.Select( i => i.ToCBCChoiceTaskListItem() );
        }

    }
}
