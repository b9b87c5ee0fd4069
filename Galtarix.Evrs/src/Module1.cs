/*
 * Supports loading and unloading of a mixed managed and native module and declares the native
 * entry points it calls. Initialize raises the shared counter ay and runs cx. On failure it calls
 * Cleanup, which lowers ay and runs da once ay reaches zero, then rethrows with the message last
 * stored in the GCHandle held in the first four bytes of the LanguageSupport block. DomainUnload
 * performs the same teardown at most once until UninitializedFlag is reset. Exit callbacks are
 * appended under a reference-counted global lock to growable native arrays whose ends are stored
 * as encoded pointers.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Galtarix.Evrs;

unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each marked static at one address for the field's lifetime, so
    /// native code may hold pointers to it; the Reset methods zero these fields one by one.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress VtablesProgress;

    /// <summary>
    /// DomainUnload swaps this to 1 with Interlocked.Exchange and goes on only when the old value
    /// was 0, so concurrent unload events run the teardown once; ResetUninitialized reopens it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int UninitializedFlag;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress NativeProgress;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int InitializedFlag;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress PerProcessProgress;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsDefaultDomain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress PerAppDomainProgress;

    /// <summary>
    /// The begin and end of the per-domain exit list are kept encoded with EncodePointer;
    /// _atexit_helper decodes both before use and re-encodes them after each append, so a raw
    /// pointer written here would decode to a wrong address.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// GetGlobalLockHandle reads this back as a GCHandle when it is non-null; SetGlobalLock clears
    /// it before passing the new lock object to dm.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* GlobalLockHandle;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int GlobalLockCount;

    /// <summary>
    /// Capacity of the per-domain exit list in slots; the code counts four bytes per slot, so the
    /// initial 128-byte block gives 32.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows pointer encoding pair: a value passed through EncodePointer yields the original only
    /// after DecodePointer in the same process, and the exit-list ends are stored this way.
    /// </summary>
    [DllImport("KERNEL32.dll")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll")]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(void* _Ptr);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteArray(void* p0);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* NewArray(uint p0);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_ReadImageFromFile(sbyte* p0, evrs_image_type* p1, sbyte* p2, int p3, int p4, int* p5);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_ReadImageFromBuffer(byte* p0, int p1, evrs_image_type* p2, sbyte* p3, int p4, int p5, int* p6);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_WriteImageToFile(sbyte* p0, int p1, int p2, sbyte* p3, evrs_image_type p4);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_WriteImageToBuffer(byte* p0, int* p1, int p2, int p3, sbyte* p4, evrs_image_type p5);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void EVRS_ReleaseImage(evrs_image_type* p0);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void EVRS_InitImage(evrs_image_type* p0);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(uint p0);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "strcpy_s", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_ConvertImageStreamToCompressedPdfStreamEx(byte* p0, int p1, byte* p2, int* p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10, int p11, int p12, double p13, double p14, int p15);

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int EVRS_Init(evrs_init_type p0);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "_invalid_parameter_noinfo", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "_errno", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int* _errno();

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void EVRS_Shutdown();

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "_cexit", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "Sleep", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "abort", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [DllImport("PdfProcDLL.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("PdfProcDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Maps only 1, 8 and 24 bits per pixel; any other depth, such as 4 or 32, throws
    /// ArgumentException.
    /// </summary>
    internal static System.Drawing.Imaging.PixelFormat GetPixelFormat(int bitDepth)
    {
        switch (bitDepth)
        {
            case 1:
                return System.Drawing.Imaging.PixelFormat.Format1bppIndexed;

            case 8:
                return System.Drawing.Imaging.PixelFormat.Format8bppIndexed;

            case 24:
                return System.Drawing.Imaging.PixelFormat.Format24bppRgb;

            default:
                throw new ArgumentException("Unsupported bit depth");
        }
    }

    /// <summary>
    /// Not an exact inverse of GetPixelFormat: Format32bppRgb also yields 24, so
    /// GetPixelFormat(GetBitDepth(Format32bppRgb)) gives Format24bppRgb. Every other format,
    /// Format32bppArgb included, throws ArgumentException.
    /// </summary>
    internal static int GetBitDepth(System.Drawing.Imaging.PixelFormat format)
    {
        switch (format)
        {
            case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                return 1;

            case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                return 8;

            case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
            case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                return 24;

            default:
                throw new ArgumentException("Unsupported pixel format");
        }
    }

    /// <summary>
    /// The destination must hold at least 128 bytes, the size passed to strcpy_s; the method
    /// returns strcpy_s's result, which is 0 on success.
    /// </summary>
    internal static int CopyFixedString(a.c* _Destination, sbyte* _Source)
    {
        return strcpy_s((sbyte*)_Destination, 128, _Source);
    }

    /// <summary>
    /// Wraps both the exception that stopped loading and the one raised while cleaning up;
    /// nestedException is null when the cleanup threw an object that is not an Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }
    
    /// <summary>
    /// Reads the native GUID layout field by field: a 4-byte value at offset 0, 2-byte values at
    /// offsets 4 and 6, then the single bytes at offsets 8 to 15, with the multi-byte fields taken
    /// in the machine's byte order.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static Guid ToGuid(_GUID *guid)
    {
        Guid guid2 = new Guid((uint)*((int *)guid),
                              *((ushort *)((byte *)guid + 4)),
                              *((ushort *)((byte *)guid + 6)),
                              *((byte *)guid + 8),
                              *((byte *)guid + 9),
                              *((byte *)guid + 10),
                              *((byte *)guid + 11),
                              *((byte *)guid + 12),
                              *((byte *)guid + 13),
                              *((byte *)guid + 14),
                              *((byte *)guid + 15));

        return guid2;
    }


    /// <summary>
    /// True only when __scrt_native_dllmain_reason is above 1, so 0 and 1 give false; the
    /// comparison is unsigned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    [System.Security.SecuritySafeCritical]
    internal static int DoNothing(void* cookie)
    {
        GC.KeepAlive((object)Int32.MaxValue);
        return 0;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this reads (cf() &amp;&amp; !ax) || (cg() &amp;&amp;
    /// !be &amp;&amp; state uninitialized). After UninitializeDefaultDomainCallback clears ax and
    /// be, the first clause rests on cf() alone, and the second rests on cg() and on whether bb had
    /// been set so that the state was reset.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (cf() && !ax || cg() && !be && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return av;
    }

    internal static void ResetInitialized()
    {
        InitializedFlag = 0;
    }

    internal static void ResetUninitialized()
    {
        UninitializedFlag = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        IsDefaultDomain = false;
    }

    internal static void ResetPerAppDomainProgress()
    {
        PerAppDomainProgress = 0;
    }

    internal static void ResetPerProcessProgress()
    {
        PerProcessProgress = 0;
    }

    internal static void ResetVtablesProgress()
    {
        VtablesProgress = 0;
    }

    internal static void ResetNativeProgress()
    {
        NativeProgress = 0;
    }

    /// <summary>
    /// The failure message is stored before cj runs, so if cj throws, a later GetHandleString on
    /// the same block, as in Initialize's catch blocks, reports this step.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static void InitializeDefaultAppDomain(b.LanguageSupport* t)
    {
        SetHandleString((k*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        cj();
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void InitializeUninitializer(b.LanguageSupport* t)
    {
        SetHandleString((k*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [System.Security.SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback, then clears ax and be. _cexit and the reset to uninitialized happen
    /// only when bb was set, and bb is cleared right after, so a second call skips them. The cookie
    /// is ignored and the result is always 0.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int UninitializeDefaultDomainCallback(void* cookie)
    {
        _exit_callback();

        ax = false;
        if (bb)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            bb = false;
        }

        be = false;

        return 0;
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        // Exchange returns the old value, so of several unload calls only the first one after
        // initialization sees 0 and goes on; when InitializedFlag is 0, nothing happens.
        if (InitializedFlag != 0 && System.Threading.Interlocked.Exchange(ref UninitializedFlag, 1) == 0)
        {
            // The count is read before UninitializeAppDomain runs, and da runs afterwards only if
            // the count reached zero: ay at 2 becomes 1 and da is skipped, while ay at 1 becomes 0
            // and da runs.
            bool b = System.Threading.Interlocked.Decrement(ref ay) == 0;

            UninitializeAppDomain();
            if (b)
                da();
        }
    }

    /// <summary>
    /// Undoes Initialize's increment of ay after a failed load, in the same order as DomainUnload
    /// but without its flag checks. Anything thrown during cleanup is rethrown as
    /// ModuleLoadExceptionHandlerException carrying both exceptions; the untyped catch covers
    /// thrown objects that are not Exception and passes null in their place.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void Cleanup(b.LanguageSupport* t, Exception innerException)
    {
        try
        {
            bool fn = (System.Threading.Interlocked.Decrement(ref ay) == 0);

            UninitializeAppDomain();
            if (fn)
                da();
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Gives t a fresh GCHandle slot in its first four bytes; DestroyLanguageSupport frees it, and
    /// the string methods need the slot to exist in between.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* t)
    {
        AllocHandle((k*)t);
        return t;
    }

    [System.Security.SecurityCritical]
    internal static void DestroyLanguageSupport(b.LanguageSupport* t)
    {
        FreeHandle((k*)t);
    }

    /// <summary>
    /// Load sequence with rollback: set the generic failure message, raise ay, then run cx(t). Any
    /// failure rethrows as ModuleLoadException carrying whatever message t holds at that moment.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void Initialize(b.LanguageSupport* t)
    {
        bool b = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleString((k*)t, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in the finally block of a constrained region, where a thread
            // abort cannot land between raising ay and setting b; b then tells the catch blocks
            // whether Cleanup must undo the increment.
            try { }
            finally
            {
                System.Threading.Interlocked.Increment(ref ay);
                b = true;
            }
            cx(t);
        }
        catch (Exception ex)
        {
            if (b)
                Cleanup(t, ex);
            ThrowModuleLoadException(GetHandleString((k*)t), ex);
        }
        catch
        {
            if (b)
                Cleanup(t, null);
            ThrowModuleLoadException(GetHandleString((k*)t), null);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static string GetHandleString(k *t)
    {
        // The first four bytes of t hold the handle value stored by AllocHandle. That value is
        // widened to IntPtr and converted back to a GCHandle, and the handle's target is cast to
        // string.
        int eax_val = *(int *)t;

        IntPtr eax = new IntPtr(eax_val);
        GCHandle handle = (GCHandle)eax;
        return (string)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static k *SetHandleString(k *eax, string handle)
    {
        int eax_val = *(int *)eax;

        IntPtr eax2 = new IntPtr(eax_val);
        GCHandle handle2 = (GCHandle)eax2;
        handle2.Target = handle;
        return eax;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeHandle(k *t)
    {
        // After Free the slot is zeroed; a later GetHandleString or SetHandleString on t would
        // convert zero to a GCHandle, which throws InvalidOperationException.
        int eax_val = *(int *)t;

        IntPtr eax = new IntPtr(eax_val);
        GCHandle handle = (GCHandle)eax;
        handle.Free();
        *((int *)t) &= 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static k *AllocHandle(k *t) 
    {
        // GCHandle.Alloc(null) creates a normal handle with no target yet; its value is stored as
        // a 32-bit int in the first four bytes of t.
        IntPtr weh = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int *)t) = weh.ToInt32();
        return t;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static ValueType GetGlobalLockHandle()
    {
        if (GlobalLockHandle != null)
        {
            IntPtr weh = new IntPtr(GlobalLockHandle);
            return (ValueType)GCHandle.FromIntPtr(weh);
        }

        return null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void SetGlobalLock(object value)
    {
        GlobalLockHandle = null;
        dm(value);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsGlobalLockAllocated()
    {
        return dn() != null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AllocGlobalLock()
    {
        // The first call, or any call made while dn() returns null, creates a new lock object and
        // restarts the count; every call then adds one. Example: three calls give 3, and the third
        // ReleaseGlobalLock brings the count to 0 and calls dp.
        if (!IsGlobalLockAllocated())
        {
            SetGlobalLock(new object());
            GlobalLockCount = 0;
        }

        GlobalLockCount = GlobalLockCount + 1;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseGlobalLock()
    {
        // dp runs only on the exact step to 0; releasing when the count is already 0 leaves -1 and
        // does not call it.
        GlobalLockCount = GlobalLockCount - 1;
        if (GlobalLockCount == 0)
            dp();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterGlobalLock()
    {
        System.Threading.Monitor.Enter(dn());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitGlobalLock()
    {
        System.Threading.Monitor.Exit(dn());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterGlobalLock()
    {
        bool result = false;
        if (IsGlobalLockAllocated())
        {
            EnterGlobalLock();
            result = true;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitGlobalLock()
    {
        bool result = false;
        if (IsGlobalLockAllocated())
        {
            ExitGlobalLock();
            result = true;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeExitLock()
    {
        // Each call raises GlobalLockCount, so calling both _initatexit_m and
        // _initatexit_app_domain leaves it at 2, and two ReleaseExitLock calls are needed before
        // dp runs.
        AllocGlobalLock();
        return IsGlobalLockAllocated();
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseExitLock()
    {
        ReleaseGlobalLock();
    }

    /// <summary>
    /// Appends func to an exit list, given by its encoded begin and end pointers and its capacity,
    /// while holding the global lock. Returns 0 on success. Returns -1 when func is null, when no
    /// lock exists, or when memory runs out twice; in those cases the list is left unchanged.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int _atexit_helper(delegate*<void> func, uint *__pexit_list_size, delegate*<void> **__ponexitend_e, delegate*<void> **__ponexitbegin_e)
    {
        delegate*<void> result = null;

        if (func == null)
            return -1;

        bool b = true;
        if (TryEnterGlobalLock() == b)
        {
            try
            {
                try
                {
                    delegate*<void>* __pbegin = (delegate*<void> *)DecodePointer((void *)*__ponexitbegin_e);
                    delegate*<void>* __p = (delegate*<void> *)DecodePointer((void *)*__ponexitend_e);
                    int num = (int)((byte *)__p - (byte *)__pbegin);
                    // num >> 2 is the number of filled four-byte slots; growth starts once they
                    // reach capacity, so with capacity 32 and 32 filled, 31 < 32 triggers it.
                    if (*__pexit_list_size - 1 < ((uint)num >> 2))
                    {
                        try
                        {
                            // The new byte size is the old size plus at most 2048 bytes, and
                            // capacity rises by at most 512 slots to match: 32 slots (128 bytes)
                            // grow to 256 bytes and 64 slots; 600 slots (2400 bytes) grow to 4448
                            // bytes and 1112 slots.
                            uint num3 = *__pexit_list_size * 4;
                            uint num4 = (num3 < 2048) ? num3 : 2048;
                            IntPtr intPtr2 = new IntPtr((int)(num3 + num4));
                            IntPtr intPtr3 = new IntPtr(__pbegin);
                            IntPtr intPtr4 = Marshal.ReAllocHGlobal(intPtr3, intPtr2);
                            // ReAllocHGlobal may move the block, so the end pointer is rebuilt
                            // from the saved byte offset num rather than from the old address.
                            __p = (delegate*<void> *)((byte *)intPtr4.ToPointer() + num);
                            __pbegin = (delegate*<void> *)intPtr4.ToPointer();
                            uint num5 = *__pexit_list_size;
                            uint num6 = (512 < num5) ? 512 : num5;
                            *__pexit_list_size = num5 + num6;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback when the larger request fails: the old block is still in
                            // place, so the list grows by just two slots (8 bytes), and the end
                            // offset comes from the still unchanged begin and end pointers.
                            IntPtr intPtr5 = new IntPtr((int)(*__pexit_list_size * 4 + 8));
                            IntPtr intPtr6 = new IntPtr(__pbegin);
                            IntPtr intPtr7 = Marshal.ReAllocHGlobal(intPtr6, intPtr5);
                            __p = (delegate*<void> *)((byte *)intPtr7.ToPointer() + ((byte *)__p - (byte *)__pbegin));
                            __pbegin = (delegate*<void> *)intPtr7.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 2;
                        }
                    }

                    *__p = func;
                    __p++;
                    // Both ends are re-encoded only after the write succeeds, so a swallowed
                    // OutOfMemoryException leaves the caller's encoded pointers as they were.
                    result = func;
                    *__ponexitbegin_e = (delegate*<void> *)EncodePointer(__pbegin);
                    *__ponexitend_e = (delegate*<void> *)EncodePointer(__p);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                TryExitGlobalLock();
            }
        }

        return result != null ? 0 : -1;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        bool b = true;
        int result = 0;
        if (InitializeExitLock() == b)
        {
            // 128 bytes at four bytes per slot give the initial capacity of 32; begin and end
            // start equal, which marks an empty list.
            IntPtr exitListHandle = Marshal.AllocHGlobal(128);
            bo = (delegate*<void> *)EncodePointer(exitListHandle.ToPointer());
            bs = bo;
            bp = 32;
            result = 1;
        }

        return result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        bool b = true;
        // Unlike _initatexit_m, this returns 1 even when no lock was allocated; the per-domain
        // list fields then keep their earlier values.
        if (InitializeExitLock() == b)
        {
            IntPtr exitListHandle = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void> *)EncodePointer(exitListHandle.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static delegate*<void *> ResolveMethod(delegate*<void *> methodToken)
    {
        ModuleHandle moduleHandle = GetModuleHandle();
        // The pointer's bits are cast to int and treated as a method metadata token of this
        // module; ResolveMethodHandle throws for a token that is not valid there, and
        // GetFunctionPointer returns the callable entry address.
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr result = methodHandle.GetFunctionPointer();
        return (delegate*<void *>)result.ToPointer();
    }
}
