/*
 * Backs the main window of an image converter. It copies saved user settings into the images view
 * model and exposes the preview and original bitmaps, progress values and busy flags for binding.
 * It also wraps image, rotation, dialog and registration actions as relay commands that are
 * created on first use. Handlers for load, processing, save and error events move the busy flags
 * and progress values and refresh the bound bitmaps. Saving checks the trial state first, and each
 * saved image uses up one feature run. Every property-change name, path and message key comes from
 * Str by id, so a notification reaches a binding only if that lookup returns the bound name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Exceptions;
using Ralbevel.Localization;
using LORRONIX.ImageProcessor2;
using SimplyGoodPictures.Commands;
using SimplyGoodPictures.ImageProcessing;
using SimplyGoodPictures.Properties;
using ApplicationState = Ralbevel.Registration.RegSys4.RegSys4.ApplicationState;

namespace SimplyGoodPictures.ViewModels
{
    internal class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Host for registration state, feature run counts and the about, registration and update
        /// dialogs. It is used without a null check, so it must be assigned before any save,
        /// command or registration member runs.
        /// </summary>
        private SyreFenAssembly application;
        private string appTitle;
        private static MainViewModel instance;
        private ImagesViewModel imagesViewModel;
        private JobViewModel jobViewModel;
        /// <summary>
        /// Load progress, read by the original-image progress display, while
        /// currentValueTransformation holds processing progress.
        /// </summary>
        private double currentValue;
        private double currentValueTransformation;
        private bool isInPreviewProgress;
        private bool isInOriginalProgress;
        private bool imageIsLoaded;
        private bool isAdvancedSettingsVisible;
        private ICommand exitCommand;
        private ICommand showAdvancedSettingsCommand;
        private ICommand resetSettingsCommand;
        private ICommand showMainCommand;
        private ICommand saveFileCommand;
        private ICommand photoInformationsCommand;
        private ICommand openFilePathCommand;
        private ICommand aboutCommand;
        private ICommand registrationCommand;
        private ICommand updateCommand;
        /// <summary>
        /// Set by both rotate commands and cleared only by OnProcessingCompleted once a rotation
        /// filter appears, so it can stay true across several processing runs.
        /// </summary>
        private bool rotationRequested;
        private ICommand rotateLeftCommand;
        private ICommand rotateRightCommand;
        /// <summary>
        /// Static, so it is shared by all instances; it is non-null only while a modal error box is
        /// open.
        /// </summary>
        private static View.MessageBox messageBox;

        /// <summary>
        /// The cast throws InvalidCastException if the stored value for an id is not a string.
        /// </summary>
        private static string Str(int id)
        {
            return (string)ProtectedStrings.Get(id);
        }

        public string AppTitle
        {
            get { return this.appTitle; }
            set { this.appTitle = value; }
        }

        /// <summary>
        /// Recomputes everything on any settings change, whatever property changed. For example,
        /// Quality 80 gives a CompressionRatio of 0.8, and Format 0 gives filter index 1, because
        /// the dialog filter index is one-based.
        /// </summary>
        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.ImagesViewModel.CompressionRatio = (float)Settings.Default.Quality / 100f;
            this.ImagesViewModel.SaveFileFilterIndex = Settings.Default.Format + 1;

            string inputDirectory = Settings.Default.LastInputDirectory;
            // An empty saved input directory, or one that starts with the Str(300) prefix, is
            // replaced by the user's Pictures folder and saved at once.
            if (string.IsNullOrEmpty(inputDirectory) || inputDirectory.StartsWith(Str(300)))
            {
                Settings.Default.LastInputDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                Settings.Default.Save();
            }

            this.ImagesViewModel.InputDir = Settings.Default.LastInputDirectory;

            // UseInputAsOutput takes precedence; otherwise SaveDir changes only when a last output
            // directory is stored, and else keeps its previous value.
            if (Settings.Default.UseInputAsOutput)
            {
                this.ImagesViewModel.SaveDir = this.ImagesViewModel.InputDir;
            }
            else if (!string.IsNullOrEmpty(Settings.Default.LastOutputDirectory))
            {
                this.ImagesViewModel.SaveDir = Settings.Default.LastOutputDirectory;
            }
        }

        /// <summary>
        /// Both file-dialog filters are translated again, so they follow the newly selected
        /// language.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            this.ImagesViewModel.SaveFileFilter = TranslationManager.Instance.Translate(Str(3782)).ToString();
            this.ImagesViewModel.OpenFileFilter = TranslationManager.Instance.Translate(Str(3980)).ToString();
        }

        /// <summary>
        /// Remembers the folder of the saved file as the next output folder, then does trial
        /// accounting.
        /// </summary>
        private void OnImageSaved(object sender, ImageItem image, string path)
        {
            this.ImagesViewModel.SaveDir = Path.GetDirectoryName(path);
            Settings.Default.LastOutputDirectory = this.ImagesViewModel.SaveDir;
            Settings.Default.Save();

            // Only the Trial state continues past this point; registered or other states just save
            // the folder.
            if (this.application.GetRegistrationAppState() != ApplicationState.Trial)
                return;

            // One feature run is used up for each saved image.
            this.application.DecrementFeatureRuns(Str(14224), 1);

            // The state is read again after the decrement, so the registration dialog appears only
            // while the application still reports Trial.
            if (this.application.GetRegistrationAppState() != ApplicationState.Trial)
                return;

            this.application.GetFeatureRunsAvailable(Str(14224));
            this.application.GetFeatureRunsTotal(Str(14224));
            // The translated text goes through CallBralaNiaReflection before it is shown, so any
            // placeholders are filled there rather than here.
            string message = TranslationManager.Instance.GetString(Str(14246));
            message = this.application.CallBralaNiaReflection(message).ToString();
            this.application.ShowEmailRegistrationDialog(message);
        }

        /// <summary>
        /// Updates only the progress value, unlike OnLoadingProgress, which also sets both busy
        /// flags.
        /// </summary>
        private void OnLoadProgress(object sender, ImageItem image, float progress)
        {
            this.CurrentValue = progress;
        }

        /// <summary>
        /// Same folder bookkeeping as OnImageSaved, but batch saves use up no trial runs and show
        /// no dialog.
        /// </summary>
        private void OnBatchImageSaved(object sender, ImageItem image, string path)
        {
            this.ImagesViewModel.SaveDir = Path.GetDirectoryName(path);
            Settings.Default.LastOutputDirectory = this.ImagesViewModel.SaveDir;
            Settings.Default.Save();
        }

        /// <summary>
        /// Static slot assigned from outside; it returns null until set.
        /// </summary>
        public static MainViewModel Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public ImagesViewModel ImagesViewModel
        {
            get { return this.imagesViewModel; }
            set
            {
                this.imagesViewModel = value;
                this.OnPropertyChanged(Str(14318));
            }
        }

        public JobViewModel JobViewModel
        {
            get { return this.jobViewModel; }
            set
            {
                this.jobViewModel = value;
                this.OnPropertyChanged(Str(2764));
            }
        }

        public double CurrentValue
        {
            get { return this.currentValue; }
            set
            {
                this.currentValue = value;
                this.OnPropertyChanged(Str(14352));
            }
        }

        public double CurrentValueTransformation
        {
            get { return this.currentValueTransformation; }
            set
            {
                this.currentValueTransformation = value;
                this.OnPropertyChanged(Str(14380));
            }
        }

        public bool IsInPreviewProgress
        {
            get { return this.isInPreviewProgress; }
            set
            {
                this.isInPreviewProgress = value;
                this.OnPropertyChanged(Str(14436));
            }
        }

        public bool IsInOriginalProgress
        {
            get { return this.isInOriginalProgress; }
            set
            {
                this.isInOriginalProgress = value;
                this.OnPropertyChanged(Str(14478));
            }
        }

        /// <summary>
        /// The getter has a side effect: it sets ImageIsLoaded, so evaluating the binding also
        /// raises that notification. With a current image it returns the preview bitmap, and the
        /// cast throws if that bitmap is not a WriteableBitmap.
        /// </summary>
        public WriteableBitmap PreviewImage
        {
            get
            {
                if (this.ImagesViewModel != null && this.ImagesViewModel.CurrentImage != null)
                {
                    this.ImageIsLoaded = true;
                    return (WriteableBitmap)this.ImagesViewModel.CurrentImage.PreviewBitmap;
                }

                // Fallback placeholder loaded from the Str(14522) URI. If loading fails, null is
                // returned and ImageIsLoaded keeps its old value, because the flag is set only
                // after the BitmapImage is created.
                try
                {
                    BitmapImage placeholder = new BitmapImage(new Uri(Str(14522)));
                    this.ImageIsLoaded = false;
                    return new WriteableBitmap(placeholder);
                }
                catch
                {
                    return null;
                }
            }
            // The assigned value is ignored; any assignment only raises the change notification so
            // bindings read the getter again.
            set
            {
                this.OnPropertyChanged(Str(14626));
            }
        }

        /// <summary>
        /// Mirrors PreviewImage for the full-size bitmap, with its own placeholder URI and the same
        /// ImageIsLoaded side effect.
        /// </summary>
        public WriteableBitmap OriginalImage
        {
            get
            {
                if (this.ImagesViewModel != null && this.ImagesViewModel.CurrentImage != null)
                {
                    this.ImageIsLoaded = true;
                    return (WriteableBitmap)this.ImagesViewModel.CurrentImage.Bitmap;
                }

                try
                {
                    BitmapImage placeholder = new BitmapImage(new Uri(Str(14654)));
                    this.ImageIsLoaded = false;
                    return new WriteableBitmap(placeholder);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.OnPropertyChanged(Str(14768));
            }
        }

        public bool ImageIsLoaded
        {
            get { return this.imageIsLoaded; }
            set
            {
                this.imageIsLoaded = value;
                this.OnPropertyChanged(Str(14798));
            }
        }

        public bool IsAdvancedSettingsVisible
        {
            get { return this.isAdvancedSettingsVisible; }
            set
            {
                this.isAdvancedSettingsVisible = value;
                this.OnPropertyChanged(Str(14828));
            }
        }

        /// <summary>
        /// Requires ImagesViewModel to be set, because unlike the bitmap getters it does not check
        /// it. It returns null when there is no image or the file no longer exists; otherwise it
        /// formats the file's last write time with the Str(932) format in the current culture.
        /// </summary>
        public string LastChangedDate
        {
            get
            {
                if (this.ImagesViewModel.CurrentImage == null)
                    return null;

                string path = this.ImagesViewModel.CurrentImage.File.LocalPath;
                if (!File.Exists(path))
                    return null;

                return File.GetLastWriteTime(path).ToString(Str(932));
            }
            // Like the bitmap setters, it only notifies; OnOriginalLoaded uses this to refresh the
            // date for a new file.
            set
            {
                this.OnPropertyChanged(Str(14882));
            }
        }

        /// <summary>
        /// Each Settings* setter writes through to the settings store and saves immediately, so
        /// every change is saved on its own.
        /// </summary>
        public bool SettingsStartMaximized
        {
            get { return Settings.Default.StartMaximized; }
            set
            {
                Settings.Default.StartMaximized = value;
                Settings.Default.Save();
                this.OnPropertyChanged(Str(14916));
            }
        }

        public bool SettingsAutoUpdate
        {
            get { return Settings.Default.AutoUpdate; }
            set
            {
                Settings.Default.AutoUpdate = value;
                Settings.Default.Save();
                this.OnPropertyChanged(Str(14964));
            }
        }

        /// <summary>
        /// Raises a second notification, the same one ResetSettings raises last, so state that
        /// depends on the format is refreshed together with it.
        /// </summary>
        public int SettingsFormat
        {
            get { return Settings.Default.Format; }
            set
            {
                Settings.Default.Format = value;
                Settings.Default.Save();
                this.OnPropertyChanged(Str(15004));
                this.OnPropertyChanged(Str(15036));
            }
        }

        public double SettingsQuality
        {
            get { return Settings.Default.Quality; }
            set
            {
                Settings.Default.Quality = value;
                Settings.Default.Save();
                this.OnPropertyChanged(Str(15088));
            }
        }

        /// <summary>
        /// Quality applies only to formats 1 and 5; for example, SettingsFormat 1 gives true and 2
        /// gives false.
        /// </summary>
        public bool IsSettingsQualityEnabled => this.SettingsFormat == 1 || this.SettingsFormat == 5;

        public bool SettingsUseInputAsOutput
        {
            get { return Settings.Default.UseInputAsOutput; }
            set
            {
                Settings.Default.UseInputAsOutput = value;
                Settings.Default.Save();
                this.OnPropertyChanged(Str(15122));
            }
        }

        /// <summary>
        /// Language list and selection come straight from the translation manager, so changing
        /// CurrentLanguage changes it for the whole application.
        /// </summary>
        public IList<CultureInfo> Languages => TranslationManager.Instance.Languages;

        public CultureInfo CurrentLanguage
        {
            get { return TranslationManager.Instance.CurrentLanguage; }
            set
            {
                TranslationManager.Instance.CurrentLanguage = value;
                this.OnPropertyChanged(Str(15174));
            }
        }

        /// <summary>
        /// Each command is created once on first access and cached in its field, so bindings always
        /// get the same instance.
        /// </summary>
        public virtual ICommand ExitCommand
        {
            get
            {
                if (this.exitCommand == null)
                    this.exitCommand = new RelayCommand(new Action<object>(this.Exit));
                return this.exitCommand;
            }
        }

        private void Exit(object parameter) => Application.Current.MainWindow.Close();

        public virtual ICommand ShowAdvancedSettingsCommand
        {
            get
            {
                if (this.showAdvancedSettingsCommand == null)
                    this.showAdvancedSettingsCommand = new RelayCommand(new Action<object>(this.ShowAdvancedSettings), new Predicate<object>(this.CanShowAdvancedSettings));
                return this.showAdvancedSettingsCommand;
            }
        }

        private void ShowAdvancedSettings(object parameter) => this.IsAdvancedSettingsVisible = true;

        /// <summary>
        /// Disables the command while the advanced settings are shown; ShowMain hides them again,
        /// which re-enables it.
        /// </summary>
        private bool CanShowAdvancedSettings(object parameter) => !this.IsAdvancedSettingsVisible;

        public virtual ICommand ResetSettingsCommand
        {
            get
            {
                if (this.resetSettingsCommand == null)
                    this.resetSettingsCommand = new RelayCommand(new Action<object>(this.ResetSettings));
                return this.resetSettingsCommand;
            }
        }

        /// <summary>
        /// Restores the defaults, then notifies each setting by a name built as the Str(15208)
        /// prefix joined to the setting's name. Only bound properties named that way refresh from
        /// this loop.
        /// </summary>
        private void ResetSettings(object parameter)
        {
            Settings.Default.Reset();
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                this.OnPropertyChanged(Str(15208) + property.Name);
            }
            this.OnPropertyChanged(Str(15036));
        }

        public virtual ICommand ShowMainCommand
        {
            get
            {
                if (this.showMainCommand == null)
                    this.showMainCommand = new RelayCommand(new Action<object>(this.ShowMain));
                return this.showMainCommand;
            }
        }

        private void ShowMain(object parameter) => this.IsAdvancedSettingsVisible = false;

        public ICommand SaveFileCommand
        {
            get
            {
                if (this.saveFileCommand == null)
                    this.saveFileCommand = new RelayCommand(new Action<object>(this.SaveFile), new Predicate<object>(this.CanSaveFile));
                return this.saveFileCommand;
            }
        }

        /// <summary>
        /// Saving is blocked in Trial when no runs remain. For example, with 0 runs left the
        /// registration dialog appears and nothing is saved; with 1 run left the save goes ahead
        /// and OnImageSaved then brings the count to 0.
        /// </summary>
        private void SaveFile(object parameter)
        {
            this.application.GetFeatureRunsAvailable(Str(14224));
            this.application.GetFeatureRunsTotal(Str(14224));

            if (this.application.GetRegistrationAppState() == ApplicationState.Trial
                && this.application.GetFeatureRunsAvailable(Str(14224)) <= 0)
            {
                string message = TranslationManager.Instance.GetString(Str(14246));
                message = this.application.CallBralaNiaReflection(message).ToString();
                this.application.ShowEmailRegistrationDialog(message);
                return;
            }

            // The actual save is delegated to the images view model, whose save event later
            // reaches OnImageSaved for folder and trial bookkeeping.
            this.ImagesViewModel.GetSaveFileCommand().Execute(parameter);
        }

        /// <summary>
        /// Enabled only with a current image and when the inner save command also allows it.
        /// </summary>
        private bool CanSaveFile(object parameter) => this.ImagesViewModel.CurrentImage != null && this.ImagesViewModel.SaveFileCommand.CanExecute(parameter);

        public virtual ICommand PhotoInformationsCommand
        {
            get
            {
                if (this.photoInformationsCommand == null)
                    this.photoInformationsCommand = new RelayCommand(new Action<object>(this.ShowPhotoInformations), new Predicate<object>(this.CanShowPhotoInformations));
                return this.photoInformationsCommand;
            }
        }

        /// <summary>
        /// Opens a modal dialog owned by the main window that uses this view model as its data
        /// context.
        /// </summary>
        private void ShowPhotoInformations(object parameter)
        {
            View.PhotoInformations photoInformations = new View.PhotoInformations();
            photoInformations.Owner = Application.Current.MainWindow;
            photoInformations.DataContext = this;
            photoInformations.ShowDialog();
        }

        private bool CanShowPhotoInformations(object parameter)
        {
            return this.ImagesViewModel.CurrentImage != null;
        }

        public virtual ICommand OpenFilePathCommand
        {
            get
            {
                if (this.openFilePathCommand == null)
                    this.openFilePathCommand = new RelayCommand(new Action<object>(this.OpenFilePath));
                return this.openFilePathCommand;
            }
        }

        /// <summary>
        /// Starts the process named by Str(15250) with an argument built by plain concatenation of
        /// the Str(15228) prefix and the current image's local path. It reads CurrentImage
        /// directly, so it needs an image to be loaded.
        /// </summary>
        private void OpenFilePath(object parameter)
        {
            string arguments = Str(15228) + this.ImagesViewModel.CurrentImage.File.LocalPath;
            Process.Start(Str(15250), arguments);
        }

        public Visibility AboutCommandVisibility => Visibility.Visible;

        public virtual ICommand AboutCommand
        {
            get
            {
                if (this.aboutCommand == null)
                    this.aboutCommand = new RelayCommand(new Action<object>(this.ShowAbout), new Predicate<object>(this.CanShowAbout));
                return this.aboutCommand;
            }
        }

        /// <summary>
        /// Each time the command system asks whether this command can run, a property-change
        /// notification is raised as well; the command itself is always enabled. The registration
        /// and update predicates follow the same pattern.
        /// </summary>
        private bool CanShowAbout(object parameter)
        {
            this.OnPropertyChanged(Str(15270));
            return true;
        }

        private void ShowAbout(object parameter) => this.application.ShowAboutDialogEx(false, true, true);

        /// <summary>
        /// Visible in every state except Registered; for example, Trial gives Visible.
        /// </summary>
        public Visibility RegistrationCommandVisibility
        {
            get
            {
                return this.application.GetRegistrationAppState() != ApplicationState.Registered ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public virtual ICommand RegistrationCommand
        {
            get
            {
                if (this.registrationCommand == null)
                    this.registrationCommand = new RelayCommand(new Action<object>(this.ShowRegistration), new Predicate<object>(this.CanShowRegistration));
                return this.registrationCommand;
            }
        }

        private bool CanShowRegistration(object parameter)
        {
            this.OnPropertyChanged(Str(15318));
            return true;
        }

        private void ShowRegistration(object parameter) => this.application.ShowRegistrationDialog();

        public Visibility UpdadateCommandVisibility => Visibility.Visible;

        public virtual ICommand UpdateCommand
        {
            get
            {
                if (this.updateCommand == null)
                    this.updateCommand = new RelayCommand(new Action<object>(this.ShowUpdate), new Predicate<object>(this.CanShowUpdate));
                return this.updateCommand;
            }
        }

        private bool CanShowUpdate(object parameter)
        {
            this.OnPropertyChanged(Str(15380));
            return true;
        }

        private void ShowUpdate(object parameter) => this.application.ShowUpdateDialog();

        public ICommand RotateLeftCommand
        {
            get
            {
                if (this.rotateLeftCommand == null)
                    this.rotateLeftCommand = new RelayCommand(new Action<object>(this.RotateLeft), new Predicate<object>(this.CanRotateLeft));
                return this.rotateLeftCommand;
            }
        }

        /// <summary>
        /// The flag is set before the job command runs so the completion handler can tell that a
        /// rotation was asked for.
        /// </summary>
        private void RotateLeft(object parameter)
        {
            this.rotationRequested = true;
            this.JobViewModel.RotateLeftCommand.Execute(parameter);
        }

        private bool CanRotateLeft(object parameter) => this.ImagesViewModel.CurrentImage != null && this.JobViewModel.RotateLeftCommand.CanExecute(parameter);

        public ICommand RotateRightCommand
        {
            get
            {
                if (this.rotateRightCommand == null)
                    this.rotateRightCommand = new RelayCommand(new Action<object>(this.RotateRight), new Predicate<object>(this.CanRotateRight));
                return this.rotateRightCommand;
            }
        }

        private void RotateRight(object parameter)
        {
            this.rotationRequested = true;
            this.JobViewModel.RotateRightCommand.Execute(parameter);
        }

        private bool CanRotateRight(object parameter) => this.ImagesViewModel.CurrentImage != null && this.JobViewModel.RotateRightCommand.CanExecute(parameter);

        /// <summary>
        /// Order matters. The registration check comes first, and a failed check closes the main
        /// window and stops. Only then run the upgrade notifier and, if AutoUpdate is on, the
        /// update check, which closes the window when it returns true.
        /// </summary>
        public void CheckRegistrationAndUpdates()
        {
            bool registered = this.application.CheckRegistration();
            if (!registered)
                Application.Current.MainWindow.Close();
            if (!registered)
                return;

            this.application.CheckUpgradeNotifier();

            if (!Settings.Default.AutoUpdate)
                return;

            if (this.application.CheckUpdateAsync())
                Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Resets rotation for the new image.
        /// </summary>
        private void OnImageLoaded(object sender, ImageItem image, string path)
        {
            this.JobViewModel.RotateValue = 0;

            if (this.ImagesViewModel.Images != null)
            {
                // Keeps only entries that are the very same object as the loaded image; the index
                // advances only on a match. For example, [a, image, b] removes a (index stays 0),
                // keeps image (index becomes 1) and removes b, leaving [image]. The object casts
                // force a reference comparison.
                int index = 0;
                while (index < this.ImagesViewModel.Images.Count)
                {
                    if ((object)this.ImagesViewModel.Images[index] == (object)image)
                        index++;
                    else
                        this.ImagesViewModel.Images.RemoveAt(index);
                }
            }

            // The cast throws if the main window is not a MainWindow; zoom is reset before both
            // bitmaps are notified.
            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            mainWindow.ConvertPhotoView.ResetZoomScale(true);
            this.OnPropertyChanged(Str(14626));
            this.OnPropertyChanged(Str(14768));
            // The title is the file name, the Str(15430) separator and a translated suffix.
            mainWindow.Title = string.Concat(image.FileName, Str(15430), TranslationManager.Instance.Translate(Str(15440)));
        }

        /// <summary>
        /// Clears original progress and makes the image current before notifying the original
        /// bitmap and resetting the job. LastChangedDate is notified after that so it reads the new
        /// file. The file's folder is saved as the next input directory; preview progress is left
        /// unchanged.
        /// </summary>
        private void OnOriginalLoaded(object sender, ImageItem image, string path)
        {
            this.IsInOriginalProgress = false;
            this.CurrentValue = 0.0;
            this.ImagesViewModel.CurrentImage = image;
            this.OnPropertyChanged(Str(14768));
            this.JobViewModel.Reset();
            this.OnPropertyChanged(Str(14882));
            string directory = Path.GetDirectoryName(image.File.LocalPath);
            Settings.Default.LastInputDirectory = directory;
            Settings.Default.Save();
        }

        /// <summary>
        /// Loading marks both views busy and clears any processing progress left from a previous
        /// run.
        /// </summary>
        private void OnLoadingProgress(object sender, ImageItem image, float progress)
        {
            this.IsInOriginalProgress = true;
            this.IsInPreviewProgress = true;
            this.CurrentValue = progress;
            this.CurrentValueTransformation = 0.0;
        }

        /// <summary>
        /// Only the original view's flag and load progress are cleared; IsInPreviewProgress keeps
        /// whatever loading set.
        /// </summary>
        private void OnLoadingCancelled(object sender, ImageItem image, string path)
        {
            this.IsInOriginalProgress = false;
            this.CurrentValue = 0.0;
        }

        /// <summary>
        /// Clears both busy flags and processing progress, then notifies both bitmaps so the
        /// processed result is shown.
        /// </summary>
        private void OnProcessingCompleted(object sender, ImageItem image, string path)
        {
            this.IsInPreviewProgress = false;
            this.IsInOriginalProgress = false;
            this.CurrentValueTransformation = 0.0;
            this.OnPropertyChanged(Str(14626));
            this.OnPropertyChanged(Str(14768));

            // A pending rotation is applied only when rotation is enabled and the filter string
            // contains Str(15498). Otherwise rotationRequested stays true and is checked again
            // after the next completion.
            if (this.rotationRequested
                && this.JobViewModel.RotateIsEnabled
                && this.JobViewModel.GetFilterString(false).Contains(Str(15498)))
            {
                // Cleared before applying, so one request causes exactly one rotation.
                this.rotationRequested = false;
                this.ImagesViewModel.ApplyRotation(image, this.JobViewModel.GetRotationString());
            }

            ((MainWindow)Application.Current.MainWindow).ConvertPhotoView.ResetZoomScale(true);
        }

        /// <summary>
        /// The preview is always marked busy. The original is marked busy only when a filter string
        /// exists and rotation is enabled with a non-zero value; for example, RotateValue 0 leaves
        /// IsInOriginalProgress as it is.
        /// </summary>
        private void OnProcessingProgress(object sender, ImageItem image, float progress)
        {
            this.IsInPreviewProgress = true;

            if (this.JobViewModel.GetFilterString(false) != null
                && this.JobViewModel.RotateIsEnabled
                && this.JobViewModel.RotateValue != 0)
            {
                this.IsInOriginalProgress = true;
            }

            this.CurrentValueTransformation = progress;
        }

        private void OnProcessingCancelled(object sender, ImageItem image, string path)
        {
            this.CurrentValueTransformation = 0.0;
            this.IsInPreviewProgress = false;
            this.IsInOriginalProgress = false;
        }

        /// <summary>
        /// Both busy flags are cleared before anything else, even on the throwing path.
        /// </summary>
        private void OnProcessingError(object sender, ProcessingErrorEventArgs e, SafeDispatcher dispatcher)
        {
            string message = null;
            this.IsInPreviewProgress = false;
            this.IsInOriginalProgress = false;

            // An initialization error of the image processor is not shown as a message; it is
            // thrown as MissingComponentException with a shutdown action.
            if (e.Error == IP2ViewModel.IP2Error.INITIALIZE_HDX4IMAGEPROCESSOR2)
                throw new MissingComponentException(Str(4044), ActionType.Shutdown);

            message = TranslationManager.Instance.Translate(Str(15514)).ToString();
            // The trace line is the error code, a separator, the exception message or an empty
            // string, another separator and the details.
            Trace.WriteLine(string.Concat(new string[]
            {
                e.Error.ToString(),
                Str(15566),
                e.Exception != null ? e.Exception.Message : "",
                Str(15574),
                e.Details.ToString()
            }));

            // message is never null here after translation unless the translation returns null, so
            // the null check guards only that case.
            Action showMessage = () =>
            {
                if (message == null)
                    return;

                Window mainWindow = Application.Current.MainWindow;
                if (mainWindow != null && mainWindow.IsVisible)
                {
                    // Only one modal error box can be open at a time; further errors that arrive
                    // while it is open are dropped without being shown.
                    if (messageBox != null)
                        return;

                    messageBox = new View.MessageBox();
                    messageBox.SetMessage(message);
                    messageBox.Owner = Application.Current.MainWindow;
                    messageBox.ShowDialog();
                    // ShowDialog blocks until the box is closed, so the slot is cleared only after
                    // the user dismisses it.
                    messageBox = null;
                }
                else
                {
                    // Without a visible main window, the box is shown modeless and without an
                    // owner. messageBox is cleared at once, so it guards only the modal box.
                    messageBox = new View.MessageBox();
                    messageBox.SetMessage(message);
                    messageBox.Show();
                    messageBox = null;
                }
            };

            // With a dispatcher the box is created on its thread; without one it runs on the
            // caller's thread, which must then be the UI thread for the window calls to work.
            if (dispatcher != null)
                dispatcher.Invoke(showMessage);
            else
                showMessage();
        }
    }
}
