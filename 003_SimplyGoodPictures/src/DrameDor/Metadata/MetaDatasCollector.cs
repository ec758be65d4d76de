using System.Collections.Generic;
using LORRONIX.ImageProcessor2.Interop;
using Ralbevel;

namespace DrameDor.Metadata
{
    /// <summary>
    /// Collects the photo facts the program shows from the engine's metadata tags (named as in
    /// EXIF) into Datas, under the CTextWithoutTranslation keys: the capture date as a DateTime,
    /// the camera model as text, the pixel size, and the GPS position in signed decimal degrees
    /// (south and west negative). A fact whose tag is missing has no key.
    /// </summary>
    class MetaDatasCollector : MetadataTagListener
    {
        public Dictionary<string, object> Datas { get; } = new Dictionary<string, object>();

        readonly Dictionary<string, string> geoReferences = new Dictionary<string, string>();

        public override void OnDateTimeTag(string tagName, System.DateTime value)
        {
            if (tagName == "DateTimeOriginal")
                Datas[CTextWithoutTranslation.META_DATA_CAPTURED] = value;
        }

        public override void OnStringTag(string tagName, string value)
        {
            if (tagName == "Model")
                Datas[CTextWithoutTranslation.META_DATA_CAMERA] = value;
            else if (tagName == "GPSLatitudeRef")
                SetGeoReference(CTextWithoutTranslation.META_DATA_GEO_LATITUDE, value);
            else if (tagName == "GPSLongitudeRef")
                SetGeoReference(CTextWithoutTranslation.META_DATA_GEO_LONGITUDE, value);
        }

        public override void OnUShortTag(string tagName, ushort value)
        {
            OnUIntTag(tagName, value);
        }

        public override void OnUIntTag(string tagName, uint value)
        {
            if (tagName == "PixelXDimension")
                Datas[CTextWithoutTranslation.META_DATA_WIDTH] = value;
            else if (tagName == "PixelYDimension")
                Datas[CTextWithoutTranslation.META_DATA_HEIGHT] = value;
        }

        /// <summary>
        /// A GPS coordinate comes as degrees, minutes and seconds, e.g. 48/1 8/1 3000/100 is
        /// 48.1416... degrees.
        /// </summary>
        public override void OnURationalArrayTag(string tagName, URational[] value)
        {
            string key = tagName == "GPSLatitude" ? CTextWithoutTranslation.META_DATA_GEO_LATITUDE
                : tagName == "GPSLongitude" ? CTextWithoutTranslation.META_DATA_GEO_LONGITUDE : null;
            if (key == null || value.Length != 3)
                return;

            double degrees = 0d;
            for (int i = 0; i < 3; i++)
            {
                if (value[i].Denominator == 0)
                    return;
                degrees += (double)value[i].Numerator / value[i].Denominator / System.Math.Pow(60d, i);
            }
            Datas[key] = degrees;
            ApplyGeoReference(key);
        }

        /// <summary>
        /// The reference tag may come before or after its coordinate; the sign is applied once both
        /// are there.
        /// </summary>
        void SetGeoReference(string key, string reference)
        {
            geoReferences[key] = reference;
            ApplyGeoReference(key);
        }

        void ApplyGeoReference(string key)
        {
            string reference;
            if (Datas.ContainsKey(key) && geoReferences.TryGetValue(key, out reference) && (reference == "S" || reference == "W"))
            {
                Datas[key] = -System.Math.Abs((double)Datas[key]);
            }
        }
    }
}
