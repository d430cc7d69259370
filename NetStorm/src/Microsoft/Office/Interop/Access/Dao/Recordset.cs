/*
 * Declares the DAO Recordset COM interface with the members used for moving the cursor, counting
 * records and adding or editing rows. Fields is its default member.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Access.Dao
{
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Fields")]
    [Guid("00000031-0000-0010-8000-00AA006D2EA4")]
    public interface Recordset : _DAO
    {
        #region Microsoft.Office.Interop.Access.Dao.Recordset Members
        [DispId(105)]
        bool EOF
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            get;
        }

        /// <summary>
        /// For dynaset and snapshot recordsets DAO counts only the records visited so far, so
        /// MoveLast is needed before this gives the full total.
        /// </summary>
        [DispId(116)]
        int RecordCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(116)]
            get;
        }

        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(132)]
        void AddNew();

        /// <summary>
        /// AddNew or Edit starts a change on the current record, and Update with its default
        /// arguments writes it; moving to another record first discards the change.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(133)]
        void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(136)]
        void Edit();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(141)]
        void MoveFirst();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(143)]
        void MoveNext();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(168)]
        void Update([In] int UpdateType = 1, [In] bool Force = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(169)]
        void MoveLast([In] int Options = 0);
        #endregion
    }

    
}
