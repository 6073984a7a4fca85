// Stand-in for the Borland RTL of Delphi for .NET: the Win32 types and handle attributes of the
// Windows unit (namespace Borland.Vcl) that the project's own Borland/Vcl/Units/Windows.cs imports
// declare, laid out as the Win32 API defines them, plus the HRESULT marker.
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    /// <summary>Marks an int returned or passed as a COM HRESULT.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class HRESULTAttribute : Attribute { }

    /// <summary>Marks an integer holding a window handle.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class HWNDAttribute : Attribute { }

    /// <summary>Marks an integer holding a module handle.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class HMODULEAttribute : Attribute { }

    /// <summary>Marks an integer holding an instance handle.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class HINSTAttribute : Attribute { }

    /// <summary>Marks an integer holding a menu handle.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class HMENUAttribute : Attribute { }

    public delegate int TFNWndProc(uint hWnd, uint Msg, int wParam, int lParam);
    public delegate void TFNTimerProc(uint hWnd, uint uMsg, uint idEvent, uint dwTime);

    [StructLayout(LayoutKind.Sequential)]
    public struct _RTL_CRITICAL_SECTION
    {
        public IntPtr DebugInfo;
        public int LockCount;
        public int RecursionCount;
        public IntPtr OwningThread;
        public IntPtr LockSemaphore;
        public UIntPtr SpinCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _SYSTEMTIME
    {
        public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct _TIME_ZONE_INFORMATION
    {
        public int Bias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string StandardName;
        public _SYSTEMTIME StandardDate;
        public int StandardBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string DaylightName;
        public _SYSTEMTIME DaylightDate;
        public int DaylightBias;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct _OSVERSIONINFO
    {
        public uint dwOSVersionInfoSize;
        public uint dwMajorVersion;
        public uint dwMinorVersion;
        public uint dwBuildNumber;
        public uint dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string szCSDVersion;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TPoint
    {
        public int X, Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagMSG
    {
        public uint hwnd;
        public uint message;
        public int wParam;
        public int lParam;
        public uint time;
        public TPoint pt;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct tagWNDCLASS
    {
        public uint style;
        public TFNWndProc lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public int hInstance;
        public int hIcon;
        public int hCursor;
        public int hbrBackground;
        public string lpszMenuName;
        public string lpszClassName;
    }

    /// <summary>WNDCLASS as GetClassInfo fills it: the window procedure comes back as an address.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TWndClassInfo
    {
        public uint style;
        public IntPtr lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public int hInstance;
        public int hIcon;
        public int hCursor;
        public int hbrBackground;
        public string lpszMenuName;
        public string lpszClassName;
    }
}
