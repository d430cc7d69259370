/*
 * Loads and unloads the native computation library at the path Global supplies, keeping its module
 * handle in a static field shared by both methods. LoadFortranLib must succeed before
 * FreeFortranLib can release anything. Failures in either method become NetSTORMIOException and
 * are shown in a message box rather than rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace NetStorm
{
    public class NativeMethods
    {
        /// <summary>
        /// Returns IntPtr.Zero on failure, which LoadFortranLib checks.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string LoadNetSTORMDll);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr memoryAddressOfNetSTORMDll);
    }

    public class NativeLibrary
    {
        /// <summary>
        /// Zero until a load succeeds, and zero again after a successful free.
        /// </summary>
        static IntPtr memAddr;
        static string dllPath;

        public NativeLibrary()
        {
        }

        public static void LoadFortranLib()
        {
            try
            {
                dllPath = Global.getFortranDllPath();

                if (!File.Exists(dllPath))
                {
                    throw new NetSTORMIOException(dllPath, Global.errorAcroFileNotFound, Path.GetFileName(dllPath));
                }

                memAddr = NativeMethods.LoadLibrary(dllPath);
                
                if (	memAddr.Equals(IntPtr.Zero))
                {
                    throw new NetSTORMIOException(dllPath, Global.errorAcroNotLoadedInMemory, Path.GetFileName(dllPath));
                }
            }
            catch (NetSTORMIOException ee)
            {
                MessageBox.Show(ee.Message, "NetSTORM", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }

        }

        public static void FreeFortranLib()
        {
            try
            {
                bool	memReleased = false;

                dllPath = Global.getFortranDllPath();

                // With no loaded handle, memReleased stays false, so the not-freed error is shown.
                if (!memAddr.Equals(IntPtr.Zero))
                {
                    memReleased = NativeMethods.FreeLibrary(memAddr);
                }

                if (memReleased)
                {
                    memAddr = IntPtr.Zero;
                }
                else
                {
                    throw new NetSTORMIOException(dllPath, Global.errorAcroMemoryNotFreed, Path.GetFileName(dllPath));
                }

            }
            catch (NetSTORMIOException eMem)
            {
                MessageBox.Show(eMem.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }
    }
}
