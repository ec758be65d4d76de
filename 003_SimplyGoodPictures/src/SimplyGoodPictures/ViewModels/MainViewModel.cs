/*
 * Holds the bindable state of the main screen of a picture-processing tool: the image list, the
 * job view model, input and save folders, open and save file filters, compression ratio, thumbnail
 * size, progress and processing flags. Each property setter stores its new value and then calls
 * OnPropertyChanged with a name taken from StringTable.Get, so bound views refresh. The processing
 * flags form a chain: assigning CurrentOperation sets IsSingleProcessing, which resets Progress
 * and sets IsProcessing. IsMultiProcessing also writes IsProcessing. No setter compares old and
 * new values, so every assignment raises notifications even when nothing changed.
 */
using System;
using System.Runtime.CompilerServices;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using System.Collections.ObjectModel;

namespace SimplyGoodPictures.ViewModels
{
    internal partial class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Typed access to the currentOperation field. The getter casts, so a
        /// non-CancelableOperation object written straight into that field makes this getter throw
        /// InvalidCastException.
        /// </summary>
        internal CancelableOperation CurrentOperation
        {
            // NoInlining stops the JIT from inlining this accessor into its callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (CancelableOperation)this.currentOperation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field is written before the flags change, so handlers reacting to the
                // IsSingleProcessing or IsProcessing notifications already see the new operation.
                this.currentOperation = value;
                // Only null clears single processing. Setting an operation gives
                // IsSingleProcessing true, Progress 0 and IsProcessing true. Setting null
                // afterwards gives IsSingleProcessing false, Progress 0 and IsProcessing false.
                // CurrentOperation raises no notification of its own; only the flags it sets do.
                if (this.currentOperation == null)
                {
                    IsSingleProcessing = false;
                }
                else
                {
                    IsSingleProcessing = true;
                }
            }
        }

        public ProcessingJobViewModel JobViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _jobViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _jobViewModel = value;
                // Notification comes after assignment, so listeners that read JobViewModel get the
                // new instance.
                OnPropertyChanged(StringTable.Get(2764));
            }
        }

        public ObservableCollection<ImageItemViewModel> Images
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _images;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _images = value;
                // This only reports that the collection was replaced. Adds and removes inside the
                // collection are reported by ObservableCollection itself.
                OnPropertyChanged(StringTable.Get(2792));
            }
        }

        public double Progress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _progress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _progress = value;
                // There is no range check, so any double assigned here, including negative values,
                // reaches the bound view.
                OnPropertyChanged(StringTable.Get(2808));
            }
        }

        public bool IsProcessing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isProcessing;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isProcessing = value;
                OnPropertyChanged(StringTable.Get(2828));
            }
        }

        public bool IsMultiProcessing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isMultiProcessing;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isMultiProcessing = value;
                OnPropertyChanged(StringTable.Get(2856));
                // IsProcessing holds whichever mode flag was written last, not the OR of both.
                // Clearing IsMultiProcessing while IsSingleProcessing is still true sets
                // IsProcessing to false.
                IsProcessing = value;
            }
        }

        public bool IsSingleProcessing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isSingleProcessing;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isSingleProcessing = value;
                // Progress is reset on both start and end of single processing, so it reads 0 in
                // either state. Its notification fires before the IsSingleProcessing one.
                Progress = 0.0;
                OnPropertyChanged(StringTable.Get(2894));
                IsProcessing = value;
            }
        }

        public string SaveDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _saveDir;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _saveDir = value;
                // The hook runs with the new value before the SaveDir notification, so listeners
                // see any effects of the hook already applied.
                OnSaveDirChanged(_saveDir);
                OnPropertyChanged(StringTable.Get(2934));
            }
        }

        public string InputDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _inputDir;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _inputDir = value;
                // The hook runs before the InputDir notification, in the same order as SaveDir.
                OnInputDirChanged(_inputDir);
                OnPropertyChanged(StringTable.Get(2952));
            }
        }

        public float CompressionRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _compressionRatio;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _compressionRatio = value;
                // The value is stored as given, with no clamping or validation.
                OnPropertyChanged(StringTable.Get(2972));
            }
        }

        public int SaveFileFilterIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _saveFileFilterIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _saveFileFilterIndex = value;
                // The index and SaveFileFilter are set separately. Changing one does not update
                // the other, so callers must keep them consistent.
                OnPropertyChanged(StringTable.Get(3008));
            }
        }

        public string SaveFileFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _saveFileFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _saveFileFilter = value;
                OnPropertyChanged(StringTable.Get(3050));
            }
        }

        public int OpenFileFilterIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _openFileFilterIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _openFileFilterIndex = value;
                // OpenFileFilterIndex is likewise independent of OpenFileFilter and
                // OpenFileFilterDirectory.
                OnPropertyChanged(StringTable.Get(3082));
            }
        }

        public string OpenFileFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _openFileFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _openFileFilter = value;
                OnPropertyChanged(StringTable.Get(3124));
            }
        }

        public string OpenFileFilterDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _openFileFilterDirectory;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _openFileFilterDirectory = value;
                OnPropertyChanged(StringTable.Get(3156));
            }
        }

        public uint ThumbnailSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _thumbnailSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Because the type is uint, negative sizes cannot be stored, but zero is accepted
                // without a check.
                _thumbnailSize = value;
                OnPropertyChanged(StringTable.Get(3206));
            }
        }

        public object Item1;

        public object Item2;

        public object Item3;

        public object Item4;

        /// <summary>
        /// This is the untyped backing store for CurrentOperation. Writing it directly skips the
        /// IsSingleProcessing, Progress and IsProcessing updates that the property setter performs.
        /// </summary>
        internal object currentOperation;

        public bool Flag;

        /// <summary>
        /// _jobViewModel is the backing field for JobViewModel, changed only through its setter
        /// within this file.
        /// </summary>
        private ProcessingJobViewModel _jobViewModel;

        private ObservableCollection<ImageItemViewModel> _images;

        private double _progress;

        private bool _isProcessing;

        private bool _isMultiProcessing;

        /// <summary>
        /// These three flags are written only through their properties here. _isProcessing is also
        /// changed indirectly by the other two setters.
        /// </summary>
        private bool _isSingleProcessing;

        private string _saveDir;

        private string _inputDir;

        private float _compressionRatio;

        private int _saveFileFilterIndex;

        private string _saveFileFilter;

        private int _openFileFilterIndex;

        private string _openFileFilter;

        private string _openFileFilterDirectory;

        private uint _thumbnailSize;

        private object _data1;

        /// <summary>
        /// The field type comes from the imported LORRONIX.ImageProcessor2 library.
        /// </summary>
        private ImageFileFormat _imageFileFormat;

        private bool _flag1;

        private object _data2;

        private bool _flag2;

        private object _data3;

        private object _data4;

        private object _data5;

        private object _data6;

        private object _data7;

        private object _data8;

        private object _data9;

        private object _data10;

        private MainViewModel.HandlerA _handler1;

        private MainViewModel.HandlerB _handler2;

        private MainViewModel.HandlerB _handler3;

        private MainViewModel.HandlerC _handler4;

        private MainViewModel.HandlerD _handler5;

        private MainViewModel.HandlerE _handler6;

        private MainViewModel.HandlerF _handler7;

        private MainViewModel.HandlerG _handler8;

        private MainViewModel.HandlerH _handler9;

        private MainViewModel.HandlerI _handler10;

        private MainViewModel.HandlerI _handler11;

        private MainViewModel.HandlerJ _handler12;

        private MainViewModel.HandlerC _handler13;

        private MainViewModel.HandlerC _handler14;

        private MainViewModel.HandlerK _handler15;

        private MainViewModel.HandlerC _handler16;

        private MainViewModel.HandlerC _handler17;

        private MainViewModel.HandlerK _handler18;

        private MainViewModel.HandlerC _handler19;

        private MainViewModel.HandlerC _handler20;

        private MainViewModel.HandlerK _handler21;

        private MainViewModel.HandlerL _handler22;

        private MainViewModel.HandlerM _handler23;

        private MainViewModel.HandlerL _handler24;

        private MainViewModel.HandlerL _handler25;

        private MainViewModel.HandlerN _handler26;

        private MainViewModel.HandlerO _handler27;
    }
}
