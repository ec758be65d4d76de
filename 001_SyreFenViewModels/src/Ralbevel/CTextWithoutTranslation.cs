namespace Ralbevel
{
    /// <summary>
    /// Fixed, untranslated keys under which the metadata collector files the values it reads.
    /// </summary>
    public static class CTextWithoutTranslation
    {
        public const string META_DATA_CAPTURED = "META_DATA_CAPTURED";
        public const string META_DATA_CAMERA = "META_DATA_CAMERA";
        public const string META_DATA_GEO_LATITUDE = "META_DATA_GEO_LATITUDE";
        public const string META_DATA_GEO_LONGITUDE = "META_DATA_GEO_LONGITUDE";
        public const string META_DATA_WIDTH = "META_DATA_WIDTH";
        public const string META_DATA_HEIGHT = "META_DATA_HEIGHT";
    }
}
