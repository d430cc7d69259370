/*
 * Declares the parts of the DAO and Access COM type libraries that the data layer calls. These are
 * enums whose values match the library's constants, the DBEngine interface used to open databases
 * and set engine options, and the Access application interface used to open, close and quit a
 * database. The Guid and TypeIdentifier attributes tie each declaration to the library type with
 * the same identity. The DispId attributes give the dispatch ids each member is called through, so
 * none of these values may change.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Access.Dao
{
    [Guid("D5662DFD-B471-3E11-865D-F0177E687E3D")]
    [TypeIdentifier("4ac9e1da-5bad-4ac7-86e3-24f4cdceca28", "Microsoft.Office.Interop.Access.Dao.LockTypeEnum")]
    public enum LockTypeEnum
    {
        /// <summary>
        /// Values are out of ascending order on purpose of matching: each must equal the library
        /// constant, not follow its place in the list.
        /// </summary>
        dbPessimistic = 2,
        dbOptimistic = 3,
        dbOptimisticValue = 1,
        dbOptimisticBatch = 5,
    }

    [Guid("B6CE0046-20C3-340F-985C-3559E85DC5E1")]
    [TypeIdentifier("4ac9e1da-5bad-4ac7-86e3-24f4cdceca28", "Microsoft.Office.Interop.Access.Dao.RecordsetTypeEnum")]
    public enum RecordsetTypeEnum
    {
        dbOpenTable = 1,
        dbOpenDynaset = 2,
        dbOpenSnapshot = 4,
        dbOpenForwardOnly = 8,
        dbOpenDynamic = 16,
    }

    [DefaultMember("Workspaces")]
    [ComImport]
    [TypeIdentifier]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface _DBEngine : _DAO
    {
        #region Microsoft.Office.Interop.Access.Dao._DBEngine Members
        [DispId(0)]
        Workspaces Workspaces
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Options, ReadOnly and Connect are optional VARIANTs. OpenDatabase in this program passes
        /// false for the first two and a connect string for the third.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Database OpenDatabase([In][MarshalAs(UnmanagedType.BStr)] string Name,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Options,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object ReadOnly,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Connect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        void SetOption([In] int Option, [In][MarshalAs(UnmanagedType.Struct)] object Value);
        #endregion
    }
}


namespace Microsoft.Office.Interop.Access
{
    [TypeIdentifier("4affc9a0-5f99-101b-af4e-00aa003f0f07", "Microsoft.Office.Interop.Access.AcQuitOption")]
    [Guid("1451AD50-53DD-3A15-9AD4-9ABEA3E814F8")]
    public enum AcQuitOption
    {
        acQuitPrompt = 0,
        acQuitSaveAll = 1,
        acQuitSaveNone = 2,
    }

    

    [ComImport]
    [Guid("68CCE6C0-6129-101B-AF4E-00AA003F0F07")]
    [TypeIdentifier]
    public interface _Application
    {
        #region Microsoft.Office.Interop.Access._Application Members
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2141)]
        void CloseCurrentDatabase();

        /// <summary>
        /// Called with no argument, Quit uses acQuitSaveAll.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2016)]
        void Quit([In] AcQuitOption Option = AcQuitOption.acQuitSaveAll);

        [DispId(2148)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2148)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2148)]
            [param: In]
            set;
        }

        /// <summary>
        /// Exclusive defaults to false, so the file is opened shared unless a caller asks
        /// otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2382)]
        void OpenCurrentDatabase([In][MarshalAs(UnmanagedType.BStr)] string filepath,
            [In] bool Exclusive = false, [In][MarshalAs(UnmanagedType.BStr)] string bstrPassword = "");
        #endregion
    }
}
