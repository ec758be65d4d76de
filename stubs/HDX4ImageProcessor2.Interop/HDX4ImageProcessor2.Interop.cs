// Stand-in: COM interop declarations (tlbimp style) of the native image engine HDX4ImageProcessor2.dll,
// which cannot be had here. Declarations only, with the members and signatures that the program's
// call sites fix. All GUIDs below, and the enum values, are placeholders picked for this project:
// the engine's type library does not come with the source, so its IDs must replace them before
// the real engine can be created or cast to these interfaces.
namespace LORRONIX.ImageProcessor2.Interop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares the engine's COM surface. The processor object creates serializers, storage
    /// managers, parameter containers, metadata, job composers and frames. A file is opened as
    /// storage and decoded by the serializer into a caller's IImageReceiver. Transforms are added
    /// to a job composer whose Commit yields a frame job that runs on frames. Saving goes through
    /// an IImageTransmitter that takes frames and is then committed. Running operations report back
    /// through a caller's ICallbackHandler.
    /// </summary>
    public enum PixelFormat
    {
        BW1, BW8, BW16, RGB24, BGR24, RGB48, BGR48, RGBA32, BGRA32, ARGB32, RGBA64, BGRA64, ARGB64
    }

    public enum ImageFileFormat
    {
        Unknown, Bmp, Icon, Jpeg, Gif, Png, Tiff, Jpeg_xr, Raw
    }

    public enum ResultCode
    {
        ErrorUnclassified, WarningAlphaLoss
    }

    public struct URational
    {
        public uint Numerator;
        public uint Denominator;
    }

    public struct SRational
    {
        public int Numerator;
        public int Denominator;
    }

    [ComImport, Guid("EC228BF2-A53F-4926-AB35-C09E1594A5BC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHDX4ImageProcessor2
    {
        IImageSerializer CreateImageSerializer();
        IStorageManager CreateStorageManager();
        IParamsContainer CreateEmptyParamsContainer();
        IImageMetadata CreateEmptyImageMetadata();
        IJobComposer CreateJobComposer();
        IImageFrame CreateImageFrame(uint Width, uint Height, PixelFormat Format);
        IImageFrame CreateImageFrameFromBuffer(UIntPtr BufferSize, IntPtr Buffer, uint Stride, uint Width, uint Height, PixelFormat Format);
        IImageFrame CreateThumbnail(IImageFrame Frame, uint MaxSideLength, bool KeepAspectRatio, ICallbackHandler Handler);
    }

    [ComImport, Guid("1334EC09-91F7-4A24-8C9A-B8634EC3B6BD"), CoClass(typeof(HDX4ImageProcessorClass))]
    public interface HDX4ImageProcessor : IHDX4ImageProcessor2
    {
        IFrameJob CreateFrameJobFromXml(string JobXml, object Params);
    }

    [ComImport, Guid("74D9376E-2705-4E71-8A61-2FFBC5FF4FDF"), ClassInterface(ClassInterfaceType.None)]
    public class HDX4ImageProcessorClass
    {
    }

    [ComImport, Guid("06DD4EAA-7193-49E5-B9BF-1CC1A134B8E3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageFrame
    {
        void GetMetrics(out uint Width, out uint Height, out uint BitsPerPixel, out PixelFormat Format);
        IImageFrame Clone(ICallbackHandler Handler);
        void CopyToBuffer(IntPtr Buffer, UIntPtr BufferSize, uint Stride, ICallbackHandler Handler);
    }

    [ComImport, Guid("B0F11F89-74E2-4E04-A664-022059818900"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFrameInternals
    {
        void ConvertFormatTo(PixelFormat Format, ICallbackHandler Handler);
    }

    [ComImport, Guid("57D8BDA5-86B2-4A76-BF9A-2B272BDA0AB0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IJobComposer
    {
        IAttributeComposer AddTransform(string TransformName, IParamsContainer Params);
        IFrameJob Commit();
    }

    [ComImport, Guid("F410AD73-FD0C-4FB7-A678-46777AED42C4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAttributeComposer
    {
        void SetAttribute(string Name, string Value);
        void Commit();
    }

    [ComImport, Guid("21E23AF4-E44E-4968-A4E3-7CB0374C6CCA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFrameJob
    {
        void ExecuteInplace(IImageFrame Frame, IImageMetadata Metadata, ICallbackHandler Handler);
        void ExecuteClone(IImageFrame Source, IImageMetadata SourceMetadata, IImageFrame Destination, IImageMetadata DestinationMetadata, ICallbackHandler Handler);
        void TestExecute(IImageFrame Frame, IImageMetadata Metadata, out uint Width, out uint Height, out PixelFormat Format);
    }

    [ComImport, Guid("21E8A52D-CE6B-4FAF-B8F9-AABC7DBD3119"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageMetadata
    {
        void GetAllData(ITagListener Listener);
    }

    /// <summary>
    /// Implemented by the caller: GetAllData reports each metadata tag through the method of its type.
    /// </summary>
    [ComImport, Guid("AD19A08A-BA93-4D2A-A2EE-B6EC404D5776"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITagListener
    {
        void OnByteTag(string tagName, byte value);
        void OnSByteTag(string tagName, sbyte value);
        void OnUShortTag(string tagName, ushort value);
        void OnShortTag(string tagName, short value);
        void OnUIntTag(string tagName, uint value);
        void OnIntTag(string tagName, int value);
        void OnURationalTag(string tagName, URational value);
        void OnSRationalTag(string tagName, SRational value);
        void OnFloatTag(string tagName, float value);
        void OnDoubleTag(string tagName, double value);
        void OnDateTimeTag(string tagName, DateTime value);
        void OnStringTag(string tagName, string value);
        void OnByteArrayTag(string tagName, byte[] value);
        void OnSByteArrayTag(string tagName, sbyte[] value);
        void OnUShortArrayTag(string tagName, ushort[] value);
        void OnShortArrayTag(string tagName, short[] value);
        void OnUIntArrayTag(string tagName, uint[] value);
        void OnIntArrayTag(string tagName, int[] value);
        void OnURationalArrayTag(string tagName, URational[] value);
        void OnSRationalArrayTag(string tagName, SRational[] value);
        void OnFloatArrayTag(string tagName, float[] value);
        void OnDoubleArrayTag(string tagName, double[] value);
    }

    [ComImport, Guid("D871C5CE-5F33-40EF-92DE-9001F1404A49"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParamsContainer
    {
        void SetValue(string Name, string Value);
        object GetReference(string Name);
    }

    [ComImport, Guid("D622CFAE-2C50-4772-84FF-2384F261171F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInputStream
    {
        ulong GetSize();
    }

    [ComImport, Guid("9DF02AF3-6E69-4044-8B86-698F4DBD420A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInputOutputStream
    {
        ulong GetSize();
        void PutSize(ulong Size);
    }

    [ComImport, Guid("0600EEA6-FC9D-402B-A4CB-0CDCDF914206"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConstStorage
    {
        IInputStream UseStream();
        void Close();
    }

    [ComImport, Guid("2F13E34E-1B27-4E05-8181-ED1E80366614"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMutableStorage
    {
        IInputOutputStream UseStream();
        void Close();
        void CommitAndClose();
    }

    [ComImport, Guid("A178EB90-C2FB-4240-93B0-9365BB126557"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorageManager
    {
        IConstStorage OpenFileForReading(string FilePath, uint BlockSize, uint CacheSize, IParamsContainer Params);
        IConstStorage OpenURLForReading(string Url, ICallbackHandler Handler, uint BlockSize, uint CacheSize, IParamsContainer Params);
        IMutableStorage OpenFileForWriting(string FilePath, uint BlockSize, uint CacheSize, IParamsContainer Params);
    }

    [ComImport, Guid("6E64920A-6B56-41AA-BD34-F6A8A5D8CF61"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageSerializer
    {
        void LoadFromStorage(IConstStorage Storage, ImageFileFormat Format, bool DecodeMetadata, IImageReceiver Receiver, IParamsContainer Params, ICallbackHandler Handler);
        IImageTransmitter SaveToStorage(IMutableStorage Storage, ImageFileFormat Format, IParamsContainer EncodingParams, ICallbackHandler Handler);
    }

    [ComImport, Guid("C5988A9C-CD07-493D-B606-3FB998F04055"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageTransmitter
    {
        void AddFrame(IImageMetadata Metadata, IImageFrame Frame, IParamsContainer Params);
        void Commit();
    }

    /// <summary>
    /// Implemented by the caller: the engine asks it to approve each decoded frame, then hands it the approved ones.
    /// </summary>
    [ComImport, Guid("50EA8A2A-D202-4D66-BE65-D8C20A09E069"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageReceiver
    {
        bool ApproveFrame(uint Idx, uint Width, uint Height, PixelFormat Format, IImageMetadata Metadata, IParamsContainer Params);
        void ReceiveFrame(uint Idx, IImageFrame ImageFrame);
        void ReceiveGlobalInfo(uint FrameCount, IImageMetadata GlobalMetadata);
    }

    /// <summary>
    /// Implemented by the caller: progress and warnings of a running operation (false stops it), and
    /// the thread count and minimum interval between progress calls the caller allows.
    /// </summary>
    [ComImport, Guid("91C7406D-43A0-4B7A-9780-400175A187EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICallbackHandler
    {
        bool HandleProgress(float ProgressPercent);
        bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params);
        uint MaxThreads { get; }
        uint CallbackInterval { get; }
    }
}
