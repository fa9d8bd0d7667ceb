/*
 * Runs a full-screen display test, and carries the Win32 and C++ runtime imports, memory helpers
 * and module start-up and shut-down logic it depends on. DisplayPatternTest walks six screens
 * through ShowTestScreen. Each screen is a topmost borderless window over the primary screen with
 * its own message loop, which ends on a key or mouse press, on timer expiry, or when CancelTest
 * closes it. The last screen is painted by DrawVesaTestPattern with gradient bands, hatched boxes
 * and a circle. gWndHandle is shared between that loop and CancelTest through Interlocked
 * operations, and the Is… flags carry the outcome back to callers. Most other methods treat C++
 * strings, vectors and allocators as raw pointer layouts over Marshal.AllocHGlobal memory, while
 * LoadCppModule and OnAppDomainUnload count loaded modules and run encoded exit lists in reverse
 * order on unload.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 once by OnAppDomainUnload through Interlocked.Exchange, so the unload work runs at
    /// most once even if the event is raised again; ResetExitLatch puts it back to 0.
    /// FixedAddressValueType keeps each of these statics at one address while the domain lives.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitLatch;
    /// <summary>
    /// Returned to NotStarted by ResetAppDomainProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress appDomainProgress;
    /// <summary>
    /// Returned to NotStarted by ResetShutdownProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress shutdownProgress;
    /// <summary>
    /// 0 until LoadCppModuleCore has finished, then 1; OnAppDomainUnload returns at once while it
    /// is 0, so a module whose load threw is left to CleanupOnLoadFailure.
    /// </summary>
    [FixedAddressValueType]
    internal static int startupState;
    /// <summary>
    /// Cleared by ResetExiting.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isExiting;
    /// <summary>
    /// Returned to NotStarted by ResetLoadProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress loadProgress;
    /// <summary>
    /// Returned to NotStarted by ResetUnloadProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress unloadProgress;
    /// <summary>
    /// End of the per-domain exit list, stored encoded with EncodePointer like its begin pointer;
    /// begin equal to end means an empty list, and RunExitList walks back from here after decoding.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// GCHandle, kept as a raw pointer, whose target is the object EnterLock and ExitLock lock on;
    /// null means no lock object exists. IncrementLockDepth creates it and DecrementLockDepth frees
    /// it when the depth drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* moduleHandleToken;
    /// <summary>
    /// Number of IncrementLockDepth calls not yet matched by DecrementLockDepth; reset to 0
    /// whenever a new lock object is made.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockDepth;
    /// <summary>
    /// Capacity of the per-domain exit list in entries: 32 entries of 8 bytes fill the 256-byte
    /// block that _initatexit_app_domain allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Start of the per-domain exit list, encoded; once decoded it is the address RunExitList
    /// frees, and it is null when no list exists.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Begin and end of the module-wide exit list, with the same encoding and empty-when-equal rule
    /// as the per-domain pair; _exit_callback runs it.
    /// </summary>
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    /// <summary>
    /// Capacity in entries of the module-wide list, set to 32 by _initatexit_m.
    /// </summary>
    internal static ulong __exit_list_size;
    /// <summary>
    /// Set by InitializeDefaultDomainCore, cleared by OnExitCleanup, and one of the inputs to
    /// NeedsInitialization.
    /// </summary>
    internal static bool isDefaultDomainInitialized;
    /// <summary>
    /// True once LoadCppModuleCore has run to its end; read through IsStartupComplete.
    /// </summary>
    internal static bool isStartupComplete;
    /// <summary>
    /// Count of loads recorded by LoadCppModule; whichever unload or cleanup brings it to 0 also
    /// uninitializes the default domain.
    /// </summary>
    internal static int moduleLoadCount;
    /// <summary>
    /// OnExitCleanup calls _cexit and resets the native start-up state only while this is true.
    /// </summary>
    internal static bool isNativeRuntimeStarted;
    /// <summary>
    /// Cleared by OnExitCleanup; one of the inputs to NeedsInitialization.
    /// </summary>
    internal static bool atd;
    /// <summary>
    /// Native runtime start-up state; NeedsInitialization treats any nonzero value as already
    /// started, and OnExitCleanup sets it back to uninitialized.
    /// </summary>
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    /// <summary>
    /// Last DllMain reason recorded for the native runtime. It starts at uint.MaxValue, which is
    /// neither process detach (0) nor attach (1), so __scrt_is_safe_for_managed_code reports true
    /// until a reason is stored.
    /// </summary>
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    /// <summary>
    /// Handle of the test window on screen, shared by the test loop and CancelTest. ShowTestScreen
    /// installs each new window by compare-and-swap and CancelTest takes it by exchanging in null,
    /// so null after a screen means the run was cancelled.
    /// </summary>
    internal static unsafe HWND__* gWndHandle;
    /// <summary>
    /// Per-screen timeout in milliseconds handed to SetTimer; set by setTimeoutValue, and 0 makes
    /// DisplayPatternTest refuse to run.
    /// </summary>
    internal static uint gTimeoutValue;
    /// <summary>
    /// Handed back unchanged by GetResultText.
    /// </summary>
    internal static unsafe sbyte* gResultText;
    /// <summary>
    /// Outcome flags of the last DisplayPatternTest run: cleared when a run starts, set by
    /// DisplayPatternTest and ShowTestScreen, and read through the four accessors below.
    /// </summary>
    internal static bool IsTestCancelled;
    internal static bool IsTestFailed;
    internal static bool IsIncorrectEntry;
    internal static bool IsTestTimeout;

    /// <summary>
    /// Placement allocation: the storage at _Where already exists, so the size is ignored and the
    /// same address is returned.
    /// </summary>
    internal static unsafe void* AllocateMemory(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Frees a narrow string's heap buffer. The fourth 8-byte word of the string holds its
    /// capacity; 15 or less is treated as the inline buffer, and anything above means the first
    /// word points to a heap block of capacity + 1 bytes, the extra byte being the terminator.
    /// Capacity 31 frees 32 bytes; capacity 15 frees nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DestroyString(std.@string* _This)
    {
        ulong capacity = ((ulong*)_This)[3];
        if (capacity > 15uL) {
            FreeSized(*(void**)_This, capacity + 1uL);
        }
    }

    /// <summary>
    /// Copies the bytes of [_First, _Last) to _Right and returns the address just past the copied
    /// bytes in the destination. The byte count is the pointer difference, so element size never
    /// enters, and memmove lets the ranges overlap; the last two parameters are not read.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe std.@string* ConstructStringRange(std.@string* _Right, std.@string* _First, std.@string* _Last, uint __unnamed003, std.@string* __unnamed004)
    {
        ulong bytes = (ulong)((byte*)_Last - (byte*)_First);
        memmove(_Right, _First, bytes);
        return (std.@string*)((byte*)_Right + bytes);
    }

    /// <summary>
    /// Kernel32 pointer encoding pair; the exit lists keep their begin and end pointers and their
    /// entries encoded, and RunExitList turns each back with DecodePointer before use.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Placement form taking the CLR placement tag: returns _Where as given without allocating.
    /// </summary>
    internal static unsafe void* @new(ulong __unnamed000, void* _Where, d.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// C++ standard-library members exported by msvcp140.dll and bound by their mangled names; the
    /// object pointer goes in explicitly as the first argument.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?good@ios_base@std@@QEBA_NXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosGood(std.ios_base* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?flags@ios_base@std@@QEBAHXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IosFlags(std.ios_base* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?width@ios_base@std@@QEBA_JXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?width@ios_base@std@@QEAA_J_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0, long p1);

    [DllImport("msvcp140.dll", EntryPoint = "?sputc@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QEAAHD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreamBufPutChar(std.streambuf* p0, sbyte p1);

    [DllImport("msvcp140.dll", EntryPoint = "?fill@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosFill(std.ios* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?rdbuf@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBAPEAV?$basic_streambuf@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.streambuf* IosRdbuf(std.ios* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?setstate@?$basic_ios@DU?$char_traits@D@std@@@std@@QEAAXH_N@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosSetState(std.ios* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("msvcp140.dll", EntryPoint = "?sputn@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QEAA_JPEBD_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long StreamBufPutN(std.streambuf* p0, sbyte* p1, long p2);

    [DllImport("msvcp140.dll", EntryPoint = "?flush@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ostream* OstreamFlush(std.ostream* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?_Osfx@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamSuffix(std.ostream* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?tie@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBAPEAV?$basic_ostream@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ostream* IosTie(std.ios* p0);

    /// <summary>
    /// Win32 GDI and user32 imports used by the test windows and the drawing code below;
    /// SetLastError lets Marshal.GetLastWin32Error read their error codes afterwards.
    /// </summary>
    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int BitBlt(HDC__* p0, int p1, int p2, int p3, int p4, HDC__* p5, int p6, int p7, uint p8);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DefWindowProcW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* SelectObject(HDC__* p0, void* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PostMessageW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int Arc(HDC__* p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT__* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* CreateCompatibleDC(HDC__* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DestroyWindow(HWND__* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* GetDC(HWND__* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* SetActiveWindow(HWND__* p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FillRect(HDC__* p0, tagRECT* p1, HBRUSH__* p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* CreateWindowExW(uint p0, char* p1, char* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11);

    /// <summary>
    /// Exception-support entry points of vcruntime140.dll; exception objects, throw descriptions
    /// and records cross as raw pointers.
    /// </summary>
    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetSystemMetrics(int p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong SetClassLongPtrW(HWND__* p0, int p1, long p2);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort RegisterClassExW(tagWNDCLASSEXW* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ShowWindow(HWND__* p0, int p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern short GetAsyncKeyState(int p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DispatchMessageW(tagMSG* p0);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HFONT__* CreateFontW(int p0, int p1, int p2, int p3, int p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, char* p13);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

    /// <summary>
    /// Single-precision square root from the C runtime, wrapped by sqrt below.
    /// </summary>
    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern float sqrtf(float p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* p0, ulong p1)
    {
        Marshal.FreeHGlobal((nint)p0);
    }

    /// <summary>
    /// Heap allocation through AllocHGlobal, which throws OutOfMemoryException on failure rather
    /// than returning null.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* @new(ulong _Size)
    {
        return (void*)Marshal.AllocHGlobal((nint)_Size);
    }

    /// <summary>
    /// Forwards to the wide GDI GetObjectW and returns its result, the number of bytes written to
    /// pv.
    /// </summary>
    internal static unsafe int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteDC(HDC__* p0);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TextOutW(HDC__* p0, int p1, int p2, char* p3, int p4);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SetTextColor(HDC__* p0, uint p1);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AdjustWindowRect(tagRECT* p0, uint p1, int p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* SetFocus(HWND__* p0);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetBkMode(HDC__* p0, int p1);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TranslateMessage(tagMSG* p0);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LineTo(HDC__* p0, int p1, int p2);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HPEN__* CreatePen(int p0, int p1, uint p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HICON__* LoadCursorW(HINSTANCE__* p0, char* p1);

    /// <summary>
    /// Raise the C++ length_error and out_of_range errors through msvcp140 with the given message.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xlength_error@std@@YAXPEBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// One 32-bit value from the standard library's random device; NextRandom and the random
    /// adaptors draw through it.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Random_device@std@@YAIXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint ReadRandomDevice();

    [DllImport("msvcp140.dll", EntryPoint = "?_Xout_of_range@std@@YAXPEBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// True while a C++ exception is being thrown and not yet caught.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?uncaught_exception@std@@YA_NXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsExceptionInFlight();

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* GetWindowDC(HWND__* p0);

    [DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetObjectW(void* p0, int p1, void* p2);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MoveToEx(HDC__* p0, int p1, int p2, tagPOINT* p3);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeviceIoControl(void* p0, uint p1, void* p2, uint p3, void* p4, uint p5, uint* p6, _OVERLAPPED* p7);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetRect(tagRECT* p0, int p1, int p2, int p3, int p4);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int KillTimer(HWND__* p0, ulong p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong SetTimer(HWND__* p0, ulong p1, uint p2, void* p3);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteObject(void* p0);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void PostQuitMessage(int p0);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HBRUSH__* CreateSolidBrush(uint p0);

    /// <summary>
    /// C runtime memmove; overlapping source and destination are allowed, which the range and
    /// character copy helpers here rely on.
    /// </summary>
    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

    /// <summary>
    /// msimg32 GradientFill; DrawVesaTestPattern passes six vertices, three rectangles and mode 0,
    /// a horizontal fill.
    /// </summary>
    [DllImport("msimg32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GradientFill(HDC__* p0, _TRIVERTEX* p1, uint p2, void* p3, uint p4, uint p5);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReleaseDC(HWND__* p0, HDC__* p1);

    /// <summary>
    /// Frees a block given its size; the size only mirrors the allocation and is discarded by
    /// delete.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void FreeSized(void* _Ptr, ulong _Bytes)
    {
        delete(_Ptr, _Bytes);
    }

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* BeginPaint(HWND__* p0, tagPAINTSTRUCT* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EndPaint(HWND__* p0, tagPAINTSTRUCT* p1);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// Zeroes p1 bytes at p0 and returns p0 so the call can be chained.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* RtlSecureZeroMemory(void* p0, ulong p1)
    {
        NativeMemory.Clear(p0, (nuint)p1);
        return p0;
    }

    [DllImport("msvcp140.dll", EntryPoint = "?put@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@D@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ostream* OstreamPut(std.ostream* p0, sbyte p1);

    [DllImport("msvcp140.dll", EntryPoint = "?widen@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBADD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosWiden(std.ios* p0, sbyte p1);

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);

    /// <summary>
    /// Allocates the raw block behind a marshal char_buffer; FreeBuffer releases it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* AllocateBuffer(ulong _Bytes)
    {
        return (void*)Marshal.AllocHGlobal((nint)_Bytes);
    }

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetMonitorInfoW(HMONITOR__* p0, tagMONITORINFO* p1);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryDisplayConfig(uint p0, uint* p1, DISPLAYCONFIG_PATH_INFO* p2, uint* p3, DISPLAYCONFIG_MODE_INFO* p4, DISPLAYCONFIG_TOPOLOGY_ID* p5);

    /// <summary>
    /// Move and copy of a string here act on the pointer only: the same address comes back and no
    /// bytes are copied.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe std.@string* MoveString(std.@string* _Val)
    {
        return _Val;
    }

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe std.@string* CopyStringValue(std.@string* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Frees a wide string's heap buffer. A capacity of 7 or less is treated as inline; above that
    /// the first word is a heap block of (capacity + 1) × 2 bytes, so capacity 15 frees 32 bytes
    /// and capacity 7 frees nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DestroyWideString(std.wstring* _First)
    {
        ulong capacity = ((ulong*)_First)[3];
        if (capacity > 7uL) {
            FreeSized(*(void**)_First, (capacity + 1uL) * 2uL);
        }
    }

    /// <summary>
    /// Wide overload of the range copy: again a byte count taken from the pointer difference,
    /// copied with memmove, returning the end of the destination.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe std.wstring* ConstructStringRange(std.wstring* _Right, std.wstring* _First, std.wstring* _Last, uint __unnamed003, std.wstring* __unnamed004)
    {
        ulong bytes = (ulong)((byte*)_Last - (byte*)_First);
        memmove(_Right, _First, bytes);
        return (std.wstring*)((byte*)_Right + bytes);
    }

    /// <summary>
    /// Forwards to DestroyString.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DestroyStringValue(std.@string* _This)
    {
        DestroyString(_This);
    }

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumKeyExW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, char* p5, uint* p6, _FILETIME* p7);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscpy_s(char* p0, ulong p1, char* p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetDisplayConfigBufferSizes(uint p0, uint* p1, uint* p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EnumDisplayDevicesW(char* p0, uint p1, _DISPLAY_DEVICEW* p2, uint p3);

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsicmp(char* p0, char* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EnumDisplaySettingsW(char* p0, uint p1, _devicemodeW* p2);

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumValueW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, uint* p5, byte* p6, uint* p7);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CompareFileTime(_FILETIME* p0, _FILETIME* p1);

    /// <summary>
    /// Frees a block from AllocateBuffer; FreeHGlobal does nothing for a zero pointer, so a
    /// released buffer can be passed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void FreeBuffer(void* _Ptr)
    {
        Marshal.FreeHGlobal((nint)_Ptr);
    }

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception_context();

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception();

    /// <summary>
    /// Gives the managed thread id widened to a pointer, so calls on one thread always return the
    /// same value and different live threads differ.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* _getFiberPtrId()
    {
        return (void*)Environment.CurrentManagedThreadId;
    }

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    /// <summary>
    /// Empty: no stack cookie is set up here.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void __security_init_cookie()
    {
    }

    /// <summary>
    /// Forwards to DispatchMessageW and returns the window procedure's result unchanged.
    /// </summary>
    internal static unsafe long DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageW(lpMsg);
    }

    internal static float sqrt(float _Xx)
    {
        return sqrtf(_Xx);
    }

    /// <summary>
    /// Releases the exception held by an exception_ptr through msvcp140.
    /// </summary>
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* self)
    {
        __ExceptionPtrDestroy(self);
    }

    /// <summary>
    /// Largest stream size, long.MaxValue.
    /// </summary>
    internal static long MaxStreamSize()
    {
        return long.MaxValue;
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Container proxy and iterator-parent hooks: all four bodies are empty, so containers keep no
    /// proxy and iterators never record their parent.
    /// </summary>
    internal static unsafe void ClearContainer(std._Container_base0* self)
    {
    }

    internal static unsafe void SwapContainers(std._Container_base0* self, std._Container_base0* other)
    {
    }

    internal static unsafe void AllocProxy(std._Container_base0* self, std._Fake_allocator* allocator)
    {
    }

    internal static unsafe void AdoptIterator(std._Iterator_base0* self, void* parent)
    {
    }

    /// <summary>
    /// Copies the iterator base's single 8-byte word from _Right and returns self for chaining.
    /// </summary>
    internal static unsafe std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
    {
        *(long*)self = *(long*)_Right;
        return self;
    }

    /// <summary>
    /// Returns self without reading the allocator or container; ReleaseFakeProxy is empty to match.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* ConstructFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return self;
    }

    internal static unsafe void ReleaseFakeProxy(std._Fake_proxy_ptr_impl* self)
    {
    }

    /// <summary>
    /// The TestEvent copy, assignment and construction hooks return self unchanged.
    /// </summary>
    internal static unsafe Diagnostic.TestEvent* CopyTestEvent(Diagnostic.TestEvent* self, Diagnostic.TestEvent* other)
    {
        return self;
    }

    internal static unsafe Diagnostic.TestEvent* AssignTestEvent(Diagnostic.TestEvent* self, Diagnostic.TestEvent* other)
    {
        return self;
    }

    internal static unsafe uint NextRandom(std.random_device* self)
    {
        return ReadRandomDevice();
    }

    internal static unsafe Diagnostic.TestEvent* ConstructTestEvent(Diagnostic.TestEvent* self)
    {
        return self;
    }

    /// <summary>
    /// Reports 1 for every test number without reading testData or writing results.
    /// </summary>
    internal static unsafe ulong RunTestEvent(Diagnostic.TestEvent* self, int number, byte* testData, ushort* results)
    {
        return 1uL;
    }

    internal static unsafe sbyte* GetResultText()
    {
        return gResultText;
    }

    /// <summary>
    /// Closes the test screen from outside its message loop. The exchange reads the handle and
    /// leaves null in one step, so of two racing callers only one gets the handle, and the null
    /// left behind is what ShowTestScreen reads as a cancel. WM_CLOSE (16) is posted rather than
    /// sent, so the window's own thread handles it; DefWindowProcW destroys the window, and
    /// WM_DESTROY makes the procedure post the quit message that ends the loop.
    /// </summary>
    internal static unsafe void CancelTest()
    {
        fixed (HWND__** handle = &gWndHandle) {
            HWND__* window = (HWND__*)Interlocked.Exchange(ref *(nint*)handle, 0);
            // Null means no screen is showing or one was already cancelled, so nothing is posted.
            if (window != null) {
                PostMessageW(window, 16u, 0uL, 0L);
            }
        }
    }

    /// <summary>
    /// The four accessors report the flags left by the last DisplayPatternTest run; they are
    /// cleared only when the next run starts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRepairTestCancelled()
    {
        return IsTestCancelled;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRepairTestFailed()
    {
        return IsTestFailed;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIncorrectValueEntered()
    {
        return IsIncorrectEntry;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRepairTestTimeout()
    {
        return IsTestTimeout;
    }

    /// <summary>
    /// Stores the per-screen timeout in milliseconds for the next DisplayPatternTest; 0 makes that
    /// run stop at once as an incorrect entry.
    /// </summary>
    internal static unsafe void setTimeoutValue(uint timeout)
    {
        gTimeoutValue = timeout;
    }

    /// <summary>
    /// Window procedure of the sixth, patterned screen. UnmanagedCallersOnly lets Windows call it
    /// through the function pointer stored in the window class; managed code does not call it
    /// directly.
    /// </summary>
    [UnmanagedCallersOnly]
    internal static unsafe long VesaWindowProc(HWND__* hWnd, uint message, ulong wParam, long lParam)
    {
        // WM_PAINT (15) draws the pattern, then still falls through to DefWindowProcW.
        if (message == 15u) {
            DrawVesaTestPattern(hWnd);
        } else if (message == 2u || message == 256u || message == 258u || message == 260u || message == 275u || message == 513u || message == 516u) {
            // WM_DESTROY (2), key down (256), character (258), system key down (260), timer (275)
            // and left (513) or right (516) button down all end the screen: the window is
            // destroyed and WM_QUIT is posted, which stops the loop in ShowTestScreen. Because
            // WM_DESTROY is on the list, a close through DefWindowProcW after CancelTest ends the
            // loop the same way.
            DestroyWindow(hWnd);
            PostQuitMessage(0);
            return 0L;
        }
        return DefWindowProcW(hWnd, message, wParam, lParam);
    }

    /// <summary>
    /// Procedure of the five plain-colour screens: the same ending messages as VesaWindowProc and
    /// no painting of its own, so the class background brush fills the window.
    /// </summary>
    [UnmanagedCallersOnly]
    internal static unsafe long SolidTestWindowProc(HWND__* hWnd, uint message, ulong wParam, long lParam)
    {
        if (message == 2u || message == 256u || message == 258u || message == 260u || message == 275u || message == 513u || message == 516u) {
            DestroyWindow(hWnd);
            PostQuitMessage(0);
            return 0L;
        }
        return DefWindowProcW(hWnd, message, wParam, lParam);
    }

    /// <summary>
    /// Runs the six screens in order and returns 1 only if each one was ended by a key or click
    /// before its timer; the first screen that fails, times out or is cancelled stops the run with
    /// 0.
    /// </summary>
    internal static unsafe byte DisplayPatternTest()
    {
        // Flags from the previous run are cleared first so the accessors describe this run only.
        IsTestCancelled = false;
        IsTestFailed = false;
        IsIncorrectEntry = false;
        IsTestTimeout = false;
        // A zero timeout is rejected before any window is made.
        if (gTimeoutValue == 0u) {
            IsIncorrectEntry = true;
            return 0;
        }
        // COLORREF values are laid out 0x00BBGGRR, so the screens are red, green, blue, white and
        // black; the sixth entry, black, is the background behind the pattern.
        uint[] screenColours = { 255u, 65280u, 16711680u, 16777215u, 0u, 0u };
        // Starts from the current gWndHandle so the first compare-and-swap in ShowTestScreen
        // matches whatever a previous run left there; a cancel arriving after this read makes that
        // swap fail and closes the first window.
        HWND__* shownWindow = gWndHandle;
        for (int screen = 0; screen < screenColours.Length; screen++) {
            // Indexes 0 to 4 use the plain procedure and index 5 the patterned one; shownWindow is
            // passed by reference so each screen knows its predecessor's handle.
            if (!ShowTestScreen(screen < 5 ? &SolidTestWindowProc : &VesaWindowProc, screenColours[screen], ref shownWindow)) {
                return 0;
            }
        }
        return 1;
    }

    /// <summary>
    /// Shows one full-screen window and pumps its messages until it quits, returning true only if
    /// the window was made and neither the timer nor CancelTest ended it. The class, brush and
    /// timer it creates are released before returning, so the next screen can reuse the same class
    /// name.
    /// </summary>
    internal static unsafe bool ShowTestScreen(delegate* unmanaged<HWND__*, uint, ulong, long, long> windowProc, uint backgroundColour, ref HWND__* shownWindow)
    {
        // A null module name gives the handle of the process's executable module, which owns the
        // class.
        HINSTANCE__* instance = GetModuleHandleW(null);
        HBRUSH__* background = CreateSolidBrush(backgroundColour);
        tagWNDCLASSEXW windowClass = default;
        // cbSize must equal the structure size or RegisterClassExW fails; all other fields stay
        // zero.
        windowClass.cbSize = (uint)sizeof(tagWNDCLASSEXW);
        windowClass.lpfnWndProc = windowProc;
        windowClass.hInstance = instance;
        // 32512 is IDC_ARROW, the standard arrow cursor.
        windowClass.hCursor = LoadCursorW(null, (char*)32512);
        windowClass.hbrBackground = background;
        ushort classAtom;
        // The class name is pinned only while registering; afterwards the returned atom names the
        // class.
        fixed (char* className = "DisplayDiagTestScreen") {
            windowClass.lpszClassName = className;
            classAtom = RegisterClassExW(&windowClass);
        }
        HWND__* window = null;
        if (classAtom != 0) {
            // Extended style 8 is WS_EX_TOPMOST and 0x90000000 is WS_POPUP | WS_VISIBLE; the size
            // comes from SM_CXSCREEN and SM_CYSCREEN, so the window covers the primary screen. The
            // atom is passed in the class-name slot.
            window = CreateWindowExW(8u, (char*)classAtom, null, 2415919104u, 0, 0, GetSystemMetrics(0), GetSystemMetrics(1), null, null, instance, null);
        }
        // A failed registration (atom 0) or creation marks the run failed and skips the message
        // loop.
        if (window == null) {
            IsTestFailed = true;
        } else {
            // A cancel that cleared the last screen's handle before this window was made closes this one.
            fixed (HWND__** handle = &gWndHandle) {
                // Example: screen 1 showed window A, so shownWindow is A; if CancelTest has
                // already exchanged A for null, the comparison finds null, window B is not
                // installed, and B gets WM_CLOSE before its loop starts.
                if (Interlocked.CompareExchange(ref *(nint*)handle, (nint)window, (nint)shownWindow) != (nint)shownWindow) {
                    PostMessageW(window, 16u, 0uL, 0L);
                }
            }
            // Becomes the expected value for the next screen's compare-and-swap.
            shownWindow = window;
            // SW_SHOW (5).
            ShowWindow(window, 5);
            // Timer id 1 fires every gTimeoutValue milliseconds; the first WM_TIMER reaching the
            // procedure closes the window.
            SetTimer(window, 1uL, gTimeoutValue, null);
            tagMSG message = default;
            // Polls instead of blocking: PeekMessageW with PM_REMOVE (1) and a null window reads
            // any message for this thread, including WM_QUIT (18), which belongs to no window; an
            // empty queue means a 10 ms sleep. After an empty poll, message keeps its last value,
            // so the loop test still works.
            do {
                if (PeekMessageW(&message, null, 0u, 0u, 1u) == 0) {
                    Sleep(10u);
                } else if (message.message != 18u) {
                    // The timeout flag is set before dispatch because dispatching WM_TIMER
                    // destroys the window.
                    if (message.message == 275u) {
                        IsTestTimeout = true;
                    }
                    TranslateMessage(&message);
                    DispatchMessage(&message);
                }
            } while (message.message != 18u);
            // Stops timer 1 once the loop has seen WM_QUIT.
            KillTimer(window, 1uL);
            // Null here means CancelTest took the handle during this screen or before it was
            // installed.
            IsTestCancelled = gWndHandle == null;
        }
        // Unregistered before the next screen registers the same name, which RegisterClassExW
        // refuses while the class exists; the brush is deleted only after the class that used it
        // as background is gone.
        UnregisterClassA((sbyte*)classAtom, instance);
        DeleteObject(background);
        return !IsTestFailed && !IsTestTimeout && !IsTestCancelled;
    }

    /// <summary>
    /// Draws from (x1, y1) to (x2, y2) with whichever pen is selected in hdc; as with LineTo, the
    /// end pixel is not drawn.
    /// </summary>
    internal static unsafe void DrawLine(HDC__* hdc, int x1, int y1, int x2, int y2)
    {
        MoveToEx(hdc, x1, y1, null);
        LineTo(hdc, x2, y2);
    }

    /// <summary>
    /// Draws two white outlined boxes with hatching that spreads out away from one edge: the first
    /// is hatched vertically from its right edge, the second horizontally from its bottom edge. All
    /// coordinates come from the sizes DrawVesaTestPattern works out; for a 1920 × 1080 window the
    /// first box spans x 120 to 1200 and y 485 to 665, the second x 1335 to 1515 and y 449 to 675.
    /// </summary>
    internal static unsafe void DrawRectangles(HDC__* hdc,
                                               int width_one_rectangle,
                                               int blue_gradient_end,
                                               int area_for_each_gradient,
                                               int right,
                                               int circle_start_offset,
                                               int bottom,
                                               int top_bottom_gap)
    {
        // PS_SOLID (0), one pixel wide, white.
        HPEN__* framePen = CreatePen(0, 1, 16777215u);
        double width = width_one_rectangle;
        // A quarter of one rectangle width: 480 × 0.25 = 120 for a 1920-wide window.
        int left = (int)(width * 0.25);
        double gap = top_bottom_gap;
        double halfGap = gap * 0.5;
        // Half a gap and 10 pixels above the end of the fourth band: 405 + 135 − 45 − 10 = 485.
        int top = (int)(blue_gradient_end + area_for_each_gradient - halfGap - 10.0);
        double rightEdge = right;
        double halfWidth = width * 0.5;
        double offset = circle_start_offset;
        // Window width minus half a rectangle, rounded up, minus the circle offset: 1920 − 240 −
        // 480 = 1200.
        int rightLine = (int)(rightEdge - Math.Ceiling(halfWidth) - offset);
        // (135 − 5) × 2 + 405 = 665.
        int bottomLine = (area_for_each_gradient - 5) * 2 + blue_gradient_end;

        // Each segment selects the pen and then restores the previous one, so hdc never holds a
        // pen this method later deletes.
        HPEN__* oldPen = (HPEN__*)SelectObject(hdc, framePen);
        MoveToEx(hdc, left, top, null);
        LineTo(hdc, rightLine, top);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, framePen);
        MoveToEx(hdc, left, bottomLine, null);
        LineTo(hdc, rightLine, bottomLine);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, framePen);
        MoveToEx(hdc, left, top, null);
        LineTo(hdc, left, bottomLine);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, framePen);
        MoveToEx(hdc, rightLine, top, null);
        // LineTo leaves out its end pixel; going one past the bottom fills the bottom-right
        // corner.
        LineTo(hdc, rightLine, bottomLine + 1);
        SelectObject(hdc, oldPen);

        // The hatching gets a second pen of the same style and colour.
        HPEN__* hatchPen = CreatePen(0, 1, 16777215u);
        // Three lines two pixels apart just inside the right edge: x 1198, 1196 and 1194.
        int x = rightLine - 2;
        uint count = 3u;
        do {
            oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
            MoveToEx(hdc, x, top, null);
            LineTo(hdc, x, bottomLine);
            x -= 2;
            count--;
            SelectObject(hdc, oldPen);
        } while (count > 0u);

        // Spaced hatching: each line sits spacing / 2 pixels left of the last and the spacing
        // grows by 1 each time, so lines thin out leftward. From 1193 with spacing 7 the lines
        // fall at 1190, 1186, 1182, 1177 and so on, while the last line stays more than the
        // spacing to the right of the left edge.
        int lineX = rightLine - 7;
        int spacingX = 7;
        // The guard skips the loop when the box is too narrow for even one spaced line.
        if (lineX > left + 7) {
            do {
                oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
                int nextX = lineX - spacingX / 2;
                MoveToEx(hdc, nextX, top, null);
                LineTo(hdc, nextX, bottomLine);
                lineX = nextX;
                spacingX++;
                SelectObject(hdc, oldPen);
            } while (lineX > spacingX + left);
        }

        // Second box: left at 1920 − 240 − 480 + 135 = 1335 (half width not rounded up here), top
        // at a third of the height plus one gap, (int)(1080 × 0.3333 + 90) = 449, right at 1335 +
        // 135 + 45 = 1515, bottom at 135 × 2 + 405 = 675.
        int secondLeft = (int)(rightEdge - halfWidth - offset + area_for_each_gradient);
        int secondTop = (int)(bottom * 0.3333 + gap);
        int secondRight = (int)(secondLeft + area_for_each_gradient + halfGap);
        int secondBottom = area_for_each_gradient * 2 + blue_gradient_end;

        oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
        MoveToEx(hdc, secondLeft, secondTop, null);
        LineTo(hdc, secondLeft, secondBottom);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
        MoveToEx(hdc, secondRight, secondTop, null);
        LineTo(hdc, secondRight, secondBottom);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
        MoveToEx(hdc, secondLeft, secondTop, null);
        LineTo(hdc, secondRight, secondTop);
        SelectObject(hdc, oldPen);
        oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
        MoveToEx(hdc, secondLeft, secondBottom, null);
        // One past the right edge so the corner pixel is drawn.
        LineTo(hdc, secondRight + 1, secondBottom);
        SelectObject(hdc, oldPen);

        // The same three tight lines, now horizontal above the bottom edge: y 673, 671 and 669.
        int y = secondBottom - 2;
        count = 3u;
        do {
            oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
            MoveToEx(hdc, secondLeft, y, null);
            LineTo(hdc, secondRight, y);
            y -= 2;
            count--;
            SelectObject(hdc, oldPen);
        } while (count > 0u);

        // Spaced horizontal lines moving upward by the same rule as the vertical ones: from 668
        // they fall at 665, 661, 657, 652 and so on.
        int lineY = secondBottom - 7;
        int spacingY = 7;
        if (lineY > secondTop + 7) {
            do {
                oldPen = (HPEN__*)SelectObject(hdc, hatchPen);
                int nextY = lineY - spacingY / 2;
                MoveToEx(hdc, secondLeft, nextY, null);
                LineTo(hdc, secondRight, nextY);
                lineY = nextY;
                spacingY++;
                SelectObject(hdc, oldPen);
            } while (lineY > spacingY + secondTop);
        }
        // Both pens are already deselected, so deleting them releases them.
        DeleteObject(hatchPen);
        DeleteObject(framePen);
    }

    /// <summary>
    /// Paints the sixth screen on WM_PAINT: a black fill, three horizontal gradient bands, the two
    /// hatched boxes, a circle toward the bottom-right corner and a one-pixel white frame on the
    /// window edge.
    /// </summary>
    internal static unsafe void DrawVesaTestPattern(HWND__* hWnd)
    {
        tagPAINTSTRUCT paint;
        HDC__* hdc = BeginPaint(hWnd, &paint);
        tagRECT screen;
        // GetWindowRect gives screen coordinates, so width and height are differences; for a
        // full-screen window they equal the display size.
        GetWindowRect(hWnd, &screen);
        int right = screen.right - screen.left;
        int bottom = screen.bottom - screen.top;
        // Sizes are fractions of the window: for 1920 × 1080 each band is 135 high, the bands end
        // at 405, rectangle width and circle offset are 480 and the gap is 90. Integer division
        // truncates, so a width of 1366 gives 341 for both quarter values.
        int area_for_each_gradient = bottom / 8;
        int blue_gradient_end = area_for_each_gradient * 3;
        int width_one_rectangle = right / 4;
        int circle_start_offset = right / 4;
        int top_bottom_gap = bottom / 12;

        HBRUSH__* blackBrush = CreateSolidBrush(0u);
        // The same RECT is reused from the origin to fill the whole client area black.
        SetRect(&screen, 0, 0, right, bottom);
        FillRect(hdc, &screen, blackBrush);
        DeleteObject(blackBrush);

        // Vertices pair up as (0, 1), (2, 3) and (4, 5), each pair giving opposite corners of one
        // band from x 0 to right, in rows 0–135, 135–270 and 270–405 for a height of 1080. Each
        // odd vertex carries one channel at 0xFF00 in the 16-bit TRIVERTEX scale, so the bands
        // shade horizontally toward red, green and blue at the right edge.
        _TRIVERTEX* bands = stackalloc _TRIVERTEX[6];
        bands[1] = new _TRIVERTEX { x = right, y = area_for_each_gradient, Red = 65280 };
        bands[2].y = area_for_each_gradient;
        bands[3] = new _TRIVERTEX { x = right, y = area_for_each_gradient * 2, Green = 65280 };
        bands[4].y = area_for_each_gradient * 2;
        bands[5] = new _TRIVERTEX { x = right, y = blue_gradient_end, Blue = 65280 };
        // Index pairs naming the two vertices of each rectangle; GradientFill reads three pairs.
        uint* bandRects = stackalloc uint[] { 0u, 1u, 2u, 3u, 4u, 5u };
        GradientFill(hdc, bands, 6u, bandRects, 3u, 0u);

        DrawRectangles(hdc, width_one_rectangle, blue_gradient_end, area_for_each_gradient, right, circle_start_offset, bottom, top_bottom_gap);

        HPEN__* whitePen = CreatePen(0, 1, 16777215u);
        HPEN__* oldPen = (HPEN__*)SelectObject(hdc, whitePen);
        // Diameter is circle offset minus gap, 480 − 90 = 390, and the bounding box starts one
        // circle offset in from the right and bottom edges, at (1440, 600).
        int diameter = circle_start_offset - top_bottom_gap;
        int circleLeft = right - circle_start_offset;
        int circleTop = bottom - circle_start_offset;
        // Arc with the same start and end point draws the whole ellipse, and the square bounding
        // box makes it a circle.
        Arc(hdc, circleLeft, circleTop, circleLeft + diameter, circleTop + diameter, circleLeft, circleTop + diameter / 2, circleLeft, circleTop + diameter / 2);
        // Window frame: each edge ends one pixel inside, so the lines lie on the last row and
        // column.
        DrawLine(hdc, 0, 0, right - 1, 0);
        DrawLine(hdc, right - 1, 0, right - 1, bottom - 1);
        DrawLine(hdc, right - 1, bottom - 1, 0, bottom - 1);
        DrawLine(hdc, 0, bottom - 1, 0, 0);
        SelectObject(hdc, oldPen);
        DeleteObject(whitePen);
        // EndPaint pairs with BeginPaint and validates the painted area, so WM_PAINT is not sent
        // again for it.
        EndPaint(hWnd, &paint);
    }

    /// <summary>
    /// Iterators here are a single 8-byte pointer; stepping back one int subtracts 4 bytes.
    /// </summary>
    internal static unsafe std.int_iterator* DecrementIntIterator(std.int_iterator* self)
    {
        *(long*)self -= 4L;
        return self;
    }

    /// <summary>
    /// begin() copies the vector's first word, its data pointer.
    /// </summary>
    internal static unsafe std.vector_int_iterator* VectorBegin(std.vector_int* self, std.vector_int_iterator* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Appends a copy of *_Val through AppendToVector, which grows the storage when it is full.
    /// </summary>
    internal static unsafe void VectorPushBack(std.vector_int* self, int* _Val)
    {
        AppendInt(self, _Val);
    }

    internal static unsafe void DestroyVector(std.vector_int* self)
    {
        FreeIntVector(self);
    }

    /// <summary>
    /// Stores the raw pointer as the iterator; the container argument is not recorded.
    /// </summary>
    internal static unsafe std.vector_int_iterator* ConstructIntIterator(std.vector_int_iterator* self, int* pointer, std._Container_base0* container)
    {
        *(long*)self = (long)pointer;
        return self;
    }

    /// <summary>
    /// String release hooks with empty bodies; string heap buffers are freed only through
    /// DestroyString and DestroyWideString.
    /// </summary>
    internal static unsafe void ReleaseWideStringStorage(std.wstring_pair* self)
    {
    }

    internal static unsafe void ReleaseStringStorage(std.string_pair* self)
    {
    }

    internal static unsafe void ReleaseWideStringValue(std.wstring_val* self)
    {
    }

    internal static unsafe void ReleaseStringValue(std.string_val* self)
    {
    }

    /// <summary>
    /// Same 4-byte step back as DecrementIntIterator.
    /// </summary>
    internal static unsafe std.vector_int_iterator* DecrementVectorIterator(std.vector_int_iterator* self)
    {
        *(long*)self -= 4L;
        return self;
    }

    internal static unsafe int* IteratorPointer(std.vector_int_iterator* self)
    {
        return (int*)*(long*)self;
    }

    internal static unsafe std.vector_int_const_iterator* ConstructConstIterator(std.vector_int_const_iterator* self, int* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// The allocator is taken to live at the start of the object, so the address is only recast;
    /// the getters below follow the same rule.
    /// </summary>
    internal static unsafe std.allocator_wchar* GetWideStringAllocator(std.wstring* self)
    {
        return (std.allocator_wchar*)self;
    }

    internal static unsafe void ReleaseWideStringBuffer(std.wstring_val._Bxty* self)
    {
    }

    internal static unsafe std.allocator_char* GetStringAllocator(std.@string* self)
    {
        return (std.allocator_char*)self;
    }

    internal static unsafe std.allocator_char* GetStringAllocatorConst(std.@string* self)
    {
        return (std.allocator_char*)self;
    }

    internal static unsafe void ReleaseStringBuffer(std.string_val._Bxty* self)
    {
    }

    internal static unsafe std.allocator_char* CopyStringAllocator(std.allocator_char* self, std.allocator_char* _Al)
    {
        return self;
    }

    /// <summary>
    /// char_traits end-of-file value, -1; AreEqual compares such values with ==.
    /// </summary>
    internal static int EofValue()
    {
        return -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreEqual(int _Left, int _Right)
    {
        return _Left == _Right;
    }

    [SpecialName]
    internal static unsafe std.allocator_char* ConstructStringAllocator(std.allocator_char* self, std.allocator_char* other)
    {
        return self;
    }

    internal static unsafe std.vector_int_const_iterator* DecrementConstIterator(std.vector_int_const_iterator* self)
    {
        *(long*)self -= 4L;
        return self;
    }

    internal static unsafe int* ConstIteratorPointer(std.vector_int_const_iterator* self)
    {
        return (int*)*(long*)self;
    }

    internal static unsafe std.allocator_int* GetIntAllocator(std.vector_int* self)
    {
        return (std.allocator_int*)self;
    }

    /// <summary>
    /// Returns the pointer to the larger value; on a tie _Left is returned.
    /// </summary>
    internal static unsafe ulong* MaxOf(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Left >= *_Right) {
            result = _Left;
        } else {
            result = _Right;
        }
        return result;
    }

    internal static unsafe std.allocator_wchar* GetWideStringAllocatorFromPair(std.wstring_pair* self)
    {
        return (std.allocator_wchar*)self;
    }

    internal static unsafe void ClearWideStringBuffer(std.wstring_val._Bxty* self)
    {
    }

    internal static unsafe std.allocator_char* GetStringAllocatorFromPair(std.string_pair* self)
    {
        return (std.allocator_char*)self;
    }

    internal static unsafe std.allocator_char* GetStringAllocatorFromPairConst(std.string_pair* self)
    {
        return (std.allocator_char*)self;
    }

    internal static unsafe void SwapStrings(std.@string* self, std.@string* _Right)
    {
    }

    internal static unsafe void ClearStringBuffer(std.string_val._Bxty* self)
    {
    }

    internal static unsafe void ResetStringValue(std.string_val* self)
    {
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Copies _Count bytes; memmove lets the ranges overlap.
    /// </summary>
    internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count);
        return _First1;
    }

    internal static unsafe void AssignWideChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe std.allocator_int* GetIntAllocatorFromPair(std.vector_int_pair* self)
    {
        return (std.allocator_int*)self;
    }

    internal static unsafe void DestroyCharPointerRange(sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// Exchanges two ints through a temporary.
    /// </summary>
    internal static unsafe void SwapInts(int* _Left, int* _Right)
    {
        var num = *_Left;
        *_Left = *_Right;
        *_Right = num;
    }

    /// <summary>
    /// The ceiling of an int is the int itself, returned as a double.
    /// </summary>
    internal static double Ceiling(int _Left)
    {
        return Math.Ceiling((double)_Left);
    }

    /// <summary>
    /// Two iterators differ when their stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntIteratorsDiffer(std.int_iterator* _Left, std.int_iterator* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }

    internal static unsafe std.ga* ForwardValue(std.ga* _Val)
    {
        return _Val;
    }

    internal static unsafe std.@string* ForwardString(std.@string* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the pointer to the smaller value; on a tie _Left is returned.
    /// </summary>
    internal static unsafe ulong* MinOf(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Right >= *_Left) {
            result = _Left;
        } else {
            result = _Right;
        }
        return result;
    }

    /// <summary>
    /// Lengths pass through unchanged.
    /// </summary>
    internal static ulong ConvertLength(ulong _Len)
    {
        return _Len;
    }

    internal static unsafe std.allocator_char* ForwardStringAllocator(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.vector_int_iterator* ForwardIterator(std.vector_int_iterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyIntRange(int* _First, int* _Last, std.allocator_int* _Al)
    {
    }

    internal static unsafe char* ForwardWideChars(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.string_val* ForwardStringValue(std.string_val* _Val)
    {
        return _Val;
    }

    internal static unsafe void ConstructCharPointer(sbyte** _Obj, sbyte** value)
    {
        *_Obj = *value;
    }

    internal static unsafe sbyte* ForwardChars(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void DestroyWideCharPointer(char** _Obj)
    {
    }

    internal static unsafe void DestroyCharPointer(sbyte** _Obj)
    {
    }

    [SpecialName]
    internal static unsafe std.allocator_wchar* ConstructWideStringAllocator(std.allocator_wchar* self, std.allocator_wchar* other)
    {
        return self;
    }

    internal static unsafe std.vector_int_iterator* ToVectorIterator(std.int_iterator* self)
    {
        return (std.vector_int_iterator*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorsDiffer(std.vector_int_const_iterator* self, std.vector_int_const_iterator* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    internal static unsafe std.allocator_int* ConstructIntAllocator(std.allocator_int* self)
    {
        return self;
    }

    /// <summary>
    /// Largest wide-string length, long.MaxValue − 1.
    /// </summary>
    internal static unsafe ulong WideStringMaxSize(std.wstring* self)
    {
        return 9223372036854775806uL;
    }

    internal static unsafe std.allocator_wchar* ConstructWideStringAllocator(std.allocator_wchar* self)
    {
        return self;
    }

    /// <summary>
    /// Largest narrow-string length, long.MaxValue; the char allocator below allows up to
    /// ulong.MaxValue.
    /// </summary>
    internal static unsafe ulong StringMaxSize(std.@string* self)
    {
        return long.MaxValue;
    }

    internal static unsafe std.allocator_char* ConstructStringAllocator(std.allocator_char* self)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorsEqual(std.vector_int_const_iterator* self, std.vector_int_const_iterator* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    internal static unsafe std.allocator_wchar* GetWideStringAllocatorConst(std.wstring* self)
    {
        return (std.allocator_wchar*)self;
    }

    internal static unsafe ulong WideAllocatorMaxSize(std.allocator_wchar* allocator)
    {
        return long.MaxValue;
    }

    internal static unsafe ulong CharAllocatorMaxSize(std.allocator_char* allocator)
    {
        return ulong.MaxValue;
    }

    internal static unsafe void CompatibleIterators(std.vector_int_const_iterator* self, std.vector_int_const_iterator* _Right)
    {
    }

    internal static unsafe std.allocator_wchar* GetWideStringAllocatorFromPairConst(std.wstring_pair* self)
    {
        return (std.allocator_wchar*)self;
    }

    internal static unsafe int* ForwardInt(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* DereferenceCharPointer(sbyte** _It)
    {
        return *_It;
    }

    internal static unsafe int* UnwrapIterator(std.vector_int_iterator* _It)
    {
        return (int*)*(long*)_It;
    }

    internal static unsafe int* AddressOfInt(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Adds one for the terminator before allocating and takes it back after, so the caller's
    /// capacity excludes the terminator: capacity 10 allocates 11 wide characters, 22 bytes.
    /// </summary>
    internal static unsafe char* AllocateWideStringCapacity(std.allocator_wchar* _Al, ulong* _Capacity)
    {
        *_Capacity += 1uL;
        var result = AllocateWideChars(_Al, *_Capacity);
        *_Capacity -= 1uL;
        return result;
    }

    internal static unsafe void ConstructWideCharPointer(char** _Obj, char** value)
    {
        *_Obj = *value;
    }

    internal static unsafe std.allocator_char* MoveStringAllocator(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Narrow counterpart: capacity 15 asks for 16 bytes and the capacity is restored to 15 on
    /// return.
    /// </summary>
    internal static unsafe sbyte* AllocateStringCapacity(std.allocator_char* _Al, ulong* _Capacity)
    {
        *_Capacity += 1uL;
        var num = *_Capacity;
        void* ptr;
        // Requests of 4096 bytes or more go through AllocateLargeBlock, though both branches end
        // in @new; a count of 0 gives null without allocating.
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        *_Capacity -= 1uL;
        return (sbyte*)ptr;
    }

    internal static unsafe void AssignCharPointer(sbyte** _Obj, sbyte** value)
    {
        *_Obj = *value;
    }

    internal static unsafe char** ForwardWideCharPointer(char** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** ForwardCharPointer(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** MoveCharPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Takes one draw from the device whose address the adaptor holds; a uint can never exceed
    /// uint.MaxValue, so the loop makes exactly one call.
    /// </summary>
    internal static unsafe uint GenerateRandom(std.random_adaptor* self)
    {
        uint num;
        do {
            num = CallRandomDevice(*(long*)self);
        } while (num > uint.MaxValue);
        return num;
    }

    /// <summary>
    /// Returns a uniform value in [0, _Index) by multiplying a 32-bit draw by _Index and keeping
    /// the high 32 bits; draws whose low 32 bits fall below 2^32 mod _Index would bias the result,
    /// so they are redrawn.
    /// </summary>
    internal static unsafe uint RandomBelow(std.random_adaptor* self, uint _Index)
    {
        uint first;
        do {
            first = CallRandomDevice(*(long*)self);
        } while (first > uint.MaxValue);
        // Example with _Index 6: a draw of 0xC0000000 gives product 4 × 2^32 + 2^31, a low part of
        // 2^31, which is at least 6, and the result 4.
        ulong range = _Index;
        ulong product = first * range;
        uint low = (uint)product;
        // Only a low part below _Index can lie in the biased zone, so the modulo runs only then;
        // with _Index 0 the low part is never below it and 0 is returned.
        if (low < _Index) {
            // (uint)(−n) % n equals 2^32 mod n: for 6, 4294967290 % 6 = 4, so draws whose low part
            // is 0 to 3 are redrawn.
            uint threshold = (uint)(-(int)_Index) % _Index;
            if (low < threshold) {
                while (true) {
                    uint sample = CallRandomDevice(*(long*)self);
                    if (sample <= uint.MaxValue) {
                        product = sample * range;
                        if ((uint)product >= threshold) {
                            break;
                        }
                    }
                }
            }
        }
        // The high 32 bits of the accepted product are the result.
        return (uint)(product >> 32);
    }

    /// <summary>
    /// The adaptor stores only the device address, which the draw methods read back as a long.
    /// </summary>
    internal static unsafe std.random_adaptor* ConstructRandomAdaptor(std.random_adaptor* self, std.dp* _Func)
    {
        *(long*)self = (long)_Func;
        return self;
    }

    internal static unsafe int* IteratorTarget(std.vector_int_iterator* self)
    {
        return (int*)*(long*)self;
    }

    internal static unsafe void DestroyVectorRange(std.vector_int* self, int* first, int* last)
    {
    }

    /// <summary>
    /// 2^62 − 1, the largest int count whose byte size, count × 4, still fits in a ulong.
    /// </summary>
    internal static unsafe ulong VectorMaxSize(std.vector_int* self)
    {
        return 4611686018427387903uL;
    }

    /// <summary>
    /// Toggles the top bit by adding or subtracting 2^31, which maps unsigned order onto signed
    /// order: 5 becomes 2147483653, and 2147483653 becomes 5.
    /// </summary>
    internal static uint FlipSignBit(uint _Uval)
    {
        if (_Uval < (uint)int.MaxValue + 1u) {
            return _Uval + (uint)int.MaxValue + 1u;
        }
        return _Uval - ((uint)int.MaxValue + 1u);
    }

    /// <summary>
    /// One draw times _Index as a 64-bit value, which cannot overflow since it is at most (2^32 −
    /// 1)².
    /// </summary>
    internal static unsafe ulong RandomProduct(std.random_adaptor* self, uint _Index, uint _Niter)
    {
        uint num;
        do {
            num = CallRandomDevice(*(long*)self);
        } while (num > uint.MaxValue);
        return (ulong)num * (ulong)_Index;
    }

    internal static unsafe uint GenerateRandomBits(std.random_adaptor* self)
    {
        uint num;
        do {
            num = CallRandomDevice(*(long*)self);
        } while (num > uint.MaxValue);
        return num;
    }

    internal static unsafe std.allocator_int* GetIntAllocatorConst(std.vector_int* self)
    {
        return (std.allocator_int*)self;
    }

    internal static unsafe ulong IntAllocatorMaxSize(std.allocator_int* allocator)
    {
        return 4611686018427387903uL;
    }

    internal static unsafe std.allocator_int* GetIntAllocatorFromPairConst(std.vector_int_pair* self)
    {
        return (std.allocator_int*)self;
    }

    internal static unsafe void DestroyIteratorRange(std.vector_int_iterator* _First, std.vector_int_iterator* _Last)
    {
    }

    internal static unsafe void ConstructInt(int* _Obj, int* value)
    {
        *_Obj = *value;
    }

    /// <summary>
    /// Passes the count on by value.
    /// </summary>
    internal static unsafe int* AllocateIntsFor(std.allocator_int* _Al, ulong* _Count)
    {
        return AllocateInts(_Al, *_Count);
    }

    internal static unsafe int* UnfancyInt(int* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ConstructIntWithAllocator(std.allocator_int* __unnamed000, int* _Ptr, int* value)
    {
        *_Ptr = *value;
    }

    internal static unsafe int* DereferenceIntPointer(int** _It)
    {
        return *_It;
    }

    internal static unsafe char* AllocateWideCharsFor(std.allocator_wchar* _Al, ulong* _Count)
    {
        return AllocateWideChars(_Al, *_Count);
    }

    internal static unsafe char** MoveWideCharPointer(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates exactly _Count bytes with no terminator added; 0 gives null.
    /// </summary>
    internal static unsafe sbyte* AllocateCharsFor(std.allocator_char* _Al, ulong* _Count)
    {
        var num = *_Count;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (sbyte*)ptr;
    }

    internal static unsafe sbyte** UnfancyCharPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyRandomAdaptor(std.gs* self)
    {
    }

    /// <summary>
    /// Counts above 2^62 − 1 throw OverflowException so the × 4 cannot wrap. 0 ints give null, and
    /// 1024 ints (4096 bytes) are the first count on the large-block branch.
    /// </summary>
    internal static unsafe int* AllocateInts(std.allocator_int* self, ulong _Count)
    {
        if (_Count > 4611686018427387903uL) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 4uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (int*)ptr;
    }

    /// <summary>
    /// Wide characters: counts up to long.MaxValue keep × 2 within a ulong; 2048 characters reach
    /// 4096 bytes.
    /// </summary>
    internal static unsafe char* AllocateWideChars(std.allocator_wchar* self, ulong _Count)
    {
        if (_Count > long.MaxValue) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 2uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (char*)ptr;
    }

    /// <summary>
    /// Byte count equals character count, so no overflow check is made.
    /// </summary>
    internal static unsafe sbyte* AllocateChars(std.allocator_char* self, ulong _Count)
    {
        void* ptr;
        if (_Count >= 4096uL) {
            ptr = AllocateLargeBlock(_Count);
        } else if (_Count != 0uL) {
            ptr = @new(_Count);
        } else {
            ptr = null;
        }
        return (sbyte*)ptr;
    }

    internal static unsafe std.allocator_char* UnwrapStringAllocator(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* UnwrapInt(int* _Val)
    {
        return _Val;
    }

    internal static unsafe int* LoadIntPointer(int** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Byte size of _Count ints after the same check as AllocateInts.
    /// </summary>
    internal static ulong IntBytes(ulong _Count)
    {
        if (_Count > 4611686018427387903uL) {
            ThrowBadArrayNewLength();
        }
        return _Count * 4u;
    }

    /// <summary>
    /// Block allocator used by the vectors: 0 bytes give null, anything else a fresh AllocHGlobal
    /// block.
    /// </summary>
    internal static unsafe void* AllocateAligned(ulong _Bytes)
    {
        if (_Bytes >= 4096uL) {
            return AllocateLargeBlock(_Bytes);
        }
        if (_Bytes != 0uL) {
            return @new(_Bytes);
        }
        return null;
    }

    /// <summary>
    /// Byte size of _Count wide characters after the long.MaxValue check.
    /// </summary>
    internal static ulong WideCharBytes(ulong _Count)
    {
        if (_Count > long.MaxValue) {
            ThrowBadArrayNewLength();
        }
        return _Count * 2u;
    }

    internal static ulong CharBytes(ulong _Count)
    {
        return _Count;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThan(std.less* self, int* _Left, int* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe int* UnfancyIntPointer(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructIntInPlace(std.allocator_int* __unnamed000, int* _Ptr, int* value)
    {
        *_Ptr = *value;
    }

    /// <summary>
    /// Sorts three ints in place so *_First ≤ *_Mid ≤ *_Last, comparing with &lt; directly. Trace
    /// for 3, 2, 1: the first swap gives 2, 3, 1; last below mid gives 2, 1, 3; the new mid below
    /// first gives 1, 2, 3.
    /// </summary>
    internal static unsafe void MedianOfThree(int* _First, int* _Mid, int* _Last, std.less _Pred)
    {
        var mid = *_Mid;
        var first = *_First;
        if (mid < first) {
            var swapped = mid;
            *_Mid = first;
            *_First = swapped;
        }
        var last = *_Last;
        // Once the larger value moves to _Last, the new middle may still be below _First, so that
        // pair is checked again.
        if (last < *_Mid) {
            var swapped = last;
            *_Last = *_Mid;
            *_Mid = swapped;
            first = *_First;
            if (swapped < first) {
                *_Mid = first;
                *_First = swapped;
            }
        }
    }

    internal static unsafe int** ForwardIntPointerPointer(int** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong __unnamed000, void* _Where, i.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Builds a managed string from _count UTF-16 units at _src; counts above int.MaxValue throw
    /// because a string length is an int.
    /// </summary>
    internal static unsafe string ToManagedString(char* _src, ulong _count)
    {
        if (_count > int.MaxValue) {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(_src, 0, (int)_count);
    }

    [SpecialName]
    internal static unsafe std.km* AssignAllocator(std.km* self, std.km* other)
    {
        return self;
    }

    /// <summary>
    /// Vector data pointer, the first of the vector's three words.
    /// </summary>
    internal static unsafe DISPLAYCONFIG_MODE_INFO* ModeInfoData(std.vector_mode_info* self)
    {
        return (DISPLAYCONFIG_MODE_INFO*)*(long*)self;
    }

    internal static unsafe void DestroyModeInfoVector(std.vector_mode_info* self)
    {
        FreeModeInfoVector(self);
    }

    internal static unsafe std.allocator_mode_info* ConstructModeInfoAllocator(std.allocator_mode_info* self)
    {
        return self;
    }

    internal static unsafe DISPLAYCONFIG_PATH_INFO* PathInfoData(std.vector_path_info* self)
    {
        return (DISPLAYCONFIG_PATH_INFO*)*(long*)self;
    }

    internal static unsafe void DestroyPathInfoVector(std.vector_path_info* self)
    {
        FreePathInfoVector(self);
    }

    internal static unsafe std.allocator_path_info* ConstructPathInfoAllocator(std.allocator_path_info* self)
    {
        return self;
    }

    /// <summary>
    /// Element address is data + _Pos × 16, a RECT being 16 bytes; _Pos must be below the size, as
    /// nothing checks it.
    /// </summary>
    internal static unsafe tagRECT* RectAt(std.vector_rect* self, ulong _Pos)
    {
        return (tagRECT*)((long)(_Pos * 16uL) + *(long*)self);
    }

    /// <summary>
    /// Appends a copy of the RECT through AppendRect.
    /// </summary>
    internal static unsafe void PushRect(std.vector_rect* self, tagRECT* _Val)
    {
        AppendRect(self, _Val);
    }

    internal static unsafe void DestroyRectVector(std.vector_rect* self)
    {
        FreeRectVector(self);
    }

    /// <summary>
    /// Same indexing for monitor handles, 8 bytes each.
    /// </summary>
    internal static unsafe HMONITOR__** MonitorAt(std.vector_monitor* self, ulong _Pos)
    {
        return (HMONITOR__**)((long)(_Pos * 8uL) + *(long*)self);
    }

    internal static unsafe void PushMonitor(std.vector_monitor* self, HMONITOR__** _Val)
    {
        AppendMonitor(self, _Val);
    }

    internal static unsafe void DestroyMonitorVector(std.vector_monitor* self)
    {
        FreeMonitorVector(self);
    }

    /// <summary>
    /// Hands the block to the caller and zeroes the stored pointer, so a later FreeMarshalBuffer
    /// frees nothing; the caller then owns the block.
    /// </summary>
    internal static unsafe sbyte* ReleaseMarshalBuffer(msclr.interop.details.char_buffer* self)
    {
        var result = *(long*)self;
        *(long*)self = 0L;
        return (sbyte*)result;
    }

    internal static unsafe sbyte* GetMarshalBuffer(msclr.interop.details.char_buffer* self)
    {
        return (sbyte*)*(long*)self;
    }

    /// <summary>
    /// Frees whatever pointer the buffer still holds; a zero pointer is ignored by FreeHGlobal.
    /// </summary>
    internal static unsafe void FreeMarshalBuffer(msclr.interop.details.char_buffer* self)
    {
        FreeBuffer((void*)*(long*)self);
    }

    /// <summary>
    /// Allocates _size bytes and stores the address in the buffer's only word.
    /// </summary>
    internal static unsafe msclr.interop.details.char_buffer* ConstructMarshalBuffer(msclr.interop.details.char_buffer* self, ulong _size)
    {
        *(long*)self = (long)AllocateBuffer(_size);
        return self;
    }

    internal static unsafe std.wstring_iterator* ConstructWideStringIterator(std.wstring_iterator* self, char* pointer, std._Container_base0* container)
    {
        *(long*)self = (long)pointer;
        return self;
    }

    internal static unsafe std.wstring_const_iterator* ConstructWideStringConstIterator(std.wstring_const_iterator* self, char* _Parg, std._Container_base0* _Pstring)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe std.allocator_wchar* CopyWideStringAllocator(std.allocator_wchar* self, std.allocator_wchar* _Al)
    {
        return self;
    }

    internal static unsafe std.allocator_mode_info* GetModeInfoAllocator(std.vector_mode_info* self)
    {
        return (std.allocator_mode_info*)self;
    }

    internal static unsafe std.allocator_path_info* GetPathInfoAllocator(std.vector_path_info* self)
    {
        return (std.allocator_path_info*)self;
    }

    internal static unsafe std.allocator_rect* GetRectAllocator(std.vector_rect* self)
    {
        return (std.allocator_rect*)self;
    }

    internal static unsafe std.allocator_monitor* GetMonitorAllocator(std.vector_monitor* self)
    {
        return (std.allocator_monitor*)self;
    }

    internal static unsafe void SwapWideStrings(std.wstring* self, std.wstring* _Right)
    {
    }

    internal static unsafe void ResetWideStringValue(std.wstring_val* self)
    {
    }

    /// <summary>
    /// Count is in characters; × 2 gives the bytes moved.
    /// </summary>
    internal static unsafe char* CopyWideChars(char* _First1, char* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count * 2u);
        return _First1;
    }

    internal static unsafe std.allocator_mode_info* GetModeInfoAllocatorFromPair(std.mode_info_pair* self)
    {
        return (std.allocator_mode_info*)self;
    }

    internal static unsafe std.allocator_path_info* GetPathInfoAllocatorFromPair(std.path_info_pair* self)
    {
        return (std.allocator_path_info*)self;
    }

    internal static unsafe std.allocator_rect* GetRectAllocatorFromPair(std.rect_pair* self)
    {
        return (std.allocator_rect*)self;
    }

    internal static unsafe std.allocator_monitor* GetMonitorAllocatorFromPair(std.monitor_pair* self)
    {
        return (std.allocator_monitor*)self;
    }

    internal static unsafe char* UnwrapWideStringIterator(std.wstring_iterator* _It)
    {
        return (char*)*(long*)_It;
    }

    internal static unsafe void DestroyWideCharPointerRange(char** _First, char** _Last)
    {
    }

    /// <summary>
    /// Int version: pointer to the smaller value, _Left on a tie.
    /// </summary>
    internal static unsafe int* MinOf(int* _Left, int* _Right)
    {
        int* result;
        if (*_Right >= *_Left) {
            result = _Left;
        } else {
            result = _Right;
        }
        return result;
    }

    /// <summary>
    /// strcpy_s into a 128-byte buffer; strcpy_s refuses a source that does not fit with its
    /// terminator, so at most 127 characters are copied.
    /// </summary>
    internal static unsafe int CopyName(a.name_buffer* _Destination, sbyte* _Source)
    {
        return strcpy_s((sbyte*)_Destination, 128uL, _Source);
    }

    internal static unsafe DISPLAYCONFIG_MODE_INFO* UnfancyModeInfo(DISPLAYCONFIG_MODE_INFO* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe DISPLAYCONFIG_PATH_INFO* UnfancyPathInfo(DISPLAYCONFIG_PATH_INFO* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.wstring* ForwardWideString(std.wstring* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char* UnfancyWideChars(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.wstring_val* ForwardWideStringValue(std.wstring_val* _Val)
    {
        return _Val;
    }

    internal static unsafe std.allocator_wchar* ForwardWideStringAllocator(std.allocator_wchar* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyModeInfoRange(DISPLAYCONFIG_MODE_INFO* _First, DISPLAYCONFIG_MODE_INFO* _Last, std.allocator_mode_info* _Al)
    {
    }

    internal static unsafe void DestroyPathInfoRange(DISPLAYCONFIG_PATH_INFO* _First, DISPLAYCONFIG_PATH_INFO* _Last, std.allocator_path_info* _Al)
    {
    }

    internal static unsafe void DestroyRectRange(tagRECT* _First, tagRECT* _Last, std.allocator_rect* _Al)
    {
    }

    internal static unsafe void DestroyMonitorRange(HMONITOR__** _First, HMONITOR__** _Last, std.allocator_monitor* _Al)
    {
    }

    internal static unsafe void AssignWideCharPointer(char** _Obj, char** value)
    {
        *_Obj = *value;
    }

    [SpecialName]
    internal static unsafe std.allocator_mode_info* ConstructModeInfoAllocator(std.allocator_mode_info* self, std.allocator_mode_info* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.allocator_path_info* ConstructPathInfoAllocator(std.allocator_path_info* self, std.allocator_path_info* other)
    {
        return self;
    }

    /// <summary>
    /// The guard holds a vector pointer; non-null means the vector still has to be freed when the
    /// guard is released.
    /// </summary>
    internal static unsafe void ReleasePathInfoGuard(std.path_info_guard* self)
    {
        var num = (ulong)(*(long*)self);
        if (num != 0uL) {
            FreePathInfoVector((std.vector_path_info*)num);
        }
    }

    /// <summary>
    /// Mode-info guard with the same rule.
    /// </summary>
    internal static unsafe void ReleaseModeInfoGuard(std.mode_info_guard* self)
    {
        var num = (ulong)(*(long*)self);
        if (num != 0uL) {
            FreeModeInfoVector((std.vector_mode_info*)num);
        }
    }

    /// <summary>
    /// 288230376151711743 is 2^58 − 1, the most 64-byte mode infos whose byte size fits in a ulong;
    /// a larger request throws ArgumentOutOfRangeException before anything is allocated.
    /// </summary>
    internal static unsafe void ReserveModeInfos(std.vector_mode_info* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 288230376151711743uL) {
            ThrowModeInfoVectorTooLong();
        }
        ReallocateModeInfos(self, _Newcapacity);
    }

    /// <summary>
    /// 256204778801521550 is (2^64 − 1) / 72 rounded down, the most 72-byte path infos whose byte
    /// size fits in a ulong.
    /// </summary>
    internal static unsafe void ReservePathInfos(std.vector_path_info* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 256204778801521550uL) {
            ThrowPathInfoVectorTooLong();
        }
        ReallocatePathInfos(self, _Newcapacity);
    }

    internal static unsafe std.allocator_rect* ConstructRectAllocator(std.allocator_rect* self)
    {
        return self;
    }

    internal static unsafe std.allocator_monitor* ConstructMonitorAllocator(std.allocator_monitor* self)
    {
        return self;
    }

    internal static unsafe char* WideStringIteratorPointer(std.wstring_iterator* self)
    {
        return (char*)*(long*)self;
    }

    internal static unsafe ulong ModeInfoMaxSize(std.vector_mode_info* self)
    {
        return 288230376151711743uL;
    }

    internal static unsafe ulong PathInfoMaxSize(std.vector_path_info* self)
    {
        return 256204778801521550uL;
    }

    internal static unsafe std.allocator_mode_info* GetModeInfoAllocatorConst(std.vector_mode_info* self)
    {
        return (std.allocator_mode_info*)self;
    }

    internal static unsafe ulong ModeInfoAllocatorMaxSize(std.allocator_mode_info* allocator)
    {
        return 288230376151711743uL;
    }

    internal static unsafe std.allocator_path_info* GetPathInfoAllocatorConst(std.vector_path_info* self)
    {
        return (std.allocator_path_info*)self;
    }

    internal static unsafe ulong PathInfoAllocatorMaxSize(std.allocator_path_info* allocator)
    {
        return 256204778801521550uL;
    }

    internal static unsafe std.allocator_mode_info* GetModeInfoAllocatorFromPairConst(std.mode_info_pair* self)
    {
        return (std.allocator_mode_info*)self;
    }

    internal static unsafe std.allocator_path_info* GetPathInfoAllocatorFromPairConst(std.path_info_pair* self)
    {
        return (std.allocator_path_info*)self;
    }

    internal static unsafe char* DereferenceWideCharPointer(char** _It)
    {
        return *_It;
    }

    internal static unsafe void DestroyWideStringIteratorRange(std.wstring_iterator* _First, std.wstring_iterator* _Last)
    {
    }

    internal static unsafe char** PassWideCharPointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void** ForwardVoidPointer(void** _Arg)
    {
        return _Arg;
    }

    internal static unsafe DisplayDiagEvents.DISPLAY_DEVICE_INFO** ForwardDeviceInfo(DisplayDiagEvents.DISPLAY_DEVICE_INFO** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ushort* ForwardUShorts(ushort* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_mode_info* ForwardModeInfoAllocator(std.allocator_mode_info* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_path_info* ForwardPathInfoAllocator(std.allocator_path_info* _Arg)
    {
        return _Arg;
    }

    internal static unsafe tagRECT* ForwardRect(tagRECT* _Arg)
    {
        return _Arg;
    }

    internal static unsafe HMONITOR__** ForwardMonitor(HMONITOR__** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_wchar* PassWideStringAllocator(std.allocator_wchar* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** RelayWideCharPointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_wchar* RelayWideStringAllocator(std.allocator_wchar* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char* PassWideChars(char* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Allocators always compare equal, so memory from one may be freed through another.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.allocator_wchar* _Lhs, std.allocator_wchar* _Rhs)
    {
        return true;
    }

    internal static unsafe DISPLAYCONFIG_MODE_INFO* AllocateModeInfosFor(std.allocator_mode_info* _Al, ulong* _Count)
    {
        return AllocateModeInfos(_Al, *_Count);
    }

    internal static unsafe DISPLAYCONFIG_PATH_INFO* AllocatePathInfosFor(std.allocator_path_info* _Al, ulong* _Count)
    {
        return AllocatePathInfos(_Al, *_Count);
    }

    internal static unsafe void ReleaseModeInfoStorage(std.mode_info_storage* self)
    {
    }

    internal static unsafe void ReleasePathInfoStorage(std.path_info_storage* self)
    {
    }

    /// <summary>
    /// Destroys the guarded string if the guard still holds one.
    /// </summary>
    internal static unsafe void ReleaseStringGuard(std.string_guard* self)
    {
        var num = (ulong)(*(long*)self);
        if (num != 0uL) {
            DestroyString((std.@string*)num);
        }
    }

    /// <summary>
    /// 64-byte mode infos: the count check keeps count × 64 within a ulong, and 64 infos, 4096
    /// bytes, are the first count on the large-block branch.
    /// </summary>
    internal static unsafe DISPLAYCONFIG_MODE_INFO* AllocateModeInfos(std.allocator_mode_info* self, ulong _Count)
    {
        if (_Count > 288230376151711743uL) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 64uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (DISPLAYCONFIG_MODE_INFO*)ptr;
    }

    /// <summary>
    /// 72-byte path infos, same pattern: 56 infos take 4032 bytes and 57 take 4104, the first count
    /// over 4096.
    /// </summary>
    internal static unsafe DISPLAYCONFIG_PATH_INFO* AllocatePathInfos(std.allocator_path_info* self, ulong _Count)
    {
        if (_Count > 256204778801521550uL) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 72uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (DISPLAYCONFIG_PATH_INFO*)ptr;
    }

    internal static unsafe void DestroyRectVectorRange(std.vector_rect* self, tagRECT* first, tagRECT* last)
    {
    }

    /// <summary>
    /// 2^60 − 1, the most 16-byte RECTs whose byte size fits in a ulong.
    /// </summary>
    internal static unsafe ulong RectVectorMaxSize(std.vector_rect* self)
    {
        return 1152921504606846975uL;
    }

    internal static unsafe void DestroyMonitorVectorRange(std.vector_monitor* self, HMONITOR__** first, HMONITOR__** last)
    {
    }

    /// <summary>
    /// 2^61 − 1 for 8-byte monitor handles.
    /// </summary>
    internal static unsafe ulong MonitorVectorMaxSize(std.vector_monitor* self)
    {
        return 2305843009213693951uL;
    }

    internal static unsafe std.allocator_rect* GetRectAllocatorConst(std.vector_rect* self)
    {
        return (std.allocator_rect*)self;
    }

    internal static unsafe ulong RectAllocatorMaxSize(std.allocator_rect* allocator)
    {
        return 1152921504606846975uL;
    }

    internal static unsafe std.allocator_monitor* GetMonitorAllocatorConst(std.vector_monitor* self)
    {
        return (std.allocator_monitor*)self;
    }

    internal static unsafe ulong MonitorAllocatorMaxSize(std.allocator_monitor* allocator)
    {
        return 2305843009213693951uL;
    }

    internal static unsafe std.allocator_rect* GetRectAllocatorFromPairConst(std.rect_pair* self)
    {
        return (std.allocator_rect*)self;
    }

    internal static unsafe std.allocator_monitor* GetMonitorAllocatorFromPairConst(std.monitor_pair* self)
    {
        return (std.allocator_monitor*)self;
    }

    internal static unsafe tagRECT* AllocateRectsFor(std.allocator_rect* _Al, ulong* _Count)
    {
        return AllocateRects(_Al, *_Count);
    }

    internal static unsafe tagRECT* UnfancyRect(tagRECT* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe tagRECT* DereferenceRectPointer(tagRECT** _It)
    {
        return *_It;
    }

    internal static unsafe void ConstructMonitorPointer(HMONITOR__** _Obj, HMONITOR__** value)
    {
        *_Obj = *value;
    }

    internal static unsafe HMONITOR__** AllocateMonitorsFor(std.allocator_monitor* _Al, ulong* _Count)
    {
        return AllocateMonitors(_Al, *_Count);
    }

    internal static unsafe HMONITOR__** UnfancyMonitor(HMONITOR__** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ConstructMonitorInPlace(std.allocator_monitor* __unnamed000, HMONITOR__** _Ptr, HMONITOR__** value)
    {
        *_Ptr = *value;
    }

    internal static unsafe HMONITOR__** DereferenceMonitorPointer(HMONITOR__*** _It)
    {
        return *_It;
    }

    internal static unsafe std.allocator_wchar* MoveWideStringAllocator(std.allocator_wchar* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Byte size for mode infos after the same count check.
    /// </summary>
    internal static ulong ModeInfoBytes(ulong _Count)
    {
        if (_Count > 288230376151711743uL) {
            ThrowBadArrayNewLength();
        }
        return _Count * 64u;
    }

    /// <summary>
    /// Byte size for path infos after the same count check.
    /// </summary>
    internal static ulong PathInfoBytes(ulong _Count)
    {
        if (_Count > 256204778801521550uL) {
            ThrowBadArrayNewLength();
        }
        return _Count * 72u;
    }

    internal static unsafe void ReleaseRectStorage(std.rect_storage* self)
    {
    }

    internal static unsafe void ReleaseMonitorStorage(std.monitor_storage* self)
    {
    }

    /// <summary>
    /// RECTs: 256 of them are 4096 bytes, the first count on the large-block branch.
    /// </summary>
    internal static unsafe tagRECT* AllocateRects(std.allocator_rect* self, ulong _Count)
    {
        if (_Count > 1152921504606846975uL) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 16uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (tagRECT*)ptr;
    }

    /// <summary>
    /// Monitor handles: 512 of them reach 4096 bytes.
    /// </summary>
    internal static unsafe HMONITOR__** AllocateMonitors(std.allocator_monitor* self, ulong _Count)
    {
        if (_Count > 2305843009213693951uL) {
            ThrowBadArrayNewLength();
        }
        var num = _Count * 8uL;
        void* ptr;
        if (num >= 4096uL) {
            ptr = AllocateLargeBlock(num);
        } else if (num != 0uL) {
            ptr = @new(num);
        } else {
            ptr = null;
        }
        return (HMONITOR__**)ptr;
    }

    internal static unsafe DISPLAYCONFIG_MODE_INFO* UnwrapModeInfo(DISPLAYCONFIG_MODE_INFO* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe DISPLAYCONFIG_PATH_INFO* UnwrapPathInfo(DISPLAYCONFIG_PATH_INFO* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe tagRECT* ForwardRectValue(tagRECT* _Val)
    {
        return _Val;
    }

    internal static unsafe tagRECT* PassRect(tagRECT* _Arg)
    {
        return _Arg;
    }

    internal static unsafe tagRECT* LoadRectPointer(tagRECT** _Val)
    {
        return *_Val;
    }

    internal static unsafe HMONITOR__** ForwardMonitorValue(HMONITOR__** _Val)
    {
        return _Val;
    }

    internal static unsafe HMONITOR__** PassMonitor(HMONITOR__** _Arg)
    {
        return _Arg;
    }

    internal static unsafe HMONITOR__** LoadMonitorPointer(HMONITOR__*** _Val)
    {
        return *_Val;
    }

    internal static ulong RectBytes(ulong _Count)
    {
        if (_Count > 1152921504606846975uL) {
            ThrowBadArrayNewLength();
        }
        return _Count * 16u;
    }

    internal static ulong MonitorPointerBytes(ulong _Count)
    {
        if (_Count > 2305843009213693951uL) {
            ThrowBadArrayNewLength();
        }
        return _Count * 8u;
    }

    internal static unsafe tagRECT* RelayRect(tagRECT* _Arg)
    {
        return _Arg;
    }

    internal static unsafe HMONITOR__** RelayMonitor(HMONITOR__** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructMonitorValue(std.allocator_monitor* __unnamed000, HMONITOR__** _Ptr, HMONITOR__** value)
    {
        *_Ptr = *value;
    }

    /// <summary>
    /// Forwards to the ulong overload; the count is widened as is, so it must not be negative.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        __ehvec_dtor(ptr, size, (ulong)count, destructor);
    }

    /// <summary>
    /// Wraps a failure during load cleanup together with the load failure that caused the cleanup.
    /// </summary>
    internal static void ThrowNestedException(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException(CrtImplementationDetails.ModuleLoadException.Nested, innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to ModuleUninitializer so it runs when the domain unloads.
    /// </summary>
    internal static void RegisterUninitializer(EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Managed code is allowed unless the last recorded DllMain reason is process detach (0) or
    /// attach (1).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        var reason = __scrt_native_dllmain_reason;
        return reason != 0u && reason != 1u;
    }

    /// <summary>
    /// Keeps a boxed int alive and returns 0; the cookie is not read.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Asks for default-domain setup when bqc is true and that domain is not set up yet, or when
    /// bqd is true and neither atd nor a native start-up state is set. Both bqc and bqd return
    /// false, so both halves of the condition hold and this returns false.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        int result;
        if ((!bqc() || isDefaultDomainInitialized) && (!bqd() || atd || __scrt_current_native_startup_state != 0)) {
            result = 0;
        } else {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupComplete()
    {
        return isStartupComplete;
    }

    /// <summary>
    /// The Reset… methods each put one start-up or shutdown marker back to its initial value.
    /// </summary>
    internal static void ResetStartupState()
    {
        startupState = 0;
    }

    internal static void ResetExitLatch()
    {
        exitLatch = 0;
    }

    internal static void ResetExiting()
    {
        isExiting = false;
    }

    internal static void ResetLoadProgress()
    {
        loadProgress = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetAppDomainProgress()
    {
        appDomainProgress = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetUnloadProgress()
    {
        unloadProgress = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetShutdownProgress()
    {
        shutdownProgress = CrtImplementationDetails.Progress.NotStarted;
    }

    /// <summary>
    /// Records the message to report if this phase throws, then sets up the module-wide exit list.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        SetErrorMessage((gcroot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomainCore();
    }

    /// <summary>
    /// Records this phase's failure message, then hooks OnAppDomainUnload to the unload events.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* self)
    {
        SetErrorMessage((gcroot*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(OnAppDomainUnload);
    }

    /// <summary>
    /// Runs and frees the per-domain exit list.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Final teardown: runs the module-wide exit list, then shuts the native C runtime down with
    /// _cexit if it was started and resets its state so a later start finds it uninitialized;
    /// always returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int OnExitCleanup(void* cookie)
    {
        _exit_callback();
        isDefaultDomainInitialized = false;
        if (isNativeRuntimeStarted) {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            isNativeRuntimeStarted = false;
        }
        atd = false;
        return 0;
    }

    /// <summary>
    /// Unload handler for a module that finished loading.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void OnAppDomainUnload(object sender, EventArgs e)
    {
        // Returns at once if start-up never completed or the handler already ran; the exchange
        // checks and sets the latch in one atomic step.
        if (startupState == 0 || Interlocked.Exchange(ref exitLatch, 1) != 0) {
            return;
        }
        // The decrement that reaches 0 marks the last loaded module: with two loads, the first
        // unload only runs the per-domain list and the second also tears down the default domain.
        // Per-domain callbacks always run before default-domain cleanup.
        var isLastModule = Interlocked.Decrement(ref moduleLoadCount) == 0;
        RunAppExitCallback();
        if (isLastModule) {
            UninitializeDefaultDomain();
        }
    }

    /// <summary>
    /// Undoes the load count after LoadCppModuleCore threw; an error raised by this cleanup is
    /// rethrown wrapped together with the original error.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void CleanupOnLoadFailure(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
    {
        try {
            var isLastModule = Interlocked.Decrement(ref moduleLoadCount) == 0;
            RunAppExitCallback();
            if (isLastModule) {
                UninitializeDefaultDomain();
            }
        } catch (Exception nestedException) {
            ThrowNestedException(innerException, nestedException);
        }
    }

    /// <summary>
    /// Allocates the GCHandle that holds the current error message; DestroyLanguageSupport frees
    /// it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        AllocHandle((gcroot*)self);
        return self;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        FreeHandle((gcroot*)self);
    }

    /// <summary>
    /// Counts the module, runs LoadCppModuleCore, and on failure undoes the count and throws
    /// ModuleLoadException carrying the message of the phase that failed.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void LoadCppModule(CrtImplementationDetails.LanguageSupport* self)
    {
        bool isCounted = false;
        try {
            SetErrorMessage((gcroot*)self, "The C++ module failed to load.\n");
            // The increment and the flag sit in one finally block so they cannot be separated;
            // isCounted then tells the handler whether there is a count to undo.
            try {
            } finally {
                Interlocked.Increment(ref moduleLoadCount);
                isCounted = true;
            }
            LoadCppModuleCore(self);
        } catch (Exception innerException) {
            if (isCounted) {
                CleanupOnLoadFailure(self, innerException);
            }
            // GetErrorMessage returns whichever phase message was set last before the throw.
            ThrowModuleLoadException(GetErrorMessage((gcroot*)self), innerException);
        }
    }

    /// <summary>
    /// The gcroot's one word is a GCHandle stored as an integer; its target is the message string.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(gcroot* self)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(long*)self));
        return (string)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe gcroot* SetErrorMessage(gcroot* self, string t)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(long*)self));
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the word, so the slot no longer refers to it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(gcroot* self)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(long*)self));
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a handle with a null target; SetErrorMessage fills it in later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe gcroot* AllocHandle(gcroot* self)
    {
        *(long*)self = (long)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return self;
    }

    /// <summary>
    /// Returns the lock handle boxed as a GCHandle, or null when no lock object exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetModuleToken()
    {
        if (moduleHandleToken == null) {
            return null;
        }
        return GCHandle.FromIntPtr(new IntPtr(moduleHandleToken));
    }

    /// <summary>
    /// Reached from IncrementLockDepth only when no lock object exists; stores a new handle to
    /// value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetModuleToken(object value)
    {
        moduleHandleToken = null;
        AllocModuleToken(value);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasHandle()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// The first call makes a new lock object and starts the depth at 0, then each call adds 1.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void IncrementLockDepth()
    {
        if (!HasHandle()) {
            SetModuleToken(new object());
            lockDepth = 0;
        }
        lockDepth++;
    }

    /// <summary>
    /// The call that brings the depth to 0 frees the lock handle, so calls must balance the
    /// increments.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void DecrementLockDepth()
    {
        lockDepth--;
        if (lockDepth == 0) {
            FreeModuleToken();
        }
    }

    /// <summary>
    /// Monitor.Enter throws on a null object, so EnterLock and ExitLock need the lock object to
    /// exist; the Try… forms check first and report whether they acted.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        var result = false;
        if (HasHandle()) {
            EnterLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        var result = false;
        if (HasHandle()) {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Takes a reference on the lock object, creating it if needed, and reports whether it now
    /// exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IncrementAndCheck()
    {
        IncrementLockDepth();
        return HasHandle();
    }

    /// <summary>
    /// Drops the reference IncrementAndCheck took.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLockReference()
    {
        DecrementLockDepth();
    }

    /// <summary>
    /// Creates the empty module-wide exit list: a 256-byte block with room for 32 entries, stored
    /// encoded as both begin and end. Returns 1 on success and 0 if no lock object exists after the
    /// increment.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (IncrementAndCheck()) {
            __onexitbegin_m = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32uL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Per-domain counterpart; returns 1 whether or not the list was created.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (IncrementAndCheck()) {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    internal static unsafe void* AllocateLargeBlock(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Raised when an element count times its size would not fit in a ulong.
    /// </summary>
    internal static void ThrowBadArrayNewLength()
    {
        throw new OverflowException("bad array new length");
    }

    /// <summary>
    /// The adaptor's stored long is the device address, turned back into a pointer for the draw.
    /// </summary>
    internal static unsafe uint CallRandomDevice(long _Func)
    {
        return NextRandom((std.random_device*)_Func);
    }

    /// <summary>
    /// Grows a vector laid out as three pointers (first, last, end of storage) to hold newCapacity
    /// elements of elementSize bytes. When the current block is too small, the used bytes move to a
    /// new block, the old block is freed and all three pointers are rebuilt from the new one.
    /// </summary>
    internal static unsafe void ReserveVector(void** self, ulong newCapacity, ulong elementSize)
    {
        byte* first = (byte*)self[0];
        ulong capacityBytes = (ulong)((byte*)self[2] - first);
        // Sizes are compared in bytes: 4 ints need 16, so a 16-byte block already suffices and
        // nothing changes.
        if (newCapacity * elementSize <= capacityBytes) {
            return;
        }
        ulong usedBytes = (ulong)((byte*)self[1] - first);
        byte* storage = (byte*)AllocateAligned(newCapacity * elementSize);
        // Copying before freeing keeps the contents; for an empty vector first is null and
        // usedBytes 0, so nothing is copied or freed.
        Buffer.MemoryCopy(first, storage, usedBytes, usedBytes);
        if (first != null) {
            FreeSized(first, capacityBytes);
        }
        self[0] = storage;
        self[1] = storage + usedBytes;
        self[2] = storage + newCapacity * elementSize;
    }

    /// <summary>
    /// Appends one element by copying elementSize bytes from value. value must not point into this
    /// vector's storage, because growing frees the old block before the copy.
    /// </summary>
    internal static unsafe void AppendToVector(void** self, void* value, ulong elementSize)
    {
        if (self[1] == self[2]) {
            ulong capacity = (ulong)((byte*)self[2] - (byte*)self[0]) / elementSize;
            // Capacity grows by half, at least by 1: 0 → 1, 1 → 2, 2 → 3, 4 → 6, 10 → 15.
            ReserveVector(self, capacity + Math.Max(capacity / 2uL, 1uL), elementSize);
        }
        Buffer.MemoryCopy(value, self[1], elementSize, elementSize);
        self[1] = (byte*)self[1] + elementSize;
    }

    /// <summary>
    /// Frees the block using its capacity in bytes and nulls all three pointers; a vector with no
    /// storage is left as is.
    /// </summary>
    internal static unsafe void FreeVector(void** self)
    {
        if (self[0] != null) {
            FreeSized(self[0], (ulong)((byte*)self[2] - (byte*)self[0]));
            self[0] = self[1] = self[2] = null;
        }
    }

    /// <summary>
    /// Per-type wrappers fix the element size: 4 for int, 16 for RECT and 8 for a monitor handle.
    /// </summary>
    internal static unsafe void AppendInt(std.vector_int* self, int* _Val)
    {
        AppendToVector((void**)self, _Val, 4uL);
    }

    internal static unsafe void AppendRect(std.vector_rect* self, tagRECT* _Val)
    {
        AppendToVector((void**)self, _Val, 16uL);
    }

    internal static unsafe void AppendMonitor(std.vector_monitor* self, HMONITOR__** _Val)
    {
        AppendToVector((void**)self, _Val, 8uL);
    }

    /// <summary>
    /// Reserve wrappers with 64-byte mode infos and 72-byte path infos; the size limits are checked
    /// before they are reached.
    /// </summary>
    internal static unsafe void ReallocateModeInfos(std.vector_mode_info* self, ulong _Newcapacity)
    {
        ReserveVector((void**)self, _Newcapacity, 64uL);
    }

    internal static unsafe void ReallocatePathInfos(std.vector_path_info* self, ulong _Newcapacity)
    {
        ReserveVector((void**)self, _Newcapacity, 72uL);
    }

    /// <summary>
    /// The free wrappers all reuse FreeVector.
    /// </summary>
    internal static unsafe void FreeIntVector(std.vector_int* self)
    {
        FreeVector((void**)self);
    }

    internal static unsafe void FreeModeInfoVector(std.vector_mode_info* self)
    {
        FreeVector((void**)self);
    }

    internal static unsafe void FreePathInfoVector(std.vector_path_info* self)
    {
        FreeVector((void**)self);
    }

    internal static unsafe void FreeRectVector(std.vector_rect* self)
    {
        FreeVector((void**)self);
    }

    internal static unsafe void FreeMonitorVector(std.vector_monitor* self)
    {
        FreeVector((void**)self);
    }

    /// <summary>
    /// Thrown by the reserve methods when the requested capacity exceeds the size limit.
    /// </summary>
    internal static void ThrowModeInfoVectorTooLong()
    {
        throw new ArgumentOutOfRangeException("_Newcapacity", "vector too long");
    }

    internal static void ThrowPathInfoVectorTooLong()
    {
        throw new ArgumentOutOfRangeException("_Newcapacity", "vector too long");
    }

    /// <summary>
    /// Destroys count elements of size bytes starting at ptr, last first, the reverse of
    /// construction order: with count 3 the destructor gets offsets 2 × size, size and 0.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
        while (count > 0uL) {
            count--;
            destructor((byte*)ptr + count * size);
        }
    }

    /// <summary>
    /// Constant false; NeedsInitialization reads both.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bqc()
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bqd()
    {
        return false;
    }

    /// <summary>
    /// Sets up the module-wide exit list and marks the default domain initialized.
    /// </summary>
    [SecurityCritical]
    internal static void InitializeDefaultDomainCore()
    {
        _initatexit_m();
        isDefaultDomainInitialized = true;
    }

    /// <summary>
    /// Start-up order: default-domain setup if needed, the per-domain exit list, unload-event
    /// registration, then the flags that let OnAppDomainUnload act.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void LoadCppModuleCore(CrtImplementationDetails.LanguageSupport* self)
    {
        if (NeedsInitialization()) {
            InitializeDefaultDomain(self);
        }
        _initatexit_app_domain();
        RegisterUnloadEvents(self);
        // Set last, so a throw in an earlier step leaves startupState 0; the unload handler then
        // ignores the half-loaded module and CleanupOnLoadFailure does the teardown.
        startupState = 1;
        isStartupComplete = true;
    }

    /// <summary>
    /// Default-domain teardown is OnExitCleanup with no cookie.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void UninitializeDefaultDomain()
    {
        OnExitCleanup(null);
    }

    /// <summary>
    /// Runs an exit list in reverse order of registration: begin and end are decoded, the walk goes
    /// from end back to begin, and each entry is decoded to get the function to call. The block is
    /// then freed and both pointers nulled, so a second call, or a list never created, finds begin
    /// null and returns.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
    {
        if (begin == null) {
            return;
        }
        var first = (delegate*<void>*)DecodePointer(begin);
        for (var entry = (delegate*<void>*)DecodePointer(end); entry > first; ) {
            entry--;
            ((delegate*<void>)DecodePointer(*entry))();
        }
        // Frees the decoded begin address, the one AllocHGlobal returned.
        Marshal.FreeHGlobal((nint)first);
        begin = null;
        end = null;
    }

    /// <summary>
    /// Runs and frees the module-wide exit list.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void _exit_callback()
    {
        RunExitList(ref __onexitbegin_m, ref __onexitend_m);
    }

    [SecurityCritical]
    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    /// <summary>
    /// Keeps value alive through a GCHandle stored as a raw pointer.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void AllocModuleToken(object value)
    {
        moduleHandleToken = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    /// <summary>
    /// The lock object is the target of the stored handle, or null when there is none.
    /// </summary>
    [SecurityCritical]
    internal static object GetLockObject()
    {
        return GetModuleToken() is GCHandle handle ? handle.Target : null;
    }

    /// <summary>
    /// Frees the handle and clears the token; the unboxing cast throws when no token exists, so
    /// call it only while one does.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void FreeModuleToken()
    {
        ((GCHandle)GetModuleToken()).Free();
        moduleHandleToken = null;
    }

    /// <summary>
    /// Handle of the module that defines ThisModule, used to resolve method tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a method metadata token of this module, resolves it and returns
    /// the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        var functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
