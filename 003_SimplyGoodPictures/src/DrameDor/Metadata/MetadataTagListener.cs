/*
 * Receives metadata tags through the ITagListener callbacks, with one method for each value type,
 * scalar or array, and each taking the tag's name and its value. Every handler here has an empty
 * body, so any tag passed to this class is dropped. Because each handler is virtual, a subclass
 * can override only the types it needs and leave the rest ignored.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using LORRONIX.ImageProcessor2.Interop;
using System.Windows.Interop;

namespace DrameDor.Metadata
{
    partial class MetadataTagListener : ITagListener
    {
        #region TagListener Methods

        /// <summary>
        /// NoInlining stops the runtime from inlining this method into its caller, so it stays a
        /// separate call; every handler below has the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnByteTag(string tagName, byte value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSByteTag(string tagName, sbyte value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUShortTag(string tagName, ushort value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnShortTag(string tagName, short value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUIntTag(string tagName, uint value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnIntTag(string tagName, int value) { }
        /// <summary>
        /// The rational value is passed as is, and nothing here converts it to a float or double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnURationalTag(string tagName, URational value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSRationalTag(string tagName, SRational value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFloatTag(string tagName, float value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDoubleTag(string tagName, double value) { }
        /// <summary>
        /// A date-time tag arrives already as a DateTime, and this empty body ignores it like the
        /// others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDateTimeTag(string tagName, DateTime value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnStringTag(string tagName, string value) { }
        /// <summary>
        /// The array handlers start here; each gets the whole array for one tag, and because the
        /// body never reads it, a null or empty array causes no error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnByteArrayTag(string tagName, byte[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSByteArrayTag(string tagName, sbyte[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUShortArrayTag(string tagName, ushort[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnShortArrayTag(string tagName, short[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUIntArrayTag(string tagName, uint[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnIntArrayTag(string tagName, int[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnURationalArrayTag(string tagName, URational[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSRationalArrayTag(string tagName, SRational[] value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFloatArrayTag(string tagName, float[] value) { }
        /// <summary>
        /// Code that overrides an array handler gets the tag name separately from the values and
        /// must handle a null array itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDoubleArrayTag(string tagName, double[] value) { }

        #endregion
    }
}
