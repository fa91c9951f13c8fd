/*
 * Declares the Windows Script Host shell and shortcut objects as IDispatch COM interfaces with no
 * implementation. CreateShortcut returns its result as an IDispatch object, which can then be used
 * through IWshShortcut. That interface's properties and Save are dispatched by DispId, so the IDs
 * must match the COM object's own.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
	[Guid("F935DC21-1CF0-11D0-ADB9-00C04FD58A0B")]
		[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
		[ComImport]
		public interface IWshShell 
	{
		/// <summary>
		/// The path goes in as a BSTR, and the shortcut object comes back as IDispatch rather than
		/// as a typed interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1002)]
		object CreateShortcut([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
	}
	
	/// <summary>
	/// Calls go through IDispatch by DispId, so only the members used are listed and their order
	/// does not matter.
	/// </summary>
	[Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
		[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
		[ComImport]
		[DefaultMember("FullName")]
		public interface IWshShortcut 
	{
		string Arguments 
		{
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1000)] get;
      [param: In, MarshalAs(UnmanagedType.BStr)]
      [DispId(1000)] set;
		}
		string IconLocation 
		{
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1003)] get;
      [param: In, MarshalAs(UnmanagedType.BStr)]
      [DispId(1003)] set;
		}
		string TargetPath 
		{
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1005)] get;
      [param: In, MarshalAs(UnmanagedType.BStr)]
      [DispId(1005)] set;
		}
    string WorkingDirectory
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1007)] get;
      [param: In, MarshalAs(UnmanagedType.BStr)]
      [DispId(1007)] set;
    }
		/// <summary>
		/// Writes the shortcut, with the property values set on it, to the path given to
		/// CreateShortcut.
		/// </summary>
		[DispId(2001)]
		void Save();
	}
}
