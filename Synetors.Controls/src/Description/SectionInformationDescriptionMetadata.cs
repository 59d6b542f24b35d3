/*
 * Describes "SectionInformation" to a TypeDescriptionContext. The map lists the
 * SectionInformationDescription properties and a "__marshalByValue" entry. When the context does
 * not already report the map, EnsureMetadata marks it seen and then registers the summary result
 * metadata that the SummaryResults array depends on. Register then adds a constructor and the map
 * under the same name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a 
    /// class that describes the types for sectioninformation description.
    /// </summary>
    public class SectionInformationDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Built on the first call and shared by every context afterwards.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is filled only once.
            if (SectionInformationDescriptionMetadata._metadata == null)
            {
                SectionInformationDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                SectionInformationDescriptionMetadata.FillMetadata(SectionInformationDescriptionMetadata._metadata);
            }	
            // An early return here also skips the summary result registration below.
            if (context.HasMetadata(SectionInformationDescriptionMetadata._metadata))
                return;			
            // Marked before the dependent registration runs.
            context.MarkSeen(SectionInformationDescriptionMetadata._metadata);
            // Registers the element type named in the "SummaryResults" entry.
            DataGridSummaryResultDescriptionMetadata.Register(context);
            
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            // The key matches the private static "__marshalByValue" field on
            // SectionInformationDescription, not a public property.
            metadata["__marshalByValue"] = "Boolean";
            metadata["StartIndex"] = "Number:int";
            metadata["EndIndex"] = "Number:int";
            // The kind after the alias prefix is "DataRef:object".
            metadata["GroupKeyValuesRef"] = "(w:GroupKeyValues,p:GroupKeyValues)DataRef:object";
            // Backs the string[] property on the description.
            metadata["GroupKeyProperties"] = "Array:string";
            // The three parts name the element description type and the interface
            // "ISummaryResult".
            metadata["SummaryResults"] = "Array:DataGridSummaryResultDescription:ISummaryResult";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must precede the next two calls so the field is set before it is registered.
			SectionInformationDescriptionMetadata.EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SectionInformation",BuildDescription);

			context.Register("SectionInformation", SectionInformationDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Returns a new description on each call.
		/// </summary>
		static private object BuildDescription()
		{
			return new SectionInformationDescription();
		}

 		#endregion
    }
}
