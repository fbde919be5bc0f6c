/*
 * Loads a native library by name and turns its exported functions into delegates of type T until
 * Free releases the module.
 */
using System;
using System.Runtime.InteropServices;
using Skyhook.Systems.Win32;

namespace Skyhook
{
	public class Dll
	{
		private IntPtr Module = IntPtr.Zero;

        public Dll(string name)
		{
            Module = Win32Native.LoadLibrary(name);
		}

		public bool Free()
		{
            return Win32Native.FreeLibrary(Module);
		}

		public T LoadFunction<T>(string name) 
		{
            return Marshal.GetDelegateForFunctionPointer<T>(Win32Native.GetProcAddress(Module, name));
		}
	}
}
