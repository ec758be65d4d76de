/*
 * Declares the COM callback contract that reports driver search and driver install progress, the
 * managed delegate types that match those callbacks, and an enumeration of request kinds. The
 * dispatch interface is implemented on the managed side and called back through IDispatch, with
 * each method found by its DispId. Search callbacks use DispIds 1 to 6 and install callbacks use
 * DispIds 11 to 14. The progress callbacks pass a flag by reference, so a value the handler writes
 * goes back to the caller.
 */
namespace Interop.EvdeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Calls arrive through IDispatch by DispId, so each DispId must match the type library;
    /// renaming or reordering the methods does not change dispatch.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("44DF112E-7CAE-4AF4-AFFE-D77B50F88750")]
    [ComImport()]
    public interface _IBralaNiaEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDriverSearchStart([In] int lDeviceCount);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnDriverSearchDeviceInfo([In] int lIndex, [In] int lDeviceCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDriverSearchDeviceProgress([In] int lIndex, [In] int lDeviceCount, [Out, In] ref bool vbCanceled);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnDriverSearchError([In] int lIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrErrorInfoXML);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnDriverSearchStop([In] int lCount);
        /// <summary>
        /// Being an out parameter, the handler must assign the flag before it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void OnDriverSearchCancel(out bool bCanceled);
        /// <summary>
        /// Install callbacks are numbered from 11, leaving DispIds 7 to 10 unused.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void OnDriverInstallStart([In] int lDriverID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void OnDriverInstallProgress([In] int lDriverID, [In] int lProgress, [Out, In] ref bool vbCanceled);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDriverInstallCompleted([In] int lDriverID, [In] int lExitCode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void OnDriverInstallError([In] int lDriverID, [In] int lErrorNo);
    }
    
    /// <summary>
    /// Each delegate repeats the parameter list of its interface method, including in/out and out
    /// flags, so a handler can be attached as that method's target.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverInstallCompletedEventHandler([In] int lDriverID, [In] int lExitCode);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverInstallErrorEventHandler([In] int lDriverID, [In] int lErrorNo);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverInstallProgressEventHandler([In] int lDriverID, [In] int lProgress, [Out, In] ref bool vbCanceled);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverInstallStartEventHandler([In] int lDriverID);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchCancelEventHandler(out bool bCanceled);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler([In] int lIndex, [In] int lDeviceCount, [Out, In] ref bool vbCanceled);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchStartEventHandler([In] int lDeviceCount);
    
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchStopEventHandler([In] int lCount);
    
    public enum enumRequestType
    {
        /// <summary>
        ///*  未知  */
        /// </summary>
        eREQUESTTYPE_UNKOWN = -1,
        
        /// <summary>
        ///*  服务支持  */
        /// </summary>
        eREQUESTTYPE_SERVICE = 0,
        
        /// <summary>
        ///*  升级  */
        /// </summary>
        eREQUESTTYPE_UPGRADE = 1,
        
        /// <summary>
        ///*  插件  */
        /// </summary>
        eREQUESTTYPE_PLUGIN = 2,
        
        /// <summary>
        /// Equals the number of real kinds 0 to 2, so a value v names a real kind when 0 &lt;= v
        /// &lt; 3; the unknown value -1 falls outside that range.
        /// </summary>
        eREQUESTTYPE_COUNT = 3,
    }
}
