using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DrameDor.ImageProcessing;
using DrameDor.Saving;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using Microsoft.Win32;
using Ralbevel.ApplicationUtils;
using SimplyGoodPictures.DataTypes;

namespace IP2ViewModel
{
    /// <summary>
    /// The images view model: opens a picture, runs the job view model's job on it and saves the
    /// result, through the image engine. One operation runs at a time: each new one asks the
    /// current one to cancel and starts after it. Loading fills the picture's frame and original
    /// bitmap; a transformation of the preview fills the preview frame and bitmap, which is what is
    /// saved; a transformation of the original only replaces the original bitmap.
    /// </summary>
    class IP2ImagesViewModel : ViewModelBase
    {
        /*
         * Attributes
         */
        readonly DispatcherObject owner;
        readonly bool prioritizeRawLoader;
        HDX4ImageProcessor imageProcessor;
        CancelableOperation currentOperation;

        ObservableCollection<MediaItem> _images;
        MediaItem _currentImage;
        string _currentXmlProfile;
        uint _thumbnailSize;
        string _openFileFilter;
        string _saveFileFilter;
        int _openFileFilterIndex;
        int _saveFileFilterIndex;
        float _compressionRatio;
        string _inputDir;
        string _saveDir;

        ICommand _loadFileCommand;
        ICommand _saveAsFileCommand;

        public event IP2ImageEventHandler OnLoadingSucceeded;
        public event IP2ImageEventHandler OnLoadingCanceled;
        public event IP2ProgressEventHandler OnLoadingProgressed;
        public event IP2ImageEventHandler OnTransformationSucceeded;
        public event IP2ImageEventHandler OnTransformationCanceled;
        public event IP2ProgressEventHandler OnTransformationProgressed;
        public event IP2ImageEventHandler OnSaveSucceeded;
        public event IP2ImageEventHandler OnSaveCanceled;
        public event IP2ProgressEventHandler OnSaveProgressed;
        public event IP2ImageEventHandler CurrentImageChanged;
        public event IP2ErrorEventHandler OnError;

        /// <summary>
        /// The owner is the window that owns the file dialogs; its dispatcher runs the operations'
        /// callbacks. With prioritizeRawLoader every picture is loaded by the engine's raw loader;
        /// otherwise only the camera raw formats are.
        /// </summary>
        public IP2ImagesViewModel(DispatcherObject owner, bool prioritizeRawLoader)
        {
            this.owner = owner;
            this.prioritizeRawLoader = prioritizeRawLoader;
            Dispatcher = new SafeDispatcher(owner.Dispatcher);
            Images = new ObservableCollection<MediaItem>();
        }

        /// <summary>
        /// Creates the image engine. A failure is reported through OnError as
        /// INITIALIZE_HDX4IMAGEPROCESSOR2.
        /// </summary>
        public void Initialize()
        {
            try
            {
                imageProcessor = new HDX4ImageProcessor();
            }
            catch (Exception ex)
            {
                ReportError(IP2Error.INITIALIZE_HDX4IMAGEPROCESSOR2, ex, null, null);
            }
        }

        /*
         * Properties
         */
        public SafeDispatcher Dispatcher { get; private set; }

        public HDX4ImageProcessor ImageProcessor
        {
            get
            {
                return imageProcessor;
            }
        }

        public ObservableCollection<MediaItem> Images
        {
            get
            {
                return _images;
            }
            set
            {
                _images = value;
                OnPropertyChanged("Images");
            }
        }

        /// <summary>
        /// Setting another image raises CurrentImageChanged with the image and its file path.
        /// </summary>
        public MediaItem CurrentImage
        {
            get
            {
                return _currentImage;
            }
            set
            {
                if (_currentImage == value)
                {
                    return;
                }
                _currentImage = value;
                OnPropertyChanged("CurrentImage");
                if (CurrentImageChanged != null)
                {
                    CurrentImageChanged(this, value, value != null ? value.File.LocalPath : null);
                }
            }
        }

        /// <summary>
        /// The job text last built by the job view model.
        /// </summary>
        public string CurrentXmlProfile
        {
            get
            {
                return _currentXmlProfile;
            }
            set
            {
                _currentXmlProfile = value;
                OnPropertyChanged("CurrentXmlProfile");
            }
        }

