/*
 * P/Invoke declarations to load a native library, find an exported function in it, and free it;
 * each keeps the Win32 error for Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace Skyhook.Systems.Win32
{
    /// <summary>
    /// Native library loading from kernel32.
    /// </summary>
    public static class Win32Native
    {
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string filename);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr module);

        /// <summary>
        /// ExactSpelling: GetProcAddress has no A or W variant.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr module, string procname);
    }
}
