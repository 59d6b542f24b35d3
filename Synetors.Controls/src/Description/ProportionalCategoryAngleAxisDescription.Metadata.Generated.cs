/*
 * Registers the proportional category angle axis description with a TypeDescriptionContext, adding
 * its four property descriptors on top of the inherited category angle axis ones. Register first
 * registers the base metadata. It then builds this type's static table once and marks it seen in
 * the context. Last, it adds a constructor lambda and the table under the
 * ProportionalCategoryAngleAxis key.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ProportionalCategoryAngleAxisDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            
            // Base entries go in first, so an own key below with the same name would overwrite the
            // inherited descriptor.
            CategoryAngleAxisDescriptionMetadata.FillMetadata(metadata);
            
            // ValueMemberPath
            metadata["ValueMemberPath"] = "String";
    
            // OthersCategoryThreshold
            metadata["OthersCategoryThreshold"] = "Number:double";
    
            // OthersCategoryType
            metadata["OthersCategoryType"] = "ExportedType:string:OthersCategoryType";
            // The @names suffix keys a semicolon-separated list of names, here two, for the
            // OthersCategoryType entry above.
            metadata["OthersCategoryType@names"] = "Number;Percent";
    
            // OthersCategoryText
            metadata["OthersCategoryText"] = "String";
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            
      
        }
    
        /// <summary>
        /// Registers the metadata & constructor for the ProportionalCategoryAngleAxis description
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Base registration runs before this type's, so the inherited metadata is in the
            // context before the derived table is registered.
            CategoryAngleAxisDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor("ProportionalCategoryAngleAxis", () =>
            {
                return new ProportionalCategoryAngleAxisDescription();
            });
          
            context.Register("ProportionalCategoryAngleAxis", _metadata);
            }
    }
}
