/*
 * Declares the DAO interfaces and the Access Application interface through which the program works
 * with an Access database over COM. Each type is matched to its COM type by its Guid. Those marked
 * TypeIdentifier are treated by the runtime as equivalent to other declarations of the same COM
 * type, so objects got from the DAO engine can be cast to them. Members marked InternalCall have
 * no .NET body; each call is passed on to the COM object. Object parameters and results marshalled
 * as Struct travel as VARIANTs, and strings marshalled as BStr travel as BSTRs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    /// <summary>
    /// The DAO types that the program calls and the files beside this one refer to, with only the
    /// members called. They bind to the DAO engine through COM, as the others do.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    public interface _DAO
    {
    }

    /// <summary>
    /// Like _DAO, this declares no members; it is named here only as the base of Workspaces.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000000A2-0000-0010-8000-00AA006D2EA4")]
    public interface _DynaCollection
    {
    }

    /// <summary>
    /// The DAO engine's Field object; new Field() creates one through COM.
    /// </summary>
    [ComImport]
    [Guid("00000103-0000-0010-8000-00AA006D2EA4")]
    public class FieldClass
    {
    }

    /// <summary>
    /// CoClass ties the interface to FieldClass, so C# compiles new Field() into creating a
    /// FieldClass through its Guid and using it as a Field.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [CoClass(typeof(FieldClass))]
    [Guid("00000051-0000-0010-8000-00AA006D2EA4")]
    public interface Field : _DAO
    {
        #region Microsoft.Office.Interop.Access.Dao.Field Members
        /// <summary>
        /// DispId 0 is COM's default member, so a late-bound caller that uses the field object
        /// itself reads or writes Value.
        /// </summary>
        [DispId(0)]
        object Value
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In][param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        #endregion
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("00000079-0000-0010-8000-00AA006D2EA4")]
    public interface QueryDef : _DAO
    {
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("0000003B-0000-0010-8000-00AA006D2EA4")]
    public interface Workspaces : _DynaCollection
    {
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    public interface Database : _DAO
    {
        #region Microsoft.Office.Interop.Access.Dao.Database Members
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        void Close();

        /// <summary>
        /// Options is optional: when a C# caller leaves it out, the runtime passes Type.Missing,
        /// which reaches COM as an absent argument, so the engine applies its own default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809364)]
        void Execute([In][MarshalAs(UnmanagedType.BStr)] string Query, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Options);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.Interface)]
        QueryDef CreateQueryDef([Optional][In][MarshalAs(UnmanagedType.Struct)] object Name, [Optional][In][MarshalAs(UnmanagedType.Struct)] object SQLText);

        /// <summary>
        /// Type, Options and LockEdit are variants; this program passes the enums and 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Recordset OpenRecordset([In][MarshalAs(UnmanagedType.BStr)] string Name,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Options,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object LockEdit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        void DeleteQueryDef([In][MarshalAs(UnmanagedType.BStr)] string Name);
        #endregion
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface DBEngine : _DBEngine
    {
    }
}

namespace Microsoft.Office.Interop.Access
{
    [ComImport]
    [TypeIdentifier]
    [Guid("68CCE6C0-6129-101B-AF4E-00AA003F0F07")]
    public interface Application : _Application
    {
    }
}
