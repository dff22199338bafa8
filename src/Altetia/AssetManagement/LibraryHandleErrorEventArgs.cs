/*
 * Event arguments carrying the LibraryHandle that raised an error.
 */
using System;

namespace Altetia.AssetManagement
{
    public class LibraryHandleErrorEventArgs : EventArgs
    {
	    public LibraryHandle LibraryHandle;
		
		public LibraryHandleErrorEventArgs(LibraryHandle _libraryHandle)
		{
			LibraryHandle = _libraryHandle;
		}
	}
}
