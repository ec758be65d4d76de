/*
 * Gathers the resolution tags in the constructor by passing itself to the metadata as listener,
 * then fixes Resolution once; the loader's image receiver hands it to the bitmap and thumbnail
 * builders.
 */
namespace LORRONIX.ImageProcessor2
{
    using System;
    using System.Runtime.CompilerServices;
    using LORRONIX.ImageProcessor2.Interop;

    /// <summary>
    /// Reads the resolution of a frame from its metadata tags XResolution, YResolution and
    /// ResolutionUnit (3 = per centimetre, otherwise per inch). A missing axis takes the other's
    /// value; with neither, or with no metadata, the resolution is WPF's 96 dpi.
    /// </summary>
    public class ResolutionReader : ITagListener
    {
        /// <summary>
        /// Used for both axes when neither axis tag gave a value.
        /// </summary>
        private const double DefaultDpi = 96;

        /// <summary>
        /// Each stays null while its tag is missing or skipped, which the constructor's fallbacks
        /// test.
        /// </summary>
        private double? resolutionX, resolutionY;

        /// <summary>
        /// The last ResolutionUnit tag seen decides, and it scales both axes alike.
        /// </summary>
        private bool perCentimetre;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResolutionReader(IImageMetadata Metadata)
        {
            if (Metadata != null)
            {
                Metadata.GetAllData(this);
            }

            // A per-centimetre value times 2.54 gives dots per inch, e.g. 118.11 per centimetre
            // becomes about 300 dpi.
            var unit = this.perCentimetre ? 2.54 : 1;
            // Each axis falls back to the other: XResolution 72 with no YResolution gives 72 by
            // 72.
            this.Resolution = this.resolutionX == null && this.resolutionY == null
                ? new WPFInterop.Resolution(DefaultDpi, DefaultDpi)
                : new WPFInterop.Resolution((this.resolutionX ?? this.resolutionY).Value * unit, (this.resolutionY ?? this.resolutionX).Value * unit);
        }

        public WPFInterop.Resolution Resolution { get; }

        void ITagListener.OnURationalTag(string tagName, URational value)
        {
            // A zero denominator gives no usable value, so the tag counts as missing.
            if (value.Numerator == 0 || value.Denominator == 0)
            {
                // A zero numerator is skipped too, so a resolution of 0 falls back like a missing
                // tag.
                return;
            }

            if (tagName == "XResolution")
            {
                // A later tag of the same name overwrites the earlier value; e.g. 3000/10 gives
                // 300.
                this.resolutionX = (double)value.Numerator / value.Denominator;
            }
            else if (tagName == "YResolution")
            {
                this.resolutionY = (double)value.Numerator / value.Denominator;
            }
        }

        void ITagListener.OnUShortTag(string tagName, ushort value)
        {
            if (tagName == "ResolutionUnit")
            {
                // Only 3 means centimetres; 2 or any other value keeps the values as per inch.
                this.perCentimetre = value == 3;
            }
        }

        /// <summary>
        /// The other tag kinds carry nothing the resolution needs, so their callbacks do nothing.
        /// </summary>
        void ITagListener.OnByteTag(string tagName, byte value) { }
        void ITagListener.OnSByteTag(string tagName, sbyte value) { }
        void ITagListener.OnShortTag(string tagName, short value) { }
        void ITagListener.OnUIntTag(string tagName, uint value) { }
        void ITagListener.OnIntTag(string tagName, int value) { }
        void ITagListener.OnSRationalTag(string tagName, SRational value) { }
        void ITagListener.OnFloatTag(string tagName, float value) { }
        void ITagListener.OnDoubleTag(string tagName, double value) { }
        void ITagListener.OnDateTimeTag(string tagName, DateTime value) { }
        void ITagListener.OnStringTag(string tagName, string value) { }
        void ITagListener.OnByteArrayTag(string tagName, byte[] value) { }
        void ITagListener.OnSByteArrayTag(string tagName, sbyte[] value) { }
        void ITagListener.OnUShortArrayTag(string tagName, ushort[] value) { }
        void ITagListener.OnShortArrayTag(string tagName, short[] value) { }
        void ITagListener.OnUIntArrayTag(string tagName, uint[] value) { }
        void ITagListener.OnIntArrayTag(string tagName, int[] value) { }
        void ITagListener.OnURationalArrayTag(string tagName, URational[] value) { }
        void ITagListener.OnSRationalArrayTag(string tagName, SRational[] value) { }
        void ITagListener.OnFloatArrayTag(string tagName, float[] value) { }
        void ITagListener.OnDoubleArrayTag(string tagName, double[] value) { }
    }
}