        public uint ThumbnailSize
        {
            get
            {
                return _thumbnailSize;
            }
            set
            {
                _thumbnailSize = value;
                OnPropertyChanged("ThumbnailSize");
            }
        }

        public string OpenFileFilter
        {
            get
            {
                return _openFileFilter;
            }
            set
            {
                _openFileFilter = value;
                OnPropertyChanged("OpenFileFilter");
            }
        }

        public string SaveFileFilter
        {
            get
            {
                return _saveFileFilter;
            }
            set
            {
                _saveFileFilter = value;
                OnPropertyChanged("SaveFileFilter");
            }
        }

        public int OpenFileFilterIndex
        {
            get
            {
                return _openFileFilterIndex;
            }
            set
            {
                _openFileFilterIndex = value;
                OnPropertyChanged("OpenFileFilterIndex");
            }
        }

        public int SaveFileFilterIndex
        {
            get
            {
                return _saveFileFilterIndex;
            }
            set
            {
                _saveFileFilterIndex = value;
                OnPropertyChanged("SaveFileFilterIndex");
            }
        }

        /// <summary>
        /// JPEG quality as a ratio, e.g. 0.85.
        /// </summary>
        public float CompressionRatio
        {
            get
            {
                return _compressionRatio;
            }
            set
            {
                _compressionRatio = value;
                OnPropertyChanged("CompressionRatio");
            }
        }

        public string InputDir
        {
            get
            {
                return _inputDir;
            }
            set
            {
                _inputDir = value;
                OnPropertyChanged("InputDir");
            }
        }

        public string SaveDir
        {
            get
            {
                return _saveDir;
            }
            set
            {
                _saveDir = value;
                OnPropertyChanged("SaveDir");
            }
        }

        /*
         * Commands
         */

        /// <summary>
        /// Loads the file whose path is the parameter; without a path, the open dialog asks for one.
        /// </summary>
        public ICommand LoadFileCommand
        {
            get
            {
                if (_loadFileCommand == null)
                {
                    _loadFileCommand = new RelayCommand(ExecuteLoadFileCommand);
                }
                return _loadFileCommand;
            }
        }

        void ExecuteLoadFileCommand(object parameter)
        {
            string path = parameter as string;
            if (path == null)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = OpenFileFilter;
                dialog.FilterIndex = OpenFileFilterIndex;
                dialog.InitialDirectory = InputDir;
                if (dialog.ShowDialog(owner as Window) != true)
                {
                    return;
                }
                path = dialog.FileName;
            }

            MediaItem image = new MediaItem();
            try
            {
                image.File = new Uri(path);
                image.FileName = Path.GetFileName(path);
                image.FileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
                image.FileFormat = WPFInterop.GetFormatFromPath(path);
                // The loader opens the file at once and starts after the current operation.
                SetCurrentOperation(new PictureLoader(this, image, path, prioritizeRawLoader || WPFInterop.SuggestAlternateLoader(path)));
            }
            catch (Exception ex)
            {
                ReportError(IP2Error.LOADING_IMAGE, ex, image, null);
            }
        }

        /// <summary>
        /// Asks for the target file in the save dialog and saves the current image's preview there.
        /// The save command runs the same, as every save asks for its target.
        /// </summary>
        public ICommand SaveAsFileCommand
        {
            get
            {
                if (_saveAsFileCommand == null)
                {
                    _saveAsFileCommand = new RelayCommand(ExecuteSaveAsFileCommand, CanExecuteSaveFileCommand);
                }
                return _saveAsFileCommand;
            }
        }

        public ICommand SaveFileCommand
        {
            get
            {
                return SaveAsFileCommand;
            }
        }

        /// <summary>
        /// There is something to save once the current image has a processed preview.
        /// </summary>
        bool CanExecuteSaveFileCommand(object parameter)
        {
            return CurrentImage != null && CurrentImage.PreviewFrame != null;
        }

