using System;
using System.IO;
using System.Runtime.InteropServices;			// gets support for DLL imports
using System.Security;
using System.Threading;


namespace Agilent.BasebandStudio.N5103.Hardware
{
/// <summary>
/// System.API provides all of the overrides for various API calls to the System DLL.
/// </summary>
public class SystemAPI
{
		[DllImport ("Ole32.DLL")]
		public static extern int CreateObjrefMoniker( IntPtr piUnknown, [Out] out System.Runtime.InteropServices.ComTypes.IMoniker piMoniker );

		
		[DllImport ("Ole32.DLL")]
		public static extern int CreateBindCtx( int reserved, [Out] out System.Runtime.InteropServices.ComTypes.IBindCtx piBindCtx );
		
		
		[DllImport ("oleaut32.DLL")]
		public static extern int RegisterActiveObject( IntPtr piUnknown, byte [] rCLSID, int nFlags, out int pnRegister );
		
		[DllImport ("kernel32.DLL")]
		public static extern int GetCurrentProcessId();

		[DllImport ("kernel32.DLL")]
		public static extern int GetModuleHandle(string ModuleName);

		[DllImport("Kernel32.dll")]
		public static extern IntPtr CreateFile(
			string filename,
			[MarshalAs(UnmanagedType.U4)] FileAccess fileaccess,
			[MarshalAs(UnmanagedType.U4)] FileShare fileshare,
			int securityattributes,
			[MarshalAs(UnmanagedType.U4)] FileMode creationdisposition,
			uint flags,
			IntPtr template);
		
		[DllImport("Kernel32.dll")]
		public static extern bool GetDiskFreeSpace(
			string lpRootPathName,          // address of root path
			out int lpSectorsPerCluster,    // address of sectors per cluster
			out int lpBytesPerSector,       // address of bytes per sector
			out int lpNumberOfFreeClusters, // address of number of free clusters
			out int lpTotalNumberOfClusters // address of total number of clusters
			);
		
		public static long FreeDiskSpace(string RootPathName)
		{
			int bps = 0;
			int spc = 0; 
			int nofc = 0; 
			int notc = 0;
			bool ok = GetDiskFreeSpaceA( RootPathName.ToUpper(), ref spc, ref bps, ref nofc, ref notc); 
			int errcode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
			if ( ok == false && errcode != 0 ) 
				return -1;

			long FreeBytes = (long)bps * spc * nofc;

			return FreeBytes;
		}

		public static int BytesPerSector(string RootPathName)
		{
			int bps = 0;
			int spc = 0; 
			int nofc = 0; 
			int notc = 0;
			bool ok = GetDiskFreeSpaceA( RootPathName.ToUpper(), ref spc, ref bps, ref nofc, ref notc); 
			int errcode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
			if ( ok == false && errcode != 0 ) 
				return -1;

			return bps;
		}
		
		[DllImport("kernel32.dll", SetLastError=true)]
		public static extern bool SetEndOfFile(IntPtr hFile); // handle to file
		
		[DllImport("kernel32.dll", EntryPoint="SetFilePointer", SetLastError=true)]
		static unsafe extern int SetFilePointerWin32(
			IntPtr handle,        // handle to file
            int lo,
            int *hi,
			int origin
			);

		[DllImport("kernel32.dll", SetLastError=true)]
		private static extern bool GetDiskFreeSpaceA(string lpRootPathName, 
			ref int lpSectorsPerCluster,
			ref int lpBytesPerSector,
			ref int lpNumberOfFreeClusters, 
			ref int lpTotalNumberOfClusters);

		public static uint MakeEven(uint Number)
		{
			if ( Number % 2 == 1)
				Number++;
			return Number;
		}

		[DllImport("kernel32.dll", SetLastError=true)]
		public static unsafe extern int WriteFileEx(IntPtr hFile,           // handle to file
			byte[] lpBuffer,        // data buffer
			int nNumberOfBytesToWrite,  // number of bytes to write
			NativeOverlapped *lpOverlapped, // overlapped buffer
			IOCompletionCallback lpCompletionRoutine  // completion routine
			);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static unsafe extern int WriteFile(IntPtr hFile,           // handle to file
			byte* lpBuffer,        // data buffer
			int nNumberOfBytesToWrite,  // number of bytes to write
			ref int nNumberOfBytesWritten, // number of bytes written
			IntPtr nul
			);



        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern void GlobalMemoryStatus(
            ref _MEMORYSTATUS memoryStatus
            );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(IntPtr hObject); 
	}
}
