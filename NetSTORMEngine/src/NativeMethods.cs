/*
 * Exposes the Win32 LoadLibrary and FreeLibrary calls, so callers can load a native DLL by path
 * and later release the returned module handle.
 */
using System;
using System.Runtime.InteropServices;

namespace NetSTORMEngine
{
    public class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string LoadNetSTORMDll);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr memoryAddressOfNetSTORMDll);
    }

}
