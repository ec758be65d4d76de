/*
 * Raises property-change notifications from one delegate field that the event accessors update
 * without a lock. Add and remove each build a new delegate from a snapshot and publish it with a
 * compare-exchange, retrying when another thread changed the field first; OnPropertyChanged reads
 * the field once and invokes what it finds.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DrameDor.Halfling
{
    internal partial class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds null when nobody is subscribed; it is only ever replaced whole.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler current = propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                    // The store happens only if the field still holds original; any other returned
                    // value means a concurrent change, and the loop retries from it.
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, combined, original);
                }
                while ((object)current != (object)original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler current = propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    // Removing the last handler yields null, and removing one never added leaves
                    // the delegate as it was.
                    PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A null field means there are no subscribers, so no event args are created. The
            // field is read once, so a handler removed meanwhile cannot turn into a null call.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
