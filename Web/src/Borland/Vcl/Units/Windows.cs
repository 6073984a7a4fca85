/*
 * Declares P/Invoke bindings to Win32 functions in advapi32, kernel32, version and user32, plus
 * two managed helpers. Static initialization first runs the System and Types class constructors,
 * then calls the empty Init. Handles are carried as int or uint rather than IntPtr, and the
 * HMODULE, HINST and HWND attributes mark which kind of handle a value holds. Every binding sets
 * SetLastError, so the runtime keeps the native error code after each call. CreateMutex wraps the
 * raw _CreateMutex to turn a LongBool into the 0 or 1 that the native call takes.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Borland.Vcl.Units
{
    internal sealed class Windows
    {
        /// <summary>
        /// Runs the System and Types static constructors explicitly, so their setup finishes before
        /// Init no matter which class the runtime touches first.
        /// </summary>
        static Windows()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            Init();
        }

        /// <summary>
        /// nSize goes in as the buffer capacity in characters and comes back as the count written,
        /// including the null; GetComputerName below uses the same rule.
        /// </summary>
        [DllImport("advapi32.dll", CharSet=CharSet.Auto, EntryPoint="GetUserName", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetUserName(StringBuilder lpBuffer, ref uint nSize);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="CloseHandle", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool CloseHandle(int hObject);
        /// <summary>
        /// On failure Win32 returns INVALID_HANDLE_VALUE, which reads as -1 in this int, not 0, so
        /// callers must test for -1.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="CreateFile", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, int hTemplateFile);
        /// <summary>
        /// The flag here is a raw int; callers go through CreateMutex, which first reduces a
        /// LongBool to 1 or 0.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="CreateMutex", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int _CreateMutex(IntPtr lpMutexAttributes, int bInitialOwner, string lpName);
        /// <summary>
        /// The critical-section calls all act on one _RTL_CRITICAL_SECTION.
        /// InitializeCriticalSection fills it through out, Enter and Leave are then paired on that
        /// same struct, and DeleteCriticalSection comes last, after which the struct must not be
        /// entered again.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="DeleteCriticalSection", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DeleteCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="EnterCriticalSection", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void EnterCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection);
        /// <summary>
        /// The int is a module handle from LoadLibrary or LoadLibraryEx; a library loaded N times
        /// needs N frees before it unloads.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="FreeLibrary", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool FreeLibrary([HMODULE] int hLibModule);
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetComputerName", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetComputerName(StringBuilder lpBuffer, ref uint nSize);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="GetCurrentProcessId", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetCurrentProcessId();
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="GetCurrentThreadId", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetCurrentThreadId();
        /// <summary>
        /// cchData is the StringBuilder capacity in characters, and the result is the count written
        /// including the null, or 0 on failure; a cchData of 0 returns the size needed instead.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetLocaleInfo", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int GetLocaleInfo(uint Locale, uint LCType, StringBuilder lpLCData, int cchData);
        /// <summary>
        /// The result is the length copied without the null, and a result equal to nSize means the
        /// path was truncated; an hModule of 0 names the current executable.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetModuleFileName", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetModuleFileName([HINST] int hModule, StringBuilder lpFilename, uint nSize);
        /// <summary>
        /// Fixed to Ansi because the native function only takes an ANSI procedure name; a missing
        /// export gives IntPtr.Zero.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="GetProcAddress", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr GetProcAddress([HMODULE] int hModule, string lpProcName);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="GetThreadLocale", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetThreadLocale();
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="GetTimeZoneInformation", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetTimeZoneInformation(out _TIME_ZONE_INFORMATION lpTimeZoneInformation);
        /// <summary>
        /// The caller must set the struct's size field before the call, because the native side
        /// reads it to choose which layout to fill; ref carries that value in.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetVersionEx", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetVersionEx(ref _OSVERSIONINFO lpVersionInformation);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="InitializeCriticalSection", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void InitializeCriticalSection(out _RTL_CRITICAL_SECTION lpCriticalSection);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="LeaveCriticalSection", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void LeaveCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection);
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="LoadLibrary", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [return: HMODULE]
        internal static extern int LoadLibrary(string lpLibFileName);
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="LoadLibraryEx", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [return: HMODULE]
        internal static extern int LoadLibraryEx(string lpLibFileName, int hFile, uint dwFlags);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="PulseEvent", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PulseEvent(int hEvent);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="ReleaseMutex", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ReleaseMutex(int hMutex);
        /// <summary>
        /// lpMode is marked In, so the mode is sent but not copied back; IntPtr.Zero for the other
        /// two pointers leaves those settings unchanged.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="SetNamedPipeHandleState", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SetNamedPipeHandleState(int hNamedPipe, [In] ref uint lpMode, IntPtr lpMaxCollectionCount, IntPtr lpCollectDataTimeout);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="Sleep", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Sleep(uint dwMilliseconds);
        /// <summary>
        /// The uint result tells signaled, abandoned, timed-out and failed waits apart; 0xFFFFFFFF
        /// as dwMilliseconds waits without limit.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, EntryPoint="WaitForSingleObject", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint WaitForSingleObject(int hHandle, uint dwMilliseconds);
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="WaitNamedPipe", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool WaitNamedPipe(string lpNamedPipeName, uint nTimeOut);
        /// <summary>
        /// dwLen should come from a prior GetFileVersionInfoSize call, and lpData must be at least
        /// that long.
        /// </summary>
        [DllImport("version.dll", CharSet=CharSet.Auto, EntryPoint="GetFileVersionInfo", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetFileVersionInfo(string lptstrFilename, uint dwHandle, uint dwLen, [Out] byte[] lpData);
        [DllImport("version.dll", CharSet=CharSet.Auto, EntryPoint="GetFileVersionInfoSize", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetFileVersionInfoSize(string lptstrFilename, out uint lpdwHandle);
        /// <summary>
        /// Bound to the ANSI export, so lpSubBlock is passed as ANSI text. On success lplpBuffer
        /// points inside the block in pBlock and puLen gives the value's length, so pBlock must be
        /// the array that GetFileVersionInfo filled.
        /// </summary>
        [DllImport("version.dll", CharSet=CharSet.Ansi, EntryPoint="VerQueryValueA", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool VerQueryValueA([In] byte[] pBlock, string lpSubBlock, out IntPtr lplpBuffer, out uint puLen);
        /// <summary>
        /// The window handle comes back as a uint, the same form the HWND-marked parameters take; 0
        /// means creation failed.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="CreateWindowEx", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, [HWND] uint hWndParent, [HMENU] uint hMenu, [HINST] int hInstance, IntPtr lpParam);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="DefWindowProc", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int DefWindowProc([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        [DllImport("user32.dll", CharSet=CharSet.Ansi, EntryPoint="DestroyWindow", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool DestroyWindow([HWND] uint hWnd);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="DispatchMessage", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int DispatchMessage([In] ref tagMSG lpMsg);
        /// <summary>
        /// Returns false when the class name is not registered for hInstance, which allows a check
        /// before RegisterClass.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="GetClassInfo", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetClassInfo([HINST] int hInstance, string lpClassName, out TWndClassInfo lpWndClass);
        [DllImport("user32.dll", CharSet=CharSet.Ansi, EntryPoint="KillTimer", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool KillTimer([HWND] uint hWnd, uint uIDEvent);
        /// <summary>
        /// wRemoveMsg decides whether the message leaves the queue; the call returns false at once
        /// when nothing is waiting instead of blocking.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="PeekMessage", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PeekMessage(out tagMSG lpMsg, [HWND] uint hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="PostMessage", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PostMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// Returns the class atom, or 0 on failure, for example when the name is already registered
        /// for that instance.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="RegisterClass", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ushort RegisterClass([In] ref tagWNDCLASS lpWndClass);
        /// <summary>
        /// The TFNTimerProc delegate is marshaled as a native function pointer, so the managed
        /// delegate must stay referenced for as long as the timer can fire; the result is the timer
        /// id that KillTimer takes.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Ansi, EntryPoint="SetTimer", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint SetTimer([HWND] uint hWnd, uint nIDEvent, uint uElapse, TFNTimerProc lpTimerFunc);
        /// <summary>
        /// Two overloads share this entry point: this one stores an int, and the next one installs
        /// a TFNWndProc delegate as the window procedure and returns the previous value as IntPtr,
        /// with the same keep-alive rule as SetTimer.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="SetWindowLong", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SetWindowLong([HWND] uint hWnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="SetWindowLong", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr SetWindowLong([HWND] uint hWnd, int nIndex, TFNWndProc dwNewLong);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="UnregisterClass", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool UnregisterClass(string lpClassName, [HINST] int hInstance);

        /// <summary>
        /// The LongBool is read as an int, and any nonzero value becomes 1, so both -1 and 1 give 1
        /// while 0 stays 0.
        /// </summary>
        internal static int CreateMutex(IntPtr lpMutexAttributes, LongBool bInitialOwner, string lpName)
        {
            return _CreateMutex(lpMutexAttributes, (uint) ((int) bInitialOwner) != 0 ? 1 : 0, lpName);
        }

        /// <summary>
        /// Forwards to System.GetLastError and reads the int as unsigned, so an int of -1 comes out
        /// as 4294967295.
        /// </summary>
        internal static uint GetLastError()
        {
            return (uint) Borland.Delphi.Units.System.GetLastError();
        }

        internal static void Init()
        {
        }

        /// <summary>
        /// Holds one private field for each Windows type alias, typed with the managed type the
        /// alias maps to: TFileTime and FILETIME both map to _FILETIME, and pointer-like aliases
        /// such as PSID and FARPROC map to IntPtr.
        /// </summary>
        private class Types
        {
            private LongBool BOOL;
            private IntPtr PSID;
            private IntPtr PSECURITY_DESCRIPTOR;
            private _RTL_CRITICAL_SECTION TRTLCriticalSection;
            private _RTL_CRITICAL_SECTION RTL_CRITICAL_SECTION;
            private IntPtr FARPROC;
            private IntPtr TFarProc;
            private IntPtr PROC_22;
            private _FILETIME TFileTime;
            private _FILETIME FILETIME;
            private _TIME_ZONE_INFORMATION TTimeZoneInformation;
            private _TIME_ZONE_INFORMATION TIME_ZONE_INFORMATION;
            private IntPtr ENUMRESTYPEPROC;
            private IntPtr ENUMRESNAMEPROC;
            private IntPtr ENUMRESLANGPROC;
            private _OSVERSIONINFO TOSVersionInfo;
            private _OSVERSIONINFO OSVERSIONINFO;
            private IntPtr TWinTrustSubject;
            private tagWNDCLASS TWndClass;
            private tagWNDCLASS WNDCLASS;
            private tagMSG TMsg;
            private tagMSG MSG;
            private IntPtr HDEVNOTIFY;
        }
    }
}
