using System;
using System.Runtime.InteropServices;

namespace Nokia.CareSuite.ConnectionManager
{
	/// <summary>
	/// Both calls return an HRESULT, zero meaning success; dimensions count from 1 and the upper
	/// bound is inclusive.
	/// </summary>
	internal class Oleaut32Wrap
	{
		// Parameter3 or other DCM COM Interface byte[] parameter returns safearray type not IntPtr
		[DllImport("oleaut32.dll", SetLastError = true)]
		public static extern Int32 SafeArrayGetUBound(IntPtr lpSafeArray, UInt32 uiDim, ref UInt32 nUbound);

		[DllImport("oleaut32.dll", SetLastError = true)]
		public static extern Int32 SafeArrayGetElement(IntPtr lpSafeArray, ref UInt32 uiIndex, ref IntPtr nValue);
	}

}
