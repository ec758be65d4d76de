/*
 * Exposes the host's directory, progress, completion and filter notifications as events, each
 * backed by a delegate field that is updated without locks. Other code calls the On methods to
 * notify subscribers and calls ApplyInputFilter and ApplyOutputFilter so that subscribers can
 * change the frame job, target Uri and file format by reference and return a bool. Every raise or
 * apply step does nothing when no handler is subscribed, and the filters then return false.
 * Progress reports also clear JobViewModel.IsStarting, so the view model leaves its starting state
 * once the first report arrives.
 */
namespace DrameDor.ImageProcessing
{
    internal partial class ImageProcessorHost : global::DrameDor.ImageProcessing.ImageProcessorBase
    {
        /// <summary>
        /// Add and remove use a compare-and-swap retry loop on inputDirChanged instead of a lock,
        /// so subscribers can attach or detach from any thread without losing one another's
        /// changes.
        /// </summary>
        public event DirChangedEventHandler InputDirChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Snapshot of the current invocation list; it is refreshed on each retry with
                // whatever CompareExchange found in the field.
                DirChangedEventHandler current = inputDirChanged;
                DirChangedEventHandler original;
                do
                {
                    original = current;
                    // Delegate.Combine returns a new list and never changes original, so a failed
                    // exchange leaves nothing half-applied; with no subscribers yet, original is
                    // null and the result is just value.
                    DirChangedEventHandler combined = (DirChangedEventHandler)global::System.Delegate.Combine(original, value);
                    // The swap succeeds only if the field still holds original. Example: if
                    // another thread adds handler B after original was read, the field no longer
                    // matches, the returned list (with B) differs from original, and the loop
                    // combines value onto that list, so B is kept.
                    current = global::System.Threading.Interlocked.CompareExchange(ref inputDirChanged, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // Removal mirrors the add loop, so a concurrent add or remove is retried rather
                // than overwritten.
                DirChangedEventHandler current = inputDirChanged;
                DirChangedEventHandler original;
                do
                {
                    original = current;
                    // Delegate.Remove drops the last occurrence of value's invocation list;
                    // removing a handler that was never added returns original unchanged, and
                    // removing the only handler yields null.
                    DirChangedEventHandler reduced = (DirChangedEventHandler)global::System.Delegate.Remove(original, value);
                    // Same check as the add path: a mismatch means another thread changed the
                    // field, and the loop retries against the newer list.
                    current = global::System.Threading.Interlocked.CompareExchange(ref inputDirChanged, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Raises InputDirChanged for all subscribers in subscription order and passes the host's
        /// InputDir property as the directory.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnInputDirChanged(string dir)
        {
            // With no subscribers the field is null, and invoking it would throw, so the call is
            // skipped.
            if (inputDirChanged != null)
            {
                inputDirChanged(this, InputDir);
            }
        }

        /// <summary>
        /// SaveDirChanged has the same subscription rules as InputDirChanged but is backed by
        /// saveDirChanged.
        /// </summary>
        public event DirChangedEventHandler SaveDirChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Same lock-free add as InputDirChanged, applied to
                // saveDirChanged.
                DirChangedEventHandler current = saveDirChanged;
                DirChangedEventHandler original;
                do
                {
                    original = current;
                    DirChangedEventHandler combined = (DirChangedEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref saveDirChanged, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // The remove loop for saveDirChanged; a mismatch from CompareExchange means
                // another thread changed the list, so the removal is retried.
                DirChangedEventHandler current = saveDirChanged;
                DirChangedEventHandler original;
                do
                {
                    original = current;
                    DirChangedEventHandler reduced = (DirChangedEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref saveDirChanged, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Notifies SaveDirChanged subscribers with the host's SaveDir property as the directory;
        /// nothing happens when none are attached.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnSaveDirChanged(string dir)
        {
            if (saveDirChanged != null)
            {
                saveDirChanged(this, SaveDir);
            }
        }

        /// <summary>
        /// Per-item progress notifications, backed by progressChanged and updated with the same
        /// lock-free loop.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                ProgressChangedEventHandler current = progressChanged;
                ProgressChangedEventHandler original;
                do
                {
                    original = current;
                    ProgressChangedEventHandler combined = (ProgressChangedEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref progressChanged, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                ProgressChangedEventHandler current = progressChanged;
                ProgressChangedEventHandler original;
                do
                {
                    original = current;
                    ProgressChangedEventHandler reduced = (ProgressChangedEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref progressChanged, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Reports progress for one item together with a message.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnProgressChanged(ImageItem item, string message)
        {
            // The first progress report ends the job's starting state, and the flag is written
            // only when it is still set.
            if (JobViewModel.IsStarting)
            {
                JobViewModel.IsStarting = false;
            }
            if (progressChanged != null)
            {
                progressChanged(this, item, message);
            }
        }

        /// <summary>
        /// Completion notifications, backed by jobCompleted with the same lock-free add and remove.
        /// </summary>
        public event JobCompletedEventHandler JobCompleted
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                JobCompletedEventHandler current = jobCompleted;
                JobCompletedEventHandler original;
                do
                {
                    original = current;
                    JobCompletedEventHandler combined = (JobCompletedEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref jobCompleted, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                JobCompletedEventHandler current = jobCompleted;
                JobCompletedEventHandler original;
                do
                {
                    original = current;
                    JobCompletedEventHandler reduced = (JobCompletedEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref jobCompleted, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Passes the batch type, the batch's items, the single item and the target Uri to every
        /// subscriber unchanged; nothing happens when none are attached.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnJobCompleted(IP2ViewModel.IP2BatchType batchType, global::System.Collections.Generic.IList<ImageItem> items, ImageItem item, global::System.Uri target)
        {
            if (jobCompleted != null)
            {
                jobCompleted(this, batchType, items, item, target);
            }
        }

        /// <summary>
        /// Filter handlers return bool and receive the frame job, target and format by reference,
        /// so more than one subscriber can be chained on the same values.
        /// </summary>
        public event InputFilterEventHandler InputFilter
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                InputFilterEventHandler current = inputFilter;
                InputFilterEventHandler original;
                do
                {
                    original = current;
                    InputFilterEventHandler combined = (InputFilterEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref inputFilter, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                InputFilterEventHandler current = inputFilter;
                InputFilterEventHandler original;
                do
                {
                    original = current;
                    InputFilterEventHandler reduced = (InputFilterEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref inputFilter, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Returns false when no filter is attached, because the &amp;&amp; short-circuits before
        /// the invoke.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ApplyInputFilter(global::System.Collections.Generic.IList<ImageItem> items, ImageItem item, ref global::LORRONIX.ImageProcessor2.Interop.IFrameJob frameJob, ref global::System.Uri target, ref global::LORRONIX.ImageProcessor2.Interop.ImageFileFormat format)
        {
            // All subscribers run in order and each one sees ref changes made by earlier ones, but
            // only the last handler's return value is returned. Example: if A sets target to a new
            // Uri and returns true, and B then returns false, B sees A's Uri and the method
            // returns false.
            return inputFilter != null && inputFilter(this, items, item, ref frameJob, ref target, ref format);
        }

        /// <summary>
        /// The output-side hook, with the same chaining as InputFilter but without a frame job
        /// argument.
        /// </summary>
        public event OutputFilterEventHandler OutputFilter
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                OutputFilterEventHandler current = outputFilter;
                OutputFilterEventHandler original;
                do
                {
                    original = current;
                    OutputFilterEventHandler combined = (OutputFilterEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref outputFilter, combined, original);
                }
                while ((object)current != (object)original);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                OutputFilterEventHandler current = outputFilter;
                OutputFilterEventHandler original;
                do
                {
                    original = current;
                    OutputFilterEventHandler reduced = (OutputFilterEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref outputFilter, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ApplyOutputFilter(global::System.Collections.Generic.IList<ImageItem> items, ImageItem item, ref global::System.Uri target, ref global::LORRONIX.ImageProcessor2.Interop.ImageFileFormat format)
        {
            // As with ApplyInputFilter, this is false when unsubscribed, otherwise the last
            // handler's result, and the ref edits to target and format stay visible to the caller.
            return outputFilter != null && outputFilter(this, items, item, ref target, ref format);
        }
    }
}
