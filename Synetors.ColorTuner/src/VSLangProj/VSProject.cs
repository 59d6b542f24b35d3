/*
 * Local type-equivalent COM definitions for the VSLangProj project surface: VSProject gives a
 * project's References and Events, VSProjectEvents gives ReferencesEvents, and three delegates
 * describe the reference added, changed and removed callbacks, each taking the affected Reference.
 * The TypeIdentifier scope and name on each delegate let the runtime treat it as the same type the
 * interop assembly defines.
 */
using System.Runtime.InteropServices;
using System;

namespace VSLangProj
{
    // _dispReferencesEvents_ReferenceAddedEventHandler delegate
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj._dispReferencesEvents_ReferenceAddedEventHandler")]
    public delegate void _dispReferencesEvents_ReferenceAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] VSLangProj.Reference pReference);

    // _dispReferencesEvents_ReferenceChangedEventHandler delegate
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj._dispReferencesEvents_ReferenceChangedEventHandler")]
    public delegate void _dispReferencesEvents_ReferenceChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] VSLangProj.Reference pReference);

    // _dispReferencesEvents_ReferenceRemovedEventHandler delegate
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj._dispReferencesEvents_ReferenceRemovedEventHandler")]
    public delegate void _dispReferencesEvents_ReferenceRemovedEventHandler([In, MarshalAs(UnmanagedType.Interface)] VSLangProj.Reference pReference);

    /// <summary>
    /// Cast target for a DTE project's Object; VSManager uses an as-cast with it and passes over
    /// any project whose object does not expose this interface.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("2CFB826F-F6BF-480D-A546-95A0381CC411")]
    public interface VSProject
    {
        VSLangProj.References References
        {
            // DispId 1 is the dispatch member this getter binds to on the COM side; the BStr and
            // Interface marshalling attributes describe how each value crosses over.
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
		
        VSLangProj.VSProjectEvents Events
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("F8B92546-F1A2-4066-92F6-FDF2E691A50C")]
    public interface VSProjectEvents
    {
        /// <summary>
        /// Reached through DispId 1 of the events object and returned as a COM interface.
        /// </summary>
        VSLangProj.ReferencesEvents ReferencesEvents
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
