/*
 * Runs delegates on the thread that owns a WPF Dispatcher. If the caller is already on that
 * thread, the delegate runs directly. Otherwise it is queued at Background priority and the caller
 * blocks until it finishes. Any exception is captured on the dispatcher thread and rethrown on the
 * caller's thread. AsyncInvoke queues work without waiting, and errors go to an optional handler.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace LORRONIX.ImageProcessor2 {
    public class SafeDispatcher {
        System.Windows.Threading.Dispatcher Dispatcher;

        public SafeDispatcher(Dispatcher Dispatcher) {
            this.Dispatcher = Dispatcher;
        }

        /// <summary>
        /// DynamicInvoke wraps anything the target throws in TargetInvocationException, so both
        /// paths unwrap it to InnerException and the caller sees the target's own exception.
        /// </summary>
        public object Invoke(Delegate Method, object[] args ) {
            if (Thread.CurrentThread.ManagedThreadId != Dispatcher.Thread.ManagedThreadId) {
                var result = new InvokeResult();
                // Dispatcher.Invoke returns only after the lambda has run on the dispatcher
                // thread, so result is fully set before it is read below.
                Dispatcher.Invoke(new Action(() => {
                    try {
                        result.Result = Method.DynamicInvoke(args);
                        result.Succeeded = true;
                    }
                    catch (TargetInvocationException e) {
                        result.Error = e.InnerException;
                        result.Succeeded = false;
                    }
                }), DispatcherPriority.Background);
                if (result.Succeeded)
                    return result.Result;
                throw (Exception)result.Error;
            }
            try {
                return Method.DynamicInvoke(args);
            }
            catch (TargetInvocationException e) {
                throw e.InnerException;
            }
        }

        public void Invoke(Action Method) {
            if (Thread.CurrentThread.ManagedThreadId != Dispatcher.Thread.ManagedThreadId) {
                var result = new InvokeResult();
                Dispatcher.Invoke(new Action(() => {
                    try {
                        Method();
                        result.Succeeded = true;
                    }
                    catch (Exception e) {
                        // A direct call throws the target's own exception, unwrapped.
                        result.Error = e;
                        result.Succeeded = false;
                    }
                }), DispatcherPriority.Background);
                if (result.Succeeded)
                    return;
                throw (Exception)result.Error;
            }
            try {
                Method.Invoke();
            }
            catch (TargetInvocationException e) {
                throw e.InnerException;
            }
        }

        public void AsyncInvoke(Action Method,ErrorHandler handler=null)
        {
            var guardedMethod = new Action(() => {
                try {
                    Method();
                }
                catch (Exception e) when (handler != null) {
                    handler(e);
                }
            });
            Dispatcher.BeginInvoke(guardedMethod, DispatcherPriority.Background, new object[0]);
        }

        /// <summary>
        /// Carries the outcome from the marshaled lambda back to the blocked calling thread.
        /// </summary>
        private class InvokeResult {
            public bool Succeeded;
            public object Result;
            public object Error;
        }

        public delegate void ErrorHandler(Exception Error);
    }
}
