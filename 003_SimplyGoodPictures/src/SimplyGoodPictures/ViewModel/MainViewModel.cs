/*
 * Connects the main window to the image view model, the job view model and the registration helper
 * held in syreFen. The constructor wires the image view model's load, save, transformation,
 * image-change and error events to handlers in this class. Those handlers drive the progress
 * values, the busy flags and the two displayed bitmaps, and they persist the last input and output
 * folders. Default_PropertyChanged copies the stored quality, format and folders into the image
 * view model each time a setting changes, so saving a folder in a handler feeds straight back into
 * it. The commands wrap the child view models' commands with trial-run checks and rotation
 * tracking, and open the dialogs.
 */
using DrameDor.ViewModels;
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Exceptions;
using Ralbevel.LicensingSystem;
using Ralbevel.Localization;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;
using SimplyGoodPictures.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SimplyGoodPictures.ViewModel
{
    /// <summary>
    /// Each construction, the designer's included, assigns itself to the static MainVM, so code
    /// that reaches the view model through MainVM gets the most recently built instance.
    /// </summary>
    class MainViewModel : ViewModelBase
    {
        /*
        * Attributes
        */
        SyreFenAssembly syreFen = null;

        IP2ImagesViewModel _imagesViewModel;
        JobViewModel _jobViewModel;
        /// <summary>
        /// Progress of loading and saving, as reported by the image view model's progress events;
        /// the load and cancel handlers set it back to 0.
        /// </summary>
        double _currentValue;
        /// <summary>
        /// Progress of the current transformation, kept apart from CurrentValue so loading and
        /// transforming can show separate bars.
        /// </summary>
        double _currentValueTransformation;
        /// <summary>
        /// True while the preview is being loaded or transformed; every success, cancel and error
        /// handler clears it.
        /// </summary>
        bool _isInPreviewProgress;
        /// <summary>
        /// True while the full-size original is being loaded or rotated.
        /// </summary>
        bool _isInOriginalProgress;
        bool _imageIsLoaded;
        bool _isAdvancedSettingsVisible;

        ICommand _exitCommand;
        ICommand _showAdvancedSettingsCommand;
        ICommand _resetSettingsCommand;
        ICommand _showMainCommand;
        ICommand _saveFileCommand;
        ICommand _photoInformationsCommand;
        ICommand _openFilePathCommand;
        ICommand _aboutCommand;
        ICommand _registrationCommand;
        ICommand _updateCommand;
        
        /// <summary>
        /// Set by the rotate commands and read once by ImagesViewModel_OnTransformationSucceeded,
        /// which applies the pending rotation to the original image.
        /// </summary>
        bool rotateWasActivated = false;
        ICommand _rotateLeftCommand;
        ICommand _rotateRightCommand;
        
        /// <summary>
        /// Shared by all instances and non-null only while an error dialog is open. It keeps a
        /// second modal error box from stacking on one that is still showing.
        /// </summary>
        static View.MessageBox messageBox = null;
        
        public string AppTitle { get; set; }

        /*
         * Public Methods
         */
        public MainViewModel()
        {
            AppTitle = "SIMPLY GOOD PICTURES 5";

            // The designer also creates this view model. In design mode nothing needing a running
            // application is built, so ImagesViewModel, JobViewModel and syreFen stay null.
            // The image getters then fall back to their placeholders.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // The image view model does the loading, saving and transforming. All its events
                // are subscribed before Initialize, and the filter indices are set after it.
                ImagesViewModel = new IP2ImagesViewModel(Application.Current.MainWindow, false);
                ImagesViewModel.ThumbnailSize = 150;
                ImagesViewModel.SaveFileFilter = TranslationManager.Instance.Translate("IDS_DLG_T0_SAVE_PICTURE_FILTER").ToString();
                ImagesViewModel.OpenFileFilter = TranslationManager.Instance.Translate("IDS_DLG_T0_OPEN_PICTURE_FILTER").ToString();
                ImagesViewModel.OnSaveCanceled += ImagesViewModel_OnSaveCanceled;
                ImagesViewModel.OnSaveSucceeded += ImagesViewModel_OnSaveSucceeded;
                ImagesViewModel.OnSaveProgressed += ImagesViewModel_OnSaveProgressed;
                ImagesViewModel.OnLoadingCanceled += ImagesViewModel_OnLoadingCanceled;
                ImagesViewModel.OnLoadingProgressed += ImagesViewModel_OnLoadingProgressed;
                ImagesViewModel.OnLoadingSucceeded += ImagesViewModel_OnLoadingSucceeded;
                ImagesViewModel.OnTransformationCanceled += ImagesViewModel_OnTransformationCanceled;
                ImagesViewModel.OnTransformationProgressed += ImagesViewModel_OnTransformationProgressed;
                ImagesViewModel.OnTransformationSucceeded += ImagesViewModel_OnTransformationSucceeded;
                ImagesViewModel.CurrentImageChanged += ImagesViewModel_CurrentImageChanged;
                ImagesViewModel.OnError += ImagesViewModel_OnError;
                ImagesViewModel.Initialize();
                // The save index of 1 is replaced almost at once by Default_PropertyChanged, which
                // derives it from the stored Format setting.
                ImagesViewModel.OpenFileFilterIndex = 0;
                ImagesViewModel.SaveFileFilterIndex = 1;

                if (Properties.Settings.Default.StartMaximized)
                {
                    // The cast assumes the application's main window is of type MainWindow; other
                    // handlers in this class make the same cast.
                    MainWindow window = (MainWindow)Application.Current.MainWindow;
                    window.WindowState = WindowState.Maximized;
                }

                // Applies the stored settings once. The handler ignores its arguments, so null is
                // passed for both. It runs before the subscription below, so its own save of a
                // default folder does not re-enter it.
                Default_PropertyChanged(null, null);
                TranslationManager.Instance.LanguageChanged += TranslationInstance_LanguageChanged;
                // From here on, every setting change re-runs the handler, including the folder
                // changes written by the save and load handlers.
                Settings.Default.PropertyChanged += Default_PropertyChanged;


                // Built after ImagesViewModel because it takes it as its source. The automatic
                // switches and slider values come from the settings.
                JobViewModel = new JobViewModel(ImagesViewModel);
                JobViewModel.RotateIsEnabled = true;
                JobViewModel.OptimizeIsEnabled = true;
                // The sliders' ranges in percent: 100 is the unchanged colour and the full automatic
                // strength; above 100 colour and optimisation go further.
                JobViewModel.OptimizeMinValue = 0;
                JobViewModel.OptimizeMaxValue = 200;
                JobViewModel.ColorMinValue = 0;
                JobViewModel.ColorMaxValue = 200;
                JobViewModel.AutoColorIsEnabled = Settings.Default.AutoColor;
                JobViewModel.AutoOptimizeIsEnabled = Settings.Default.AutoOptimize;
                JobViewModel.ColorValue = Settings.Default.ColorValue;
                JobViewModel.OptimizeValue = Settings.Default.OptimizeValue;

                // Created last. The save handlers, the registration, about and update commands,
                // RegistrationCommandVisibility and StartRegistrationCheck all call it, so outside
                // design mode it must exist before they run.
                syreFen = new SyreFenAssembly(Application.Current.MainWindow, 0, 0);
            }

            MainVM = this;
        }

        /// <summary>
        /// Pushes settings into the image view model. Quality is divided by 100 into a ratio, so 85
        /// gives 0.85. The save filter index is Format + 1 because file-dialog filter indices are
        /// 1-based, so Format 0 selects the first filter.
        /// </summary>
        void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ImagesViewModel.CompressionRatio = (float)Settings.Default.Quality / 100;
            ImagesViewModel.SaveFileFilterIndex = Settings.Default.Format + 1;

            // A missing or empty input folder, or one starting with a space, is replaced by the
            // user's Pictures folder and saved. Setting it re-enters this handler once, and the
            // second pass finds the folder valid and stops.
            if (Settings.Default.LastInputDirectory == null || Settings.Default.LastInputDirectory.Length == 0 || Settings.Default.LastInputDirectory.StartsWith(" "))
            {
                Settings.Default.LastInputDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                Settings.Default.Save();
            }
            ImagesViewModel.InputDir = Settings.Default.LastInputDirectory;
            // With UseInputAsOutput, the save folder follows the input folder. Otherwise it takes
            // the last output folder, and an empty stored value leaves the current SaveDir as it
            // is.
            if (Settings.Default.UseInputAsOutput)
            {
                ImagesViewModel.SaveDir = ImagesViewModel.InputDir;
            }
            else
            {
                if (Settings.Default.LastOutputDirectory != null && Settings.Default.LastOutputDirectory.Length > 0)
                {
                    ImagesViewModel.SaveDir = Settings.Default.LastOutputDirectory;
                }
            }
        }

        /// <summary>
        /// Re-translates the open and save dialog filters so they match the newly chosen language.
        /// </summary>
        void TranslationInstance_LanguageChanged(object sender, EventArgs e)
        {
            ImagesViewModel.SaveFileFilter = TranslationManager.Instance.Translate("IDS_DLG_T0_SAVE_PICTURE_FILTER").ToString();
            ImagesViewModel.OpenFileFilter = TranslationManager.Instance.Translate("IDS_DLG_T0_OPEN_PICTURE_FILTER").ToString();
        }

        /// <summary>
        /// Remembers the folder of the saved file as both the save folder and the persisted output
        /// folder. Setting LastOutputDirectory re-runs Default_PropertyChanged, which resets
        /// SaveDir to the input folder when UseInputAsOutput is on.
        /// </summary>
        void ImagesViewModel_OnSaveSucceeded(object sender, MediaItem imageViewModel, string path)
        {
            ImagesViewModel.SaveDir = Path.GetDirectoryName(path);
            Settings.Default.LastOutputDirectory = ImagesViewModel.SaveDir;
            Settings.Default.Save();

            // During a running free trial each successful save uses up one "SavePhoto" run.
            if (syreFen.GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.AS_FREE_TRIAL_RUNNING)
            {
                syreFen.DecrementFeatureRuns("SavePhoto", 1);
            }

            // The state is queried again after the decrement, so the registration dialog appears
            // only while the application is still in the running-trial state. Its text is the
            // translated message passed through CallBralaNiaReflection.
            if (syreFen.GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.AS_FREE_TRIAL_RUNNING)
            {
                int SavePhotoRunsAvailable = syreFen.GetFeatureRunsAvailable("SavePhoto");
                int SavePhotoRunsTotal = syreFen.GetFeatureRunsTotal("SavePhoto");
                string SaveString = TranslationManager.Instance.GetString("IDS_DLG_RE_REGISTRATION_EMAIL_TEXT");
                SaveString = syreFen.CallBralaNiaReflection(SaveString).ToString();
                syreFen.ShowEmailRegistrationDialog(SaveString);
            }
        }

        /// <summary>
        /// Save progress shares CurrentValue with load progress, so one bar shows both.
        /// </summary>
        void ImagesViewModel_OnSaveProgressed(object sender, MediaItem image, float progress)
        {
            CurrentValue = progress;
        }

        /// <summary>
        /// A cancelled save still records the chosen folder, so the next save dialog opens there.
        /// </summary>
        void ImagesViewModel_OnSaveCanceled(object sender, MediaItem image, string path)
        {
            ImagesViewModel.SaveDir = Path.GetDirectoryName(path);
            Settings.Default.LastOutputDirectory = ImagesViewModel.SaveDir;
            Settings.Default.Save();
        }

        /*
        * Properties
        */
        public static MainViewModel MainVM { get; set; }

        public IP2ImagesViewModel ImagesViewModel
        {
            get
            {
                return _imagesViewModel;
            }
            set
            {
                _imagesViewModel = value;
                OnPropertyChanged("ImagesViewModel");
            }
        }

        public JobViewModel JobViewModel
        {
            get
            {
                return _jobViewModel;
            }
            set
            {
                _jobViewModel = value;
                OnPropertyChanged("JobViewModel");
            }
        }

        public double CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                _currentValue = value;
                OnPropertyChanged("CurrentValue");
            }
        }

        public double CurrentValueTransformation
        {
            get
            {
                return _currentValueTransformation;
            }
            set
            {
                _currentValueTransformation = value;
                OnPropertyChanged("CurrentValueTransformation");
            }
        }

        public bool IsInPreviewProgress
        {
            get
            {
                return _isInPreviewProgress;
            }
            set
            {
                _isInPreviewProgress = value;
                OnPropertyChanged("IsInPreviewProgress");
            }
        }

        public bool IsInOriginalProgress
        {
            get
            {
                return _isInOriginalProgress;
            }
            set
            {
                _isInOriginalProgress = value;
                OnPropertyChanged("IsInOriginalProgress");
            }
        }

        /// <summary>
        /// Without an image view model (design mode) or a current image, this returns a placeholder
        /// from the application's resources and clears ImageIsLoaded. If the placeholder cannot be
        /// loaded it returns null. Otherwise it returns the current image's preview bitmap and sets
        /// ImageIsLoaded.
        /// </summary>
        public WriteableBitmap PreviewImage
        {
            get
            {
                if (ImagesViewModel == null || ImagesViewModel.CurrentImage == null)
                {
                    try
                    {
                        BitmapImage placeholder = new BitmapImage(new Uri("pack://application:,,,/Images/Main/ausschnitt2.png"));
                        ImageIsLoaded = false;
                        return new WriteableBitmap(placeholder);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    ImageIsLoaded = true;
                    return ImagesViewModel.CurrentImage.PreviewBitmap;
                }
            }
            // The assigned value is ignored. Setting the property only raises the change
            // notification, after which the binding calls the getter again.
            set
            {
                OnPropertyChanged("PreviewImage");
            }
        }

        /// <summary>
        /// Works like PreviewImage but returns the full-size Bitmap, with a separate grey
        /// placeholder when no image is current.
        /// </summary>
        public WriteableBitmap OriginalImage
        {
            get
            {
                if (ImagesViewModel == null || ImagesViewModel.CurrentImage == null)
                {
                    try
                    {
                        BitmapImage placeholder = new BitmapImage(new Uri("pack://application:,,,/Images/Main/ausschnitt2_grau.png"));
                        ImageIsLoaded = false;
                        return new WriteableBitmap(placeholder);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    ImageIsLoaded = true;
                    return ImagesViewModel.CurrentImage.Bitmap;
                }
            }
            set
            {
                OnPropertyChanged("OriginalImage");
            }
        }

        public bool ImageIsLoaded
        {
            get
            {
                return _imageIsLoaded;
            }
            set
            {
                _imageIsLoaded = value;
                OnPropertyChanged("ImageIsLoaded");
            }
        }

        public bool IsAdvancedSettingsVisible
        {
            get
            {
                return _isAdvancedSettingsVisible;
            }
            set
            {
                _isAdvancedSettingsVisible = value;
                OnPropertyChanged("IsAdvancedSettingsVisible");
            }
        }

        /// <summary>
        /// The current file's last write time, formatted as two-digit day, two-digit month and
        /// four-digit year separated by dots. It is null when no image is current or the file no
        /// longer exists. The setter only raises the notification, as the load handler does after
        /// each load.
        /// </summary>
        public string LastChangedDate
        {
            get
            {
                if (ImagesViewModel.CurrentImage != null && File.Exists(ImagesViewModel.CurrentImage.File.LocalPath))
                {
                    return File.GetLastWriteTime(ImagesViewModel.CurrentImage.File.LocalPath).ToString("dd.MM.yyyy");
                }
                return null;
            }
            set
            {
                OnPropertyChanged("LastChangedDate");
            }
        }

        /// <summary>
        /// Each Settings* wrapper writes the value, saves it at once and notifies. The write also
        /// re-runs Default_PropertyChanged through the settings subscription.
        /// </summary>
        public bool SettingsStartMaximized
        {
            get
            {
                return Settings.Default.StartMaximized;
            }
            set
            {
                Properties.Settings.Default.StartMaximized = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("SettingsStartMaximized");
            }
        }

        public bool SettingsAutoUpdate
        {
            get
            {
                return Settings.Default.AutoUpdate;
            }
            set
            {
                Properties.Settings.Default.AutoUpdate = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("SettingsAutoUpdate");
            }
        }

        /// <summary>
        /// Also notifies IsSettingsQualityEnabled, whose value depends on the format. The new value
        /// reaches the image view model's save filter index through Default_PropertyChanged.
        /// </summary>
        public int SettingsFormat
        {
            get
            {
                return Settings.Default.Format;
            }
            set
            {
                Properties.Settings.Default.Format = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("SettingsFormat");
                OnPropertyChanged("IsSettingsQualityEnabled");
            }
        }

        /// <summary>
        /// Stored as a percentage; Default_PropertyChanged turns 90 into a compression ratio of
        /// 0.9.
        /// </summary>
        public double SettingsQuality
        {
            get
            {
                return Settings.Default.Quality;
            }
            set
            {
                Properties.Settings.Default.Quality = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("SettingsQuality");
            }
        }

        /// <summary>
        /// The quality setting is enabled only for the format values 1 and 5.
        /// </summary>
        public bool IsSettingsQualityEnabled
        {
            get
            {
                return SettingsFormat == 1 || SettingsFormat == 5;
            }
        }

        public bool SettingsUseInputAsOutput
        {
            get
            {
                return Settings.Default.UseInputAsOutput;
            }
            set
            {
                Properties.Settings.Default.UseInputAsOutput = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("SettingsUseInputAsOutput");
            }
        }

        /// <summary>
        /// Passed straight through from the translation manager, so the list reflects whatever
        /// languages it provides.
        /// </summary>
        public IList<CultureInfo> Languages
        {
            get
            {
                return TranslationManager.Instance.Languages;
            }
        }

        /// <summary>
        /// Sets the language on the shared translation manager. The dialog filters follow through
        /// TranslationInstance_LanguageChanged, which the constructor subscribed.
        /// </summary>
        public CultureInfo CurrentLanguage
        {
            get
            {
                return TranslationManager.Instance.CurrentLanguage;
            }
            set
            {
                TranslationManager.Instance.CurrentLanguage = value;
                OnPropertyChanged("CurrentLanguage");
            }
        }

        /*
        * Commands
        */
        public virtual ICommand ExitCommand
        {
            get
            {
                // Each command is created on first access and cached, so every binding gets the
                // same instance.
                if (_exitCommand == null)
                {
                    _exitCommand = new RelayCommand(ExecuteExitCommand);
                }
                return _exitCommand;
            }
        }

        void ExecuteExitCommand(object parameter)
        {
            // Closes the main window rather than shutting down the application directly.
            Application.Current.MainWindow.Close();
        }

        public virtual ICommand ShowAdvancedSettingsCommand
        {
            get
            {
                if (_showAdvancedSettingsCommand == null)
                {
                    _showAdvancedSettingsCommand = new RelayCommand(ExecuteShowAdvancedSettingsCommand, CanExecuteShowAdvancedSettingsCommand);
                }
                return _showAdvancedSettingsCommand;
            }
        }

        void ExecuteShowAdvancedSettingsCommand(object parameter)
        {
            IsAdvancedSettingsVisible = true;
        }

        bool CanExecuteShowAdvancedSettingsCommand(object parameter)
        {
            // The command is disabled while the advanced settings are already showing;
            // ShowMainCommand hides them again.
            return !IsAdvancedSettingsVisible;
        }

        public virtual ICommand ResetSettingsCommand
        {
            get
            {
                if (_resetSettingsCommand == null)
                {
                    _resetSettingsCommand = new RelayCommand(ExecuteResetSettingsCommand);
                }
                return _resetSettingsCommand;
            }
        }

        void ExecuteResetSettingsCommand(object parameter)
        {
            // Restores the default settings. Notifications go out as "Settings" + setting name, so
            // Format becomes "SettingsFormat" and reaches the matching wrapper. Names without a
            // wrapper notify nobody.
            Properties.Settings.Default.Reset();
            foreach (System.Configuration.SettingsProperty prop in Properties.Settings.Default.Properties)
            {
                OnPropertyChanged("Settings" + prop.Name);
            }
            // The loop cannot reach IsSettingsQualityEnabled, since no setting carries that name,
            // so it is notified separately.
            OnPropertyChanged("IsSettingsQualityEnabled");
        }

        public virtual ICommand ShowMainCommand
        {
            get
            {
                if (_showMainCommand == null)
                {
                    _showMainCommand = new RelayCommand(ExecuteShowMainCommand);
                }
                return _showMainCommand;
            }
        }

        void ExecuteShowMainCommand(object parameter)
        {
            IsAdvancedSettingsVisible = false;
        }

        public ICommand SaveFileCommand
        {
            get
            {
                if (_saveFileCommand == null)
                {
                    _saveFileCommand = new RelayCommand(ExecuteSaveFileCommand, CanExecuteSaveFileCommand);
                }
                return _saveFileCommand;
            }
        }

        /// <summary>
        /// In a running trial with no "SavePhoto" runs left, the registration email dialog is shown
        /// instead of saving. In any other case, the registered state included, the image view
        /// model's Save As command runs, and the run is counted only after it succeeds.
        /// </summary>
        void ExecuteSaveFileCommand(object parameter)
        {
            syreFen.GetFeatureRunsAvailable("SavePhoto");
            syreFen.GetFeatureRunsTotal("SavePhoto");

            if (syreFen.GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.AS_FREE_TRIAL_RUNNING 
                && syreFen.GetFeatureRunsAvailable("SavePhoto") <= 0)
            {
                string SaveString = TranslationManager.Instance.GetString("IDS_DLG_RE_REGISTRATION_EMAIL_TEXT");
                SaveString = syreFen.CallBralaNiaReflection(SaveString).ToString();
                syreFen.ShowEmailRegistrationDialog(SaveString);
            }
            else
            {
                ImagesViewModel.SaveAsFileCommand.Execute(parameter);
            }
        }

        bool CanExecuteSaveFileCommand(object parameter)
        {
            // Requires a current image as well as the image view model's own save command being
            // able to run.
            return ImagesViewModel.CurrentImage != null && ImagesViewModel.SaveFileCommand.CanExecute(parameter);
        }

        public virtual ICommand PhotoInformationsCommand
        {
            get
            {
                if (_photoInformationsCommand == null)
                {
                    _photoInformationsCommand = new RelayCommand(ExecutePhotoInformationsCommand, CanExecutePhotoInformationsCommand);
                }
                return _photoInformationsCommand;
            }
        }

        void ExecutePhotoInformationsCommand(object parameter)
        {
            // A modal dialog owned by the main window and bound to this view model, so it can show
            // values such as LastChangedDate.
            View.PhotoInformations dialog = new View.PhotoInformations();
            dialog.Owner = Application.Current.MainWindow;
            dialog.DataContext = this;
            dialog.ShowDialog();
        }

        bool CanExecutePhotoInformationsCommand(object parameter)
        {
            return ImagesViewModel.CurrentImage != null;
        }

        public virtual ICommand OpenFilePathCommand
        {
            get
            {
                if (_openFilePathCommand == null)
                {
                    _openFilePathCommand = new RelayCommand(ExecuteOpenFilePathCommand);
                }
                return _openFilePathCommand;
            }
        }

        void ExecuteOpenFilePathCommand(object parameter)
        {
            // Explorer's /select switch opens the folder holding the current image with that file
            // selected. Unlike the other image commands, this one has no CanExecute.
            System.Diagnostics.Process.Start("explorer", "/select, " + ImagesViewModel.CurrentImage.File.LocalPath);
        }

        public Visibility AboutCommandVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public virtual ICommand AboutCommand
        {
            get
            {
                if (_aboutCommand == null)
                {
                    _aboutCommand = new RelayCommand(ExecuteAboutCommand, CanExecuteAboutCommand);
                }
                return _aboutCommand;
            }
        }

        bool CanExecuteAboutCommand(object parameter)
        {
            // Each availability query raises a change notice for the visibility property, so the
            // binding rereads it. The command itself is always available.
            OnPropertyChanged("AboutCommandVisibility");
            return true;
        }

        void ExecuteAboutCommand(object parameter)
        {
            syreFen.ShowAboutDialogEx(false, true, true);
        }

        
        public Visibility RegistrationCommandVisibility
        {
            get
            {
                // The registration entry is collapsed once the application is registered and shown
                // in every other state.
                if (syreFen.GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.AS_REGISTERED)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public virtual ICommand RegistrationCommand
        {
            get
            {
                if (_registrationCommand == null)
                {
                    _registrationCommand = new RelayCommand(ExecuteRegistrationCommand, CanExecuteRegistrationCommand);
                }
                return _registrationCommand;
            }
        }

        bool CanExecuteRegistrationCommand(object parameter)
        {
            // Notifies the visibility each time availability is queried, so the entry disappears
            // after registering without a separate notice.
            OnPropertyChanged("RegistrationCommandVisibility");
            return true;
        }

        void ExecuteRegistrationCommand(object parameter)
        {
            syreFen.ShowRegistrationDialog();
        }

        /// <summary>
        /// Constant Visible; CanExecuteUpdateCommand notifies it under this exact spelling, so the
        /// two names must stay matched.
        /// </summary>
        public Visibility UpdadateCommandVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public virtual ICommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                {
                    _updateCommand = new RelayCommand(ExecuteUpdateCommand, CanExecuteUpdateCommand);
                }
                return _updateCommand;
            }
        }

        bool CanExecuteUpdateCommand(object parameter)
        {
            OnPropertyChanged("UpdadateCommandVisibility");
            return true;
        }

        void ExecuteUpdateCommand(object parameter)
        {
            syreFen.ShowUpdateDialog();
        }

        public ICommand RotateLeftCommand
        {
            get
            {
                if (_rotateLeftCommand == null)
                {
                    _rotateLeftCommand = new RelayCommand(ExecuteRotateLeftCommand, CanExecuteRotateLeftCommand);
                }
                return _rotateLeftCommand;
            }
        }

        void ExecuteRotateLeftCommand(object parameter)
        {
            // The flag is set before delegating, so the success handler of the preview
            // transformation knows to rotate the original too.
            rotateWasActivated = true;
            JobViewModel.RotateLeftCommand.Execute(parameter);
        }

        bool CanExecuteRotateLeftCommand(object parameter)
        {
            // Needs a current image and the job view model's own rotate command being able to run.
            return ImagesViewModel.CurrentImage != null && JobViewModel.RotateLeftCommand.CanExecute(parameter);
        }

        public ICommand RotateRightCommand
        {
            get
            {
                if (_rotateRightCommand == null)
                {
                    _rotateRightCommand = new RelayCommand(ExecuteRotateRightCommand, CanExecuteRotateRightCommand);
                }
                return _rotateRightCommand;
            }
        }

        void ExecuteRotateRightCommand(object parameter)
        {
            // Same as rotating left: the flag marks the rotation for the original image.
            rotateWasActivated = true;
            JobViewModel.RotateRightCommand.Execute(parameter);
        }

        bool CanExecuteRotateRightCommand(object parameter)
        {
            return ImagesViewModel.CurrentImage != null && JobViewModel.RotateRightCommand.CanExecute(parameter);
        }

        /// <summary>
        /// Closes the main window when the registration check does not allow the application to
        /// run. Otherwise it runs the upgrade notifier and, with AutoUpdate on, closes the window
        /// when the update check returns true. It needs syreFen, so it must not run in design mode.
        /// </summary>
        public void StartRegistrationCheck()
        {
            bool RunApplication = syreFen.CheckRegistration();
            if (RunApplication == false)
            {
                Application.Current.MainWindow.Close();
            }

            if (RunApplication == true)
            {
                syreFen.CheckUpgradeNotifier();
                if (Properties.Settings.Default.AutoUpdate && syreFen.CheckUpdateAsync() == true)
                {
                    Application.Current.MainWindow.Close();
                }
            }
        }

        /*
        * Event Handler
        */
        void ImagesViewModel_CurrentImageChanged(object sender, MediaItem image, string path)
        {
            // Resets the rotation, keeps only the newly current image in Images, resets the zoom,
            // refreshes both bitmaps and puts the file name in the window title.
            JobViewModel.RotateValue = 0;
            if (ImagesViewModel.Images != null)
            {
                // Counting down keeps RemoveAt from shifting entries not yet visited. For [A, B,
                // C] with B current, C is removed at i = 2, B is kept at i = 1 and A is removed at
                // i = 0, leaving [B].
                for (int i = ImagesViewModel.Images.Count - 1; i >= 0; i--)
                {
                    if (ImagesViewModel.Images[i] != image)
                    {
                        ImagesViewModel.Images.RemoveAt(i);
                    }
                }
            }
            MainWindow window = (MainWindow)Application.Current.MainWindow;
            window.ConvertPhotoView.ResetZoomScale(true);
            OnPropertyChanged("PreviewImage");
            OnPropertyChanged("OriginalImage");
            window.Title = image.FileName + " - " + TranslationManager.Instance.Translate("IDS_DLG_T0_APPLICATION_NAME");
        }

        /// <summary>
        /// Clears the original's busy state, makes the loaded image current, refreshes the original
        /// bitmap and starts processing the current image through the job view model. The date is
        /// refreshed after that call.
        /// </summary>
        void ImagesViewModel_OnLoadingSucceeded(object sender, MediaItem image, string path)
        {
            IsInOriginalProgress = false;
            CurrentValue = 0;
            ImagesViewModel.CurrentImage = image;
            OnPropertyChanged("OriginalImage");
            JobViewModel.ProcessCurrentImage();
            OnPropertyChanged("LastChangedDate");

            // Saving the folder of the loaded file re-runs Default_PropertyChanged, which makes it
            // the next input folder and, with UseInputAsOutput, the save folder too.
            Properties.Settings.Default.LastInputDirectory = Path.GetDirectoryName(image.File.LocalPath);
            Settings.Default.Save();
        }

        void ImagesViewModel_OnLoadingProgressed(object sender, MediaItem image, float progress)
        {
            // Loading marks both views busy and clears the transformation bar left over from any
            // earlier run.
            IsInOriginalProgress = true;
            IsInPreviewProgress = true;
            CurrentValue = progress;
            CurrentValueTransformation = 0;
        }

        void ImagesViewModel_OnLoadingCanceled(object sender, MediaItem image, string path)
        {
            // Only the original's flag is cleared here; the preview flag set during loading is
            // cleared by the transformation and error handlers.
            IsInOriginalProgress = false;
            CurrentValue = 0;
        }

        void ImagesViewModel_OnTransformationSucceeded(object sender, MediaItem image, string path)
        {
            // Both busy flags are cleared and both bitmaps are refreshed, since either may have
            // been replaced.
            IsInPreviewProgress = false;
            IsInOriginalProgress = false;
            CurrentValueTransformation = 0;
            OnPropertyChanged("PreviewImage");
            OnPropertyChanged("OriginalImage");

            // The preview is transformed first. Only when a rotation was requested is the same
            // rotation applied to the original image, a rotation back to 0 included. The flag is
            // cleared before that starts, so a later success event does not start it again.
            if (rotateWasActivated && JobViewModel.RotateIsEnabled && JobViewModel.BuildTransformString().Contains("rotate"))
            {
                rotateWasActivated = false;
                ImagesViewModel.StartTransformationOriginal(image, JobViewModel.BuildTransformString());
            }

            // The zoom is reset after every transformation, just as it is on an image change.
            MainWindow window = (MainWindow)Application.Current.MainWindow;
            window.ConvertPhotoView.ResetZoomScale(true);
        }

        void ImagesViewModel_OnTransformationProgressed(object sender, MediaItem image, float progress)
        {
            // The preview is always marked busy, but the original only when a non-zero rotation is
            // in effect.
            IsInPreviewProgress = true;

            // A RotateValue of 90 or -90 marks the original busy as well, because the success
            // handler will rotate it too; with a RotateValue of 0 it stays idle.
            if (JobViewModel.BuildXmlString(false) != null && JobViewModel.RotateIsEnabled)
            {
                if (JobViewModel.RotateValue > 0 || JobViewModel.RotateValue < 0)
                {
                    IsInOriginalProgress = true;
                }
            }

            CurrentValueTransformation = progress;
        }

        void ImagesViewModel_OnTransformationCanceled(object sender, MediaItem image, string path)
        {
            // A cancelled transformation clears its bar and both busy flags.
            CurrentValueTransformation = 0;
            IsInPreviewProgress = false;
            IsInOriginalProgress = false;
        }

        /// <summary>
        /// Clears both busy flags first, so they are reset even when the switch below throws.
        /// </summary>
        void ImagesViewModel_OnError(object sender, IP2ErrorInformation error, SafeDispatcher safeDispatcher)
        {
            string message = null;
            IsInPreviewProgress = false;
            IsInOriginalProgress = false;
            switch (error.error)
            {
                // A failed processor initialization becomes a MissingComponentException that asks
                // for the application to exit. Every other error code gets the generic translated
                // message.
                case IP2Error.INITIALIZE_HDX4IMAGEPROCESSOR2:
                    throw new MissingComponentException("HDX4ImageProcessor2.dll", ActionType.ExitApplication);
                default:
                    message = TranslationManager.Instance.Translate("IDS_MSG_T0_ERROR_UNKNOWN").ToString();
                    break;
            }
            // Writes the error code, the exception message (or nothing) and the processor result
            // code to the trace output.
            Trace.WriteLine(error.error.ToString() + ": " + (error.ex != null ? error.ex.Message : "") + ", ResultCode: " + error.imageProcessorResultCode.ToString());
            
            // With a dispatcher, showing the message is invoked through it. Without one, the same
            // steps run directly on the calling thread.
            if (safeDispatcher != null)
            {
                safeDispatcher.Invoke(new Action(() =>
                {
                    if (message != null)
                    {
                        if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                        {
                            // While the main window is visible, the message appears as a modal
                            // dialog owned by it. Errors raised while such a dialog is open are
                            // not shown, because messageBox is non-null until ShowDialog returns.
                            if (messageBox == null)
                            {
                                messageBox = new View.MessageBox();
                                messageBox.SetMessage(message);
                                messageBox.Owner = Application.Current.MainWindow;
                                messageBox.ShowDialog();
                                messageBox = null;
                            }
                        }
                        else
                        {
                            // Without a visible main window the box is shown modeless and the
                            // field is cleared at once, so these messages are never held back.
                            messageBox = new View.MessageBox();
                            messageBox.SetMessage(message);
                            messageBox.Show();
                            messageBox = null;
                        }
                    }
                }));
            }
            else
            {
                if (message != null)
                {
                    if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                    {
                        if (messageBox == null)
                        {
                            messageBox = new View.MessageBox();
                            messageBox.SetMessage(message);
                            messageBox.Owner = Application.Current.MainWindow;
                            messageBox.ShowDialog();
                            messageBox = null;
                        }
                    }
                    else
                    {
                        messageBox = new View.MessageBox();
                        messageBox.SetMessage(message);
                        messageBox.Show();
                        messageBox = null;
                    }
                }
            }
        }
    }
}
