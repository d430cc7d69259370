/*
 * Declares the DAO Fields collection as a COM interface whose default indexer, dispatch id 0,
 * returns one Field for a VARIANT key such as a field name or an ordinal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Access.Dao
{
    [ComImport]
    [TypeIdentifier]
    [Guid("00000053-0000-0010-8000-00AA006D2EA4")]
    public interface Fields : _DynaCollection
    {

        #region Microsoft.Office.Interop.Access.Dao.Fields Members
        [DispId(0)]
        Field this[[In][MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        #endregion
    }
}
