/*
 * Declares local COM views of the VSLangProj reference interfaces, marked TypeIdentifier so the
 * runtime matches them by GUID with the full interop types.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace VSLangProj
{
    [ComImport]
    [Guid("35D6FB50-35B6-4C81-B91C-3930B0D95386")]
    [TypeIdentifier]
    public interface Reference
    {
        string Identity
        {
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
		
        string Version
        {
            [DispId(22)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [DefaultMember("Item")]
    [ComImport]
    [Guid("B8758EE4-0553-4BC9-8432-440449D35C14")]
    [TypeIdentifier]
    public interface References : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard NewEnum member; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator so foreach over References works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
