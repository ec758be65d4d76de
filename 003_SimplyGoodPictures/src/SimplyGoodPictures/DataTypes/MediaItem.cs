/*
 * Holds one image file's state for WPF data binding: its location and names, file format, pixel
 * format, metadata objects, decoded frames and bitmaps, and whether it is checked or processed.
 * Every property setter raises change notifications, and some also notify derived display strings
 * so bound text refreshes. Assigning a non-null MetaData pulls selected values out through a
 * MetaDatasCollector into the Meta* properties and reads the file size from disk, so File must
 * already be set by then.
 */
using DrameDor.Halfling;
using DrameDor.Metadata;
using Ralbevel;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using LORRONIX.ImageProcessor2.Interop;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Media.Imaging;

namespace SimplyGoodPictures.DataTypes
{
    internal class MediaItem : ObservableObject
    {
        private bool _IsChecked;
        private Uri _File;
        private string _FileName;
        /// <summary>
        /// A plain field, so changes to it raise no notification and bound views are not told about
        /// them.
        /// </summary>
        public bool IsProcessed;
        private string _RelativeFolderPath;
        private string _FileNameWithoutExtension;
        private ImageFileFormat _FileFormat;
        private PixelFormat _PixelFormat;
        private IImageMetadata _PreviewMetaData;
        private IImageMetadata _GlobalMetaData;
        private IImageMetadata _MetaData;
        /// <summary>
        /// These hold whatever object the collector returned, untyped; the *String properties below
        /// turn them into display text.
        /// </summary>
        private object _MetaWidth;
        private object _MetaHeight;
        private object _MetaBitDepth;
        private object _MetaSize;
        private object _MetaCaptured;
        private object _MetaCamera;
        private object _MetaGeoLatitude;
        private object _MetaGeoLongitude;
        private IImageFrame _Frame;
        private IImageFrame _TmpPreviewFrame;
        private IImageFrame _PreviewFrame;
        /// <summary>
        /// Stored as object and cast back to WriteableBitmap by the getters; a null field reads
        /// back as null.
        /// </summary>
        private object _Bitmap;
        private object _PreviewBitmap;
        private object _Thumbnail;

        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; OnPropertyChanged(nameof(IsChecked)); } }
        public Uri File { get { return _File; } set { _File = value; OnPropertyChanged(nameof(File)); } }
        public string FileName { get { return _FileName; } set { _FileName = value; OnPropertyChanged(nameof(FileName)); } }
        public string RelativeFolderPath { get { return _RelativeFolderPath; } set { _RelativeFolderPath = value; OnPropertyChanged(nameof(RelativeFolderPath)); } }
        public string FileNameWithoutExtension { get { return _FileNameWithoutExtension; } set { _FileNameWithoutExtension = value; OnPropertyChanged(nameof(FileNameWithoutExtension)); } }
        /// <summary>
        /// Also notifies the two derived format strings, which have no setters of their own.
        /// </summary>
        public ImageFileFormat FileFormat { get { return _FileFormat; } set { _FileFormat = value; OnPropertyChanged(nameof(FileFormat)); OnPropertyChanged(nameof(FileFormatString)); OnPropertyChanged(nameof(FileFormatLowerCaseString)); } }
        public string FileFormatString { get { return FileFormat.ToString(); } }
        /// <summary>
        /// Lower-cases the enum name with the current culture, then changes every "gif" to "Gif"; a
        /// value named GIF would come out as "Gif".
        /// </summary>
        public string FileFormatLowerCaseString { get { return FileFormat.ToString().ToLower().Replace("gif", "Gif"); } }
        public PixelFormat PixelFormat { get { return _PixelFormat; } set { _PixelFormat = value; OnPropertyChanged(nameof(PixelFormat)); } }
        public IImageMetadata PreviewMetaData { get { return _PreviewMetaData; } set { _PreviewMetaData = value; OnPropertyChanged(nameof(PreviewMetaData)); } }
        public IImageMetadata GlobalMetaData { get { return _GlobalMetaData; } set { _GlobalMetaData = value; OnPropertyChanged(nameof(GlobalMetaData)); } }
        public IImageMetadata MetaData
        {
            get { return _MetaData; }
            set
            {
                // The value is stored before the null check, so assigning null clears MetaData but
                // leaves earlier Meta* values in place.
                _MetaData = value;

                if(MetaData != null)
                {
                    // GetAllData fills the collector's Datas dictionary, which is then looked up
                    // by the CTextWithoutTranslation key constants.
                    var metaCollectorData = new MetaDatasCollector();
                    MetaData.GetAllData(metaCollectorData);

                    // Uses File.LocalPath, so File must be set first; FileInfo.Length throws if
                    // the file no longer exists, and MetaSize gets the size in bytes.
                    var imageFile = new FileInfo(File.LocalPath);
                    MetaSize = imageFile.Length;

                    // Each value is copied only when its key is present, so a key missing from the
                    // new metadata keeps the value set by an earlier assignment.
                    if(metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_CAPTURED))
                        MetaCaptured = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_CAPTURED];

                    if (metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_CAMERA))
                        MetaCamera = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_CAMERA];

                    if(metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_GEO_LATITUDE))
                        MetaGeoLatitude = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_GEO_LATITUDE];

                    if (metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_GEO_LONGITUDE))
                        MetaGeoLongitude = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_GEO_LONGITUDE];

                    if (metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_WIDTH))
                        MetaWidth = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_WIDTH];

                    if (metaCollectorData.Datas.ContainsKey(CTextWithoutTranslation.META_DATA_HEIGHT))
                        MetaHeight = metaCollectorData.Datas[CTextWithoutTranslation.META_DATA_HEIGHT];
                }

                // Raised last, after the individual Meta* setters have already sent their own
                // notifications.
                OnPropertyChanged(nameof(MetaData));
            }
        }

        public object MetaWidth { get { return _MetaWidth; } set { _MetaWidth = value; OnPropertyChanged(nameof(MetaWidth)); OnPropertyChanged(nameof(MetaResolutionString)); } }
        public object MetaHeight { get { return _MetaHeight; } set { _MetaHeight = value; OnPropertyChanged(nameof(MetaHeight)); OnPropertyChanged(nameof(MetaResolutionString)); } }
        public string MetaResolutionString
        {
            get
            {
                // Both parts are needed; a width of 4000 and height of 3000 give "4000x3000".
                if (MetaWidth == null || MetaHeight == null)
                    return null;

                // Any exception from ToString is swallowed and the property returns null.
                try
                {
                    return $"{MetaWidth.ToString()}x{MetaHeight.ToString()}";
                }
                catch
                {

                }

                return null;
            }
        }
        public object MetaBitDepth { get { return _MetaBitDepth; } set { _MetaBitDepth = value; OnPropertyChanged(nameof(MetaBitDepth)); } }
        public object MetaSize { get { return _MetaSize; } set { _MetaSize = value; OnPropertyChanged(nameof(MetaSize)); } }
        public object MetaCaptured { get { return _MetaCaptured; } set { _MetaCaptured = value; OnPropertyChanged(nameof(MetaCaptured)); OnPropertyChanged(nameof(MetaCapturedString)); } }
        public string MetaCapturedString
        {
            get
            {
                if (MetaCaptured != null)
                {
                    // https://docs.microsoft.com/de-de/dotnet/standard/base-types/standard-date-and-time-format-strings

                    try
                    {
                        // The unboxing cast throws unless the stored value is a DateTime; the
                        // outer catch then makes the property return null.
                        DateTime capturedDateTime = (DateTime)MetaCaptured;

                        try
                        {
                            // Formats with the culture of the current UI language, using the
                            // general date and time pattern.
                            return capturedDateTime.ToString(new CultureInfo(TranslationManager.Instance.CurrentLanguage.IetfLanguageTag));
                        }
                        catch (Exception ex)
                        {
                            // The CultureInfo constructor throws for a tag it cannot resolve; the
                            // message is traced as a warning and the date falls back to the "M"
                            // month-day pattern.
                            AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Warning, 0, ex.Message);
                            return capturedDateTime.ToString("M");
                        }
                    }
                    catch
                    {

                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Also notifies MetaCameraString so bound camera text updates.
        /// </summary>
        public object MetaCamera { get { return _MetaCamera; } set { _MetaCamera = value;  OnPropertyChanged(nameof(MetaCamera)); OnPropertyChanged(nameof(MetaCameraString)); } }
        public string MetaCameraString
        {
            get
            {
                if (MetaCamera != null)
                {
                    try
                    {
                        // Returns the camera value's own string form; an exception here yields
                        // null.
                        return MetaCamera.ToString();
                    }
                    catch
                    {

                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Latitude and longitude have no derived string and are exposed as collected.
        /// </summary>
        public object MetaGeoLatitude { get { return _MetaGeoLatitude; } set { _MetaGeoLatitude = value; OnPropertyChanged(nameof(MetaGeoLatitude)); } }
        public object MetaGeoLongitude { get { return _MetaGeoLongitude; } set { _MetaGeoLongitude = value; OnPropertyChanged(nameof(MetaGeoLongitude)); } }


        /// <summary>
        /// The three frames are independent slots; nothing here copies one into another or links
        /// them to the bitmaps.
        /// </summary>
        public IImageFrame Frame { get { return _Frame; } set { _Frame = value; OnPropertyChanged(nameof(Frame)); } }
        public IImageFrame TmpPreviewFrame { get { return _TmpPreviewFrame; } set { _TmpPreviewFrame = value; OnPropertyChanged(nameof(TmpPreviewFrame)); } }
        public IImageFrame PreviewFrame { get { return _PreviewFrame; } set { _PreviewFrame = value; OnPropertyChanged(nameof(PreviewFrame)); } }

        public WriteableBitmap Bitmap { get { return (WriteableBitmap)_Bitmap; } set { _Bitmap = value; OnPropertyChanged(nameof(Bitmap)); } }
        public WriteableBitmap PreviewBitmap { get { return (WriteableBitmap)_PreviewBitmap; } set { _PreviewBitmap = value; OnPropertyChanged(nameof(PreviewBitmap)); } }
        public WriteableBitmap Thumbnail { get { return (WriteableBitmap)_Thumbnail; } set { _Thumbnail = value; OnPropertyChanged(nameof(Thumbnail)); } }
    }
}
