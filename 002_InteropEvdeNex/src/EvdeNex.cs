namespace Interop.EvdeNex {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Receives the component's event calls and forwards each to at most one managed delegate. The
    /// event provider creates one helper per subscription and sets exactly one delegate field on
    /// it. Every other field stays null, so calls for the other event kinds do nothing on that
    /// helper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IBralaNiaEvents_SinkHelper : _IBralaNiaEvents {
        
        /// <summary>
        /// Each of these fields is set only by the matching add method of the event provider. A
        /// null field means this helper ignores that event.
        /// </summary>
        public _IBralaNiaEvents_OnDriverSearchStartEventHandler m_OnDriverSearchStartDelegate;
        
        public _IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler m_OnDriverSearchDeviceInfoDelegate;
        
        public _IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler m_OnDriverSearchDeviceProgressDelegate;
        
        public _IBralaNiaEvents_OnDriverSearchErrorEventHandler m_OnDriverSearchErrorDelegate;
        
        public _IBralaNiaEvents_OnDriverSearchStopEventHandler m_OnDriverSearchStopDelegate;
        
        public _IBralaNiaEvents_OnDriverSearchCancelEventHandler m_OnDriverSearchCancelDelegate;
        
        public _IBralaNiaEvents_OnDriverInstallStartEventHandler m_OnDriverInstallStartDelegate;
        
        public _IBralaNiaEvents_OnDriverInstallProgressEventHandler m_OnDriverInstallProgressDelegate;
        
        public _IBralaNiaEvents_OnDriverInstallCompletedEventHandler m_OnDriverInstallCompletedDelegate;
        
        public _IBralaNiaEvents_OnDriverInstallErrorEventHandler m_OnDriverInstallErrorDelegate;
        
        /// <summary>
        /// This holds the registration cookie returned by Advise. The remove path passes it back to
        /// Unadvise, so it must stay unchanged while the helper is registered. It stays 0 from
        /// construction until Advise succeeds.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// If no delegate is set, the call returns without effect. This also covers events the
        /// component sends after Advise but before the provider has assigned the delegate.
        /// </summary>
        public void OnDriverSearchStart(int lDeviceCount) {
            if ((this.m_OnDriverSearchStartDelegate != null)) {
                this.m_OnDriverSearchStartDelegate(lDeviceCount);
                return;
            }
        }

        /// <summary>
        /// The three values are passed through unchanged, and the string may be null. Only the
        /// delegate gives them meaning.
        /// </summary>
        public void OnDriverSearchDeviceInfo(int lIndex, int lDeviceCount, string bstrDeviceInfoXML) {
            if ((this.m_OnDriverSearchDeviceInfoDelegate != null)) {
                this.m_OnDriverSearchDeviceInfoDelegate(lIndex, lDeviceCount, bstrDeviceInfoXML);
                return;
            }
        }

        /// <summary>
        /// The flag is passed by reference, so any value the handler stores in it goes back to the
        /// component when the call returns. With no handler, the component gets back the value it
        /// sent.
        /// </summary>
        public void OnDriverSearchDeviceProgress(int lIndex, int lDeviceCount, ref bool vbCanceled) {
            if ((this.m_OnDriverSearchDeviceProgressDelegate != null)) {
                this.m_OnDriverSearchDeviceProgressDelegate(lIndex, lDeviceCount, ref vbCanceled);
                return;
            }
        }

        /// <summary>
        /// The index and the error text are relayed as they are. No handler means the error is dropped
        /// here.
        /// </summary>
        public void OnDriverSearchError(int lIndex, string bstrErrorInfoXML) {
            if ((this.m_OnDriverSearchErrorDelegate != null)) {
                this.m_OnDriverSearchErrorDelegate(lIndex, bstrErrorInfoXML);
                return;
            }
        }

        public void OnDriverSearchStop(int lCount) {
            if ((this.m_OnDriverSearchStopDelegate != null)) {
                this.m_OnDriverSearchStopDelegate(lCount);
                return;
            }
        }

        /// <summary>
        /// The flag is out, as in the event interface and the delegate. A handler must assign it,
        /// and what it assigns goes back to the component. With no handler, false goes back.
        /// </summary>
        public void OnDriverSearchCancel(out bool bCanceled) {
            bCanceled = false;
            if ((this.m_OnDriverSearchCancelDelegate != null)) {
                this.m_OnDriverSearchCancelDelegate(out bCanceled);
                return;
            }
        }

        public void OnDriverInstallStart(int lDriverID) {
            if ((this.m_OnDriverInstallStartDelegate != null)) {
                this.m_OnDriverInstallStartDelegate(lDriverID);
                return;
            }
        }

        /// <summary>
        /// As with search progress, a change the handler makes to the flag is seen by the component
        /// after the call.
        /// </summary>
        public void OnDriverInstallProgress(int lDriverID, int lProgress, ref bool vbCanceled) {
            if ((this.m_OnDriverInstallProgressDelegate != null)) {
                this.m_OnDriverInstallProgressDelegate(lDriverID, lProgress, ref vbCanceled);
                return;
            }
        }

        /// <summary>
        /// The two integers go to the handler unchanged.
        /// </summary>
        public void OnDriverInstallCompleted(int lDriverID, int lExitCode) {
            if ((this.m_OnDriverInstallCompletedDelegate != null)) {
                this.m_OnDriverInstallCompletedDelegate(lDriverID, lExitCode);
                return;
            }
        }

        /// <summary>
        /// The two integers go to the handler unchanged, and nothing is raised when no handler is
        /// set.
        /// </summary>
        public void OnDriverInstallError(int lDriverID, int lErrorNo) {
            if ((this.m_OnDriverInstallErrorDelegate != null)) {
                this.m_OnDriverInstallErrorDelegate(lDriverID, lErrorNo);
                return;
            }
        }

        /// <summary>
        /// Only the event provider in this assembly creates helpers. It gives each one a cookie and
        /// a single delegate after construction.
        /// </summary>
        internal _IBralaNiaEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnDriverSearchStartDelegate = null;
            this.m_OnDriverSearchDeviceInfoDelegate = null;
            this.m_OnDriverSearchDeviceProgressDelegate = null;
            this.m_OnDriverSearchErrorDelegate = null;
            this.m_OnDriverSearchStopDelegate = null;
            this.m_OnDriverSearchCancelDelegate = null;
            this.m_OnDriverInstallStartDelegate = null;
            this.m_OnDriverInstallProgressDelegate = null;
            this.m_OnDriverInstallCompletedDelegate = null;
            this.m_OnDriverInstallErrorDelegate = null;
        }
    }

    sealed partial class _IBralaNiaEvents_EventProvider : _IBralaNiaEvents_Event, IDisposable {
        
        // The connection point container that we will acquire 
        // the connection point from.
        System.WeakReference m_wkConnectionPointContainer;
        
        // A list of established connections.
        System.Collections.ArrayList m_aEventSinkHelpers;
        
        // A reference to the connection point we will acquire 
        // from the constructor argument.
        IConnectionPoint m_ConnectionPoint;
        
        // This needs to be called before any actual work can 
        // be performed on the EventProvider object.
        // We perform lazy initialization.
        private void Init() {
            // This runs under the provider's lock on first use, and again after the last
            // subscription has been removed.
            IConnectionPoint tempConnectionPoint = null;
            // This is the interface identifier of the event interface. FindConnectionPoint uses it
            // to select the matching connection point on the container.
            Guid tmpGuid = typeof(_IBralaNiaEvents).GUID;
            // A events-source can be compatible with multiple 
            // event-receivers. Each event-receiver has a 
            // distinct IID, and uses that IID to "filter" out
            // event-senders that are incompatible. This 
            // ensures that only compatible event-receivers 
            // and senders are "hooked-up" together.
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).
              FindConnectionPoint(ref tmpGuid, out tempConnectionPoint);
            // Holding the connection point here keeps it alive while subscriptions exist. The last
            // remove releases it.
            m_ConnectionPoint = tempConnectionPoint;
            // We now create a list to maintain event-sinks.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchStart(_IBralaNiaEvents_OnDriverSearchStartEventHandler newDelegate) {
            // Each add creates its own helper and its own Advise registration. Adding the same
            // delegate twice gives two registrations, and the handler is then called twice per
            // event.
            bool lockTaken = false;
            try {
                // Locking on this instance serializes every add and remove, so the list and the
                // connection point always change together.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                // A separate helper per delegate lets each subscription be unadvised on its own
                // cookie.
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                // If Advise throws, the helper is never added to the list, so nothing needs to be
                // undone. The lock is still released in finally.
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                // The delegate is set after registration. Events that arrive in between reach a
                // helper with no delegate and are ignored.
                tmpSink.m_OnDriverSearchStartDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                // The lock is released only if Enter actually took it. This keeps an exception
                // during Enter from causing an Exit without ownership.
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchStart(_IBralaNiaEvents_OnDriverSearchStartEventHandler oldDelegate) {
            // Only the first helper whose delegate equals the argument is removed. A delegate
            // added twice needs two removes, and a delegate that was never added leaves everything
            // unchanged.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // The list is null before the first add and after the last remove, and then there
                // is nothing to remove.
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    // The count is captured once. This is safe only because the loop breaks right
                    // after a removal, before any shifted index is read.
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        // Delegate equality compares target and method. A different delegate
                        // instance over the same method and object therefore matches.
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchStartDelegate != null) 
                                    && tmpSink.m_OnDriverSearchStartDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            // The helper leaves the list first, then its registration is cancelled
                            // using the cookie it kept.
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            // If other subscriptions remain, the connection point must stay alive
                            // for them. For example, with 3 helpers, removing 1 leaves 2 that
                            // still need it.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // This was the last subscription, so the connection point is released
                            // and both fields are reset. The next add then runs Init again and
                            // finds a fresh connection point.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchDeviceInfo(_IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler newDelegate) {
            // This behaves like the search-start add. It gives the new helper its own cookie, and
            // only the device-info delegate is set.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverSearchDeviceInfoDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchDeviceInfo(_IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler oldDelegate) {
            // This behaves like the search-start remove. It removes the first equal device-info
            // subscription, and it tears down the connection point when that subscription was the
            // last of any kind.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchDeviceInfoDelegate != null) 
                                    && tmpSink.m_OnDriverSearchDeviceInfoDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            // Other subscriptions, of any event kind, still share this connection
                            // point.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchDeviceProgress(_IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler newDelegate) {
            // Each device-progress subscription gets its own registration. Every handler in turn
            // can change the flag, so the component sees the value left by the last handler
            // called.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverSearchDeviceProgressDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchDeviceProgress(_IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler oldDelegate) {
            // This removes the first equal device-progress subscription and releases shared state
            // only when the list would be empty.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchDeviceProgressDelegate != null) 
                                    && tmpSink.m_OnDriverSearchDeviceProgressDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchError(_IBralaNiaEvents_OnDriverSearchErrorEventHandler newDelegate) {
            // This is a separate registration for search errors, set up the same way as the other
            // add methods.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverSearchErrorDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchError(_IBralaNiaEvents_OnDriverSearchErrorEventHandler oldDelegate) {
            // This removes the first equal search-error subscription and leaves all other
            // subscriptions registered.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchErrorDelegate != null) 
                                    && tmpSink.m_OnDriverSearchErrorDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchStop(_IBralaNiaEvents_OnDriverSearchStopEventHandler newDelegate) {
            // This is a separate registration for search stop, set up the same way as the other
            // add methods.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverSearchStopDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchStop(_IBralaNiaEvents_OnDriverSearchStopEventHandler oldDelegate) {
            // This removes the first equal search-stop subscription. Shared state is released only
            // with the last one.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchStopDelegate != null) 
                                    && tmpSink.m_OnDriverSearchStopDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverSearchCancel(_IBralaNiaEvents_OnDriverSearchCancelEventHandler newDelegate) {
            // With several cancel handlers, each is called through its own registration, and the
            // flag returned by each call reflects only that handler's assignment.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverSearchCancelDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverSearchCancel(_IBralaNiaEvents_OnDriverSearchCancelEventHandler oldDelegate) {
            // This removes the first equal search-cancel subscription and leaves other
            // registrations untouched.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverSearchCancelDelegate != null) 
                                    && tmpSink.m_OnDriverSearchCancelDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverInstallStart(_IBralaNiaEvents_OnDriverInstallStartEventHandler newDelegate) {
            // This is a separate registration for install start, set up the same way as the other
            // add methods.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverInstallStartDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverInstallStart(_IBralaNiaEvents_OnDriverInstallStartEventHandler oldDelegate) {
            // This removes the first equal install-start subscription. Shared state is released
            // only with the last one.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverInstallStartDelegate != null) 
                                    && tmpSink.m_OnDriverInstallStartDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverInstallProgress(_IBralaNiaEvents_OnDriverInstallProgressEventHandler newDelegate) {
            // This registers an install-progress handler, whose assignment to the flag is returned
            // to the component.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverInstallProgressDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverInstallProgress(_IBralaNiaEvents_OnDriverInstallProgressEventHandler oldDelegate) {
            // This removes the first equal install-progress subscription. Shared state is released
            // only with the last one.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverInstallProgressDelegate != null) 
                                    && tmpSink.m_OnDriverInstallProgressDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverInstallCompleted(_IBralaNiaEvents_OnDriverInstallCompletedEventHandler newDelegate) {
            // This is a separate registration for install completion, set up the same way as the
            // other add methods.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverInstallCompletedDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverInstallCompleted(_IBralaNiaEvents_OnDriverInstallCompletedEventHandler oldDelegate) {
            // This removes the first equal install-completed subscription. Shared state is
            // released only with the last one.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverInstallCompletedDelegate != null) 
                                    && tmpSink.m_OnDriverInstallCompletedDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to add
        // a client's event delegate, this code is executed.
        public void add_OnDriverInstallError(_IBralaNiaEvents_OnDriverInstallErrorEventHandler newDelegate) {
            // This is a separate registration for install errors, set up the same way as the other
            // add methods.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_ConnectionPoint == null)) {
                    // lazy initialization...
                    Init();
                }
                _IBralaNiaEvents_SinkHelper tmpSink = new _IBralaNiaEvents_SinkHelper();
                // register event-method with connection-point...
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                // record registration "cookie"...
                tmpSink.m_dwCookie = tmpCookie;
                tmpSink.m_OnDriverInstallErrorDelegate = newDelegate;
                // record sink so that we can unregister later...
                m_aEventSinkHelpers.Add(tmpSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        // When a user of this class tries to remove
        // a client event delegate, this code is executed.
        public void remove_OnDriverInstallError(_IBralaNiaEvents_OnDriverInstallErrorEventHandler oldDelegate) {
            // This removes the first equal install-error subscription. Shared state is released
            // only with the last one.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((m_aEventSinkHelpers != null)) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpSinkIndex = 0; (tmpSinkIndex < tmpCount); tmpSinkIndex = (tmpSinkIndex + 1)) {
                        _IBralaNiaEvents_SinkHelper tmpSink = ((_IBralaNiaEvents_SinkHelper)(m_aEventSinkHelpers[tmpSinkIndex]));
                        if ((((tmpSink.m_OnDriverInstallErrorDelegate != null) 
                                    && tmpSink.m_OnDriverInstallErrorDelegate.Equals(oldDelegate)) 
                                    == true)) {
                            m_aEventSinkHelpers.RemoveAt(tmpSinkIndex);
                            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The argument must implement IConnectionPointContainer, or the cast throws here. Only a
        /// short weak reference is kept, so this provider does not by itself keep the container
        /// alive. No connection point is looked up until the first add.
        /// </summary>
        public _IBralaNiaEvents_EventProvider(object connectionPointContainer) {
            m_wkConnectionPointContainer = new System.WeakReference(((IConnectionPointContainer)(connectionPointContainer)), false);
        }

        public void Dispose() {
            this.Cleanup();
            // This stops the runtime from calling the finalizer again after Dispose has already
            // run it.
            System.GC.SuppressFinalize(this);
        }
    }
}