        void ExecuteSaveAsFileCommand(object parameter)
        {
            MediaItem image = CurrentImage;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = SaveFileFilter;
            dialog.FilterIndex = SaveFileFilterIndex;
            dialog.InitialDirectory = SaveDir;
            dialog.FileName = image.FileNameWithoutExtension;
            if (dialog.ShowDialog(owner as Window) != true)
            {
                return;
            }

            try
            {
                SetCurrentOperation(new ImageSaveOperation(this, image, dialog.FileName));
            }
            catch (Exception ex)
            {
                ReportError(IP2Error.SAVING_IMAGE, ex, image, null);
            }
        }

        /*
         * Transformations
         */

        /// <summary>
        /// Runs the job on the image's loaded frame; the result becomes its preview. Without an
        /// image there is nothing to run.
        /// </summary>
        public void ApplyProfile(MediaItem image, string job)
        {
            if (image != null)
            {
                StartTransformation(image, job, false);
            }
        }

        /// <summary>
        /// Runs the job (the geometry) on the image's loaded frame; the result replaces the bitmap
        /// shown as the original.
        /// </summary>
        public void StartTransformationOriginal(MediaItem image, string job)
        {
            StartTransformation(image, job, true);
        }

        void StartTransformation(MediaItem image, string job, bool original)
        {
            try
            {
                IFrameJob frameJob = imageProcessor.CreateFrameJobFromXml(job, null);
                SetCurrentOperation(new ImageTransformation(this, image, frameJob, original));
            }
            catch (Exception ex)
            {
                ReportError(IP2Error.EXECUTING, ex, image, null);
            }
        }

        /*
         * Called by the operations
         */
        public CancelableOperation GetCurrentOperation()
        {
            return currentOperation;
        }

        public void SetCurrentOperation(CancelableOperation operation)
        {
            currentOperation = operation;
        }

        /// <summary>
        /// A loaded picture joins Images before the subscribers hear of it.
        /// </summary>
        public void OnImageLoaded(MediaItem image, string path)
        {
            if (!Images.Contains(image))
            {
                Images.Add(image);
            }
            if (OnLoadingSucceeded != null)
            {
                OnLoadingSucceeded(this, image, path);
            }
        }

        public void OnLoadProgress(MediaItem image, float progress)
        {
            if (OnLoadingProgressed != null)
            {
                OnLoadingProgressed(this, image, progress);
            }
        }

        public void OnLoadCanceled(MediaItem image, string path)
        {
            if (OnLoadingCanceled != null)
            {
                OnLoadingCanceled(this, image, path);
            }
        }

        public void OnImageTransformed(MediaItem image)
        {
            if (OnTransformationSucceeded != null)
            {
                OnTransformationSucceeded(this, image, image.File.LocalPath);
            }
        }

        public void OnTransformationProgress(MediaItem image, float progress)
        {
            if (OnTransformationProgressed != null)
            {
                OnTransformationProgressed(this, image, progress);
            }
        }

        public void OnTransformationStopped(MediaItem image)
        {
            if (OnTransformationCanceled != null)
            {
                OnTransformationCanceled(this, image, image.File.LocalPath);
            }
        }

        public void OnImageSaved(MediaItem image, string path)
        {
            if (OnSaveSucceeded != null)
            {
                OnSaveSucceeded(this, image, path);
            }
        }

        public void OnSaveProgress(MediaItem image, float progress)
        {
            if (OnSaveProgressed != null)
            {
                OnSaveProgressed(this, image, progress);
            }
        }

        /// <summary>
        /// The only state change a save reports besides success is its cancelation.
        /// </summary>
        public void OnSaveStateChanged(MediaItem image, string path)
        {
            if (OnSaveCanceled != null)
            {
                OnSaveCanceled(this, image, path);
            }
        }

        /// <summary>
        /// Hands the error to the OnError subscribers, with the dispatcher to show it through (null:
        /// the calling thread).
        /// </summary>
        public void ReportError(IP2Error kind, Exception ex, MediaItem image, SafeDispatcher dispatcher)
        {
            IP2ErrorInformation error = new IP2ErrorInformation();
            error.error = kind;
            error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
            error.ex = ex;
            error.image = image;
            ReportError(error, dispatcher);
        }

        public void ReportError(IP2ErrorInformation error, SafeDispatcher dispatcher)
        {
            if (OnError != null)
            {
                OnError(this, error, dispatcher);
            }
        }
    }
}
