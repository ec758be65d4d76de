/*
 * Holds the settings of an image-processing job as bindable properties and turns them into a
 * line-based command text for the current image. Each setter stores its field and calls
 * OnPropertyChanged with its own name. The constructor hooks Job_PropertyChanged to
 * PropertyChanged, so a change rebuilds the text, stores it as the images view model's
 * CurrentXmlProfile and applies it through ApplyProfile. BuildXmlString writes the enabled steps
 * in a fixed order, and its geometryOnly flag keeps only cut, downsample and rotate.
 * BuildTransformString produces just the rotate and cut lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;

namespace DrameDor.ViewModels
{
    /// <summary>
    /// No setter compares the new value with the old one, so setting a property to its current
    /// value still rebuilds and reruns the job. Setting several properties one after another runs
    /// the job once per property; SetCut avoids this for the four cut coordinates.
    /// </summary>
    class JobViewModel : ViewModelBase
    {
        /// <summary>
        /// One elliptical red-eye region in image coordinates; BuildXmlString truncates each of the
        /// four values to int when writing them, so 12.9 becomes 12.
        /// </summary>
        public struct RedEyeArea
        {
            public double X;
            public double Y;
            public double RadiusX;
            public double RadiusY;
        }

        /// <summary>
        /// Set once in the constructor; it receives the rebuilt profile text and every ApplyProfile
        /// call made by this class.
        /// </summary>
        IP2ViewModel.IP2ImagesViewModel imagesViewModel;

        /// <summary>
        /// Works on the images view model's current image: every property change of this view model
        /// rebuilds the job and runs it.
        /// </summary>
        public JobViewModel( IP2ViewModel.IP2ImagesViewModel imagesViewModel )
        {
            this.imagesViewModel = imagesViewModel;

            // Because the class listens to its own event, property sets made by the rotate
            // commands and by SetCut also rebuild and rerun the job.
            PropertyChanged += Job_PropertyChanged;
        }

        /// <summary>
        /// Any change refreshes the images view model's current profile and starts a new preview
        /// run.
        /// </summary>
        private void Job_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Builds the full job text, not the geometry-only form; ProcessCurrentImage then
            // builds the same text again rather than reusing this string.
            imagesViewModel.CurrentXmlProfile = BuildXmlString( false );

            ProcessCurrentImage();
        }

        /// <summary>
        /// A negative line is written only when both this flag and InvertNegativeIsEnabled are set.
        /// </summary>
        public bool NegativeIsEnabled
        {
            get
            {

                return negativeIsEnabled;
            }

            set
            {
                negativeIsEnabled = value;

                OnPropertyChanged( "NegativeIsEnabled" );
            }
        }

        bool negativeIsEnabled;

        public bool InvertNegativeIsEnabled
        {
            get
            {

                return invertNegativeIsEnabled;
            }

            set
            {
                invertNegativeIsEnabled = value;

                OnPropertyChanged( "InvertNegativeIsEnabled" );
            }
        }

        bool invertNegativeIsEnabled;

        public bool TiltShiftIsEnabled
        {
            get
            {

                return tiltShiftIsEnabled;
            }

            set
            {
                tiltShiftIsEnabled = value;

                OnPropertyChanged( "TiltShiftIsEnabled" );
            }
        }

        bool tiltShiftIsEnabled;

        /// <summary>
        /// In BuildXmlString this flag, not TiltShiftIsEnabled, decides whether a
        /// tiltshifttechnical line is written.
        /// </summary>
        public bool TiltShiftIsTechnicalEnabled
        {
            get
            {

                return tiltShiftIsTechnicalEnabled;
            }

            set
            {
                tiltShiftIsTechnicalEnabled = value;

                OnPropertyChanged( "TiltShiftIsTechnicalEnabled" );
            }
        }

        bool tiltShiftIsTechnicalEnabled;

        public bool TiltShiftUndoIsEnabled
        {
            get
            {

                return tiltShiftUndoIsEnabled;
            }

            set
            {
                tiltShiftUndoIsEnabled = value;

                OnPropertyChanged( "TiltShiftUndoIsEnabled" );
            }
        }

        bool tiltShiftUndoIsEnabled;

        /// <summary>
        /// Written unscaled with en-US formatting, so 2.5 is written as 2.5 whatever the machine
        /// culture.
        /// </summary>
        public double TiltShiftBlurRadius
        {
            get
            {

                return tiltShiftBlurRadius;
            }

            set
            {
                tiltShiftBlurRadius = value;

                OnPropertyChanged( "TiltShiftBlurRadius" );
            }
        }

        double tiltShiftBlurRadius;

        /// <summary>
        /// Treated as a percentage and divided by 100 before output, so 25 is written as 0.25.
        /// </summary>
        public double TiltShiftBorderSize
        {
            get
            {

                return tiltShiftBorderSize;
            }

            set
            {
                tiltShiftBorderSize = value;

                OnPropertyChanged( "TiltShiftBorderSize" );
            }
        }

        double tiltShiftBorderSize;

        public int TiltShiftWidth
        {
            get
            {

                return tiltShiftWidth;
            }

            set
            {
                tiltShiftWidth = value;
                OnPropertyChanged( "TiltShiftWidth" );
            }
        }

        /// <summary>
        /// This backing field is public, so assigning it directly skips OnPropertyChanged and does
        /// not rebuild or rerun the job; the same holds for the height, X and Y fields below.
        /// </summary>
        public int tiltShiftWidth;

        public int TiltShiftHeight
        {
            get
            {

                return tiltShiftHeight;
            }

            set
            {
                tiltShiftHeight = value;
                OnPropertyChanged( "TiltShiftHeight" );
            }
        }

        public int tiltShiftHeight;

        public int TiltShiftX
        {
            get
            {

                return tiltShiftX;
            }

            set
            {
                tiltShiftX = value;
                OnPropertyChanged( "TiltShiftX" );
            }
        }

        public int tiltShiftX;

        public int TiltShiftY
        {
            get
            {

                return tiltShiftY;
            }

            set
            {
                tiltShiftY = value;
                OnPropertyChanged( "TiltShiftY" );
            }
        }

        public int tiltShiftY;

        /// <summary>
        /// Gates the artifact-removal block, but no line is written unless ArtefactsIsEnabled is
        /// also set and the derived strength is above zero.
        /// </summary>
        public bool RepairIsEnabled
        {
            get
            {

                return repairIsEnabled;
            }

            set
            {
                repairIsEnabled = value;
                OnPropertyChanged( "RepairIsEnabled" );
            }
        }

        bool repairIsEnabled;

        public bool AutoRepairIsEnabled
        {
            get
            {

                return autoRepairIsEnabled;
            }

            set
            {
                autoRepairIsEnabled = value;
                OnPropertyChanged( "AutoRepairIsEnabled" );
            }
        }

        bool autoRepairIsEnabled;

        public bool AutoRepairIsVisible
        {
            get
            {

                return autoRepairIsVisible;
            }

            set
            {
                autoRepairIsVisible = value;
                OnPropertyChanged( "AutoRepairIsVisible" );
            }
        }

        bool autoRepairIsVisible;

        public bool ArtefactsIsEnabled
        {
            get
            {

                return artefactsIsEnabled;
            }

            set
            {
                artefactsIsEnabled = value;
                OnPropertyChanged( "ArtefactsIsEnabled" );
            }
        }

        bool artefactsIsEnabled;

        public bool NoiseIsEnabled
        {
            get
            {

                return noiseIsEnabled;
            }

            set
            {
                noiseIsEnabled = value;
                OnPropertyChanged( "NoiseIsEnabled" );
            }
        }

        bool noiseIsEnabled;

        public int NoiseValue
        {
            get
            {

                return noiseValue;
            }

            set
            {
                noiseValue = value;
                OnPropertyChanged( "NoiseValue" );
            }
        }

        int noiseValue;

        public int NoiseMaxValue
        {
            get
            {

                return noiseMaxValue;
            }

            set
            {
                noiseMaxValue = value;
                OnPropertyChanged( "NoiseMaxValue" );
            }
        }

        int noiseMaxValue;

        public int NoiseMinValue
        {
            get
            {

                return noiseMinValue;
            }

            set
            {
                noiseMinValue = value;
                OnPropertyChanged( "NoiseMinValue" );
            }
        }

        int noiseMinValue;

        /// <summary>
        /// Halved into the artifact-removal strength and capped at 50: 40 gives 20 and 120 gives
        /// 50.
        /// </summary>
        public int ArtefactsValue
        {
            get
            {

                return artefactsValue;
            }

            set
            {
                artefactsValue = value;
                OnPropertyChanged( "ArtefactsValue" );
            }
        }

        int artefactsValue;

        public int ArtefactsMaxValue
        {
            get
            {

                return artefactsMaxValue;
            }

            set
            {
                artefactsMaxValue = value;
                OnPropertyChanged( "ArtefactsMaxValue" );
            }
        }

        int artefactsMaxValue;

        public int ArtefactsMinValue
        {
            get
            {

                return artefactsMinValue;
            }

            set
            {
                artefactsMinValue = value;
                OnPropertyChanged( "ArtefactsMinValue" );
            }
        }

        int artefactsMinValue;

        /// <summary>
        /// Percentage turned into the blending factor by dividing by 100, so 80 gives 0.8.
        /// </summary>
        public int ArtefactsBlendingIntensity
        {
            get
            {

                return artefactsBlendingIntensity;
            }

            set
            {
                artefactsBlendingIntensity = value;
                OnPropertyChanged( "ArtefactsBlendingIntensity" );
            }
        }

        int artefactsBlendingIntensity;

        public int ArtefactsMinBlendingIntensity
        {
            get
            {

                return artefactsMinBlendingIntensity;
            }

            set
            {
                artefactsMinBlendingIntensity = value;
                OnPropertyChanged( "ArtefactsMinBlendingIntensity" );
            }
        }

        int artefactsMinBlendingIntensity;

        public int ArtefactsMaxBlendingIntensity
        {
            get
            {

                return artefactsMaxBlendingIntensity;
            }

            set
            {
                artefactsMaxBlendingIntensity = value;
                OnPropertyChanged( "ArtefactsMaxBlendingIntensity" );
            }
        }

        int artefactsMaxBlendingIntensity;

        public bool RepairOptimizeIsEnabled
        {
            get
            {

                return repairOptimizeIsEnabled;
            }

            set
            {
                repairOptimizeIsEnabled = value;
                OnPropertyChanged( "RepairOptimizeIsEnabled" );
            }
        }

        bool repairOptimizeIsEnabled;

        public bool OptimizeIsEnabled
        {
            get
            {

                return optimizeIsEnabled;
            }

            set
            {
                optimizeIsEnabled = value;
                OnPropertyChanged( "OptimizeIsEnabled" );
            }
        }

        bool optimizeIsEnabled;

        public bool AutoOptimizeIsEnabled
        {
            get
            {

                return autoOptimizeIsEnabled;
            }

            set
            {
                autoOptimizeIsEnabled = value;
                OnPropertyChanged( "AutoOptimizeIsEnabled" );
            }
        }

        bool autoOptimizeIsEnabled;

        public bool AutoColorIsEnabled
        {
            get
            {

                return autoColorIsEnabled;
            }

            set
            {
                autoColorIsEnabled = value;
                OnPropertyChanged( "AutoColorIsEnabled" );
            }
        }

        bool autoColorIsEnabled;

        /// <summary>
        /// When set together with OptimizeIsEnabled, the optimize and autocolor lines are written a
        /// second time with the same numbers.
        /// </summary>
        public bool HDRIsEnabled
        {
            get
            {

                return hdrIsEnabled;
            }

            set
            {
                hdrIsEnabled = value;
                OnPropertyChanged( "HDRIsEnabled" );
            }
        }

        bool hdrIsEnabled;

        /// <summary>
        /// Percentage read only when AutoOptimizeIsEnabled is off; 40 gives a level of 0.4 and 150
        /// gives 1.5.
        /// </summary>
        public int OptimizeValue
        {
            get
            {

                return optimizeValue;
            }

            set
            {
                optimizeValue = value;
                OnPropertyChanged( "OptimizeValue" );
            }
        }

        int optimizeValue;

        public int OptimizeMaxValue
        {
            get
            {

                return optimizeMaxValue;
            }

            set
            {
                optimizeMaxValue = value;
                OnPropertyChanged( "OptimizeMaxValue" );
            }
        }

        int optimizeMaxValue;

        public int OptimizeMinValue
        {
            get
            {

                return optimizeMinValue;
            }

            set
            {
                optimizeMinValue = value;
                OnPropertyChanged( "OptimizeMinValue" );
            }
        }

        int optimizeMinValue;

        /// <summary>
        /// Read only when AutoColorIsEnabled is off and multiplied by 0.01 for the autocolor
        /// factor, so 120 gives 1.2.
        /// </summary>
        public int ColorValue
        {
            get
            {

                return colorValue;
            }

            set
            {
                colorValue = value;
                OnPropertyChanged( "ColorValue" );
            }
        }

        int colorValue;

        public int ColorMaxValue
        {
            get
            {

                return colorMaxValue;
            }

            set
            {
                colorMaxValue = value;
                OnPropertyChanged( "ColorMaxValue" );
            }
        }

        int colorMaxValue;

        public int ColorMinValue
        {
            get
            {

                return colorMinValue;
            }

            set
            {
                colorMinValue = value;
                OnPropertyChanged( "ColorMinValue" );
            }
        }

        int colorMinValue;

        public bool IsResizeEnabled
        {
            get
            {

                return isResizeEnabled;
            }

            set
            {
                isResizeEnabled = value;
                OnPropertyChanged( "IsResizeEnabled" );
            }
        }

        bool isResizeEnabled;

        public bool ResizeTechnicalIsEnabled
        {
            get
            {

                return resizeTechnicalIsEnabled;
            }

            set
            {
                resizeTechnicalIsEnabled = value;
                OnPropertyChanged( "ResizeTechnicalIsEnabled" );
            }
        }

        bool resizeTechnicalIsEnabled;

        /// <summary>
        /// Read as a pixel count when ResizeParams is PIXEL, otherwise as a percentage divided by
        /// 100; in both cases it is written after the height.
        /// </summary>
        public double ResizeScaleWidth
        {
            get
            {

                return resizeScaleWidth;
            }

            set
            {
                resizeScaleWidth = value;
                OnPropertyChanged( "ResizeScaleWidth" );
            }
        }

        double resizeScaleWidth;

        public double ResizeScaleHeight
        {
            get
            {

                return resizeScaleHeight;
            }

            set
            {
                resizeScaleHeight = value;
                OnPropertyChanged( "ResizeScaleHeight" );
            }
        }

        double resizeScaleHeight;

        public IP2ViewModel.IP2RESIZEPARAMS ResizeParams
        {
            get
            {

                return resizeParams;
            }

            set
            {
                resizeParams = value;
                OnPropertyChanged( "ResizeParams" );
            }
        }

        IP2ViewModel.IP2RESIZEPARAMS resizeParams;

        /// <summary>
        /// Written into the downsample line by its enum member name through ToString.
        /// </summary>
        public IP2ViewModel.IP2INTERPOLATIONS ResizeInterpolation
        {
            get
            {

                return resizeInterpolation;
            }

            set
            {
                resizeInterpolation = value;
                OnPropertyChanged( "ResizeInterpolation" );
            }
        }

        IP2ViewModel.IP2INTERPOLATIONS resizeInterpolation;

        /// <summary>
        /// Percentage divided by 100 and written with en-US formatting, so 75 gives 0.75.
        /// </summary>
        public double RedEyesIntensity
        {
            get
            {

                return redEyesIntensity;
            }

            set
            {
                redEyesIntensity = value;
                OnPropertyChanged( "RedEyesIntensity" );
            }
        }

        double redEyesIntensity;

        public bool RedEyesUndoIsEnabled
        {
            get
            {

                return redEyesUndoIsEnabled;
            }

            set
            {
                redEyesUndoIsEnabled = value;
                OnPropertyChanged( "RedEyesUndoIsEnabled" );
            }
        }

        bool redEyesUndoIsEnabled;

        public int RedEyesBorderWidth
        {
            get
            {

                return redEyesBorderWidth;
            }

            set
            {
                redEyesBorderWidth = value;
                OnPropertyChanged( "RedEyesBorderWidth" );
            }
        }

        int redEyesBorderWidth;

        public bool RedEyesIsEnabled
        {
            get
            {

                return redEyesIsEnabled;
            }

            set
            {
                redEyesIsEnabled = value;
                OnPropertyChanged( "RedEyesIsEnabled" );
            }
        }

        bool redEyesIsEnabled;

        /// <summary>
        /// BuildXmlString reads Count whenever RedEyesIsEnabled is set, so the list must be
        /// assigned before that flag is turned on; an empty list writes the command with no
        /// regions.
        /// </summary>
        public IList<RedEyeArea> RedEyesValues
        {
            get
            {

                return redEyesValues;
            }

            set
            {
                redEyesValues = value;
                OnPropertyChanged( "RedEyesValues" );
            }
        }

        IList<RedEyeArea> redEyesValues;

        public bool CutIsEnabled
        {
            get
            {

                return cutIsEnabled;
            }

            set
            {
                cutIsEnabled = value;

                // cutIsEnabled is already false here, so the run caused by each of the four
                // coordinate sets below builds a job without a cut line; that makes four runs
                // before the notification for CutIsEnabled itself.
                if( !cutIsEnabled )
                {
                    CutX = 0;
                    CutY = 0;
                    CutWidth = 0;
                    CutHeight = 0;
                }

                OnPropertyChanged( "CutIsEnabled" );
            }
        }

        bool cutIsEnabled;

        public int CutX
        {
            get
            {

                return cutX;
            }

            set
            {
                cutX = value;
                OnPropertyChanged( "CutX" );
            }
        }

        int cutX;

        public int CutY
        {
            get
            {

                return cutY;
            }

            set
            {
                cutY = value;
                OnPropertyChanged( "CutY" );
            }
        }

        int cutY;

        public int CutWidth
        {
            get
            {

                return cutWidth;
            }

            set
            {
                cutWidth = value;
                OnPropertyChanged( "CutWidth" );
            }
        }

        int cutWidth;

        public int CutHeight
        {
            get
            {

                return cutHeight;
            }

            set
            {
                cutHeight = value;
                OnPropertyChanged( "CutHeight" );
            }
        }

        int cutHeight;

        public bool RotateIsEnabled
        {
            get
            {

                return rotateIsEnabled;
            }

            set
            {
                rotateIsEnabled = value;
                OnPropertyChanged( "RotateIsEnabled" );
            }
        }

        bool rotateIsEnabled;

        public int RotateValue
        {
            get
            {

                return rotateValue;
            }

            set
            {
                rotateValue = value;
                OnPropertyChanged( "RotateValue" );
            }
        }

        int rotateValue;

        public bool IsAnalogEffectEnabled
        {
            get
            {

                return isAnalogEffectEnabled;
            }

            set
            {
                isAnalogEffectEnabled = value;
                OnPropertyChanged( "IsAnalogEffectEnabled" );
            }
        }

        bool isAnalogEffectEnabled;

        public ObservableCollection<EffectItem> AnalogEffects
        {
            get
            {

                return analogEffects;
            }

            set
            {
                analogEffects = value;
                OnPropertyChanged( "AnalogEffects" );
            }
        }

        ObservableCollection<EffectItem> analogEffects;

        public EffectItem SelectedAnalogEffect
        {
            get
            {

                return selectedAnalogEffect;
            }

            set
            {
                selectedAnalogEffect = value;
                OnPropertyChanged( "SelectedAnalogEffect" );
            }
        }

        EffectItem selectedAnalogEffect;

        public bool IsBlackWhiteEffectEnabled
        {
            get
            {

                return isBlackWhiteEffectEnabled;
            }

            set
            {
                isBlackWhiteEffectEnabled = value;
                OnPropertyChanged( "IsBlackWhiteEffectEnabled" );
            }
        }

        bool isBlackWhiteEffectEnabled;

        public ObservableCollection<EffectItem> BlackWhiteEffects
        {
            get
            {

                return blackWhiteEffects;
            }

            set
            {
                blackWhiteEffects = value;
                OnPropertyChanged( "BlackWhiteEffects" );
            }
        }

        ObservableCollection<EffectItem> blackWhiteEffects;

        public EffectItem SelectedBlackWhiteEffect
        {
            get
            {

                return selectedBlackWhiteEffect;
            }

            set
            {
                selectedBlackWhiteEffect = value;
                OnPropertyChanged( "SelectedBlackWhiteEffect" );
            }
        }

        EffectItem selectedBlackWhiteEffect;


        public bool IsDistortionEffectEnabled
        {
            get
            {

                return isDistortionEffectEnabled;
            }

            set
            {
                isDistortionEffectEnabled = value;
                OnPropertyChanged( "IsDistortionEffectEnabled" );
            }
        }

        bool isDistortionEffectEnabled;

        public ObservableCollection<EffectItem> DistortionEffects
        {
            get
            {

                return distortionEffects;
            }

            set
            {
                distortionEffects = value;
                OnPropertyChanged( "DistortionEffects" );
            }
        }

        ObservableCollection<EffectItem> distortionEffects;

        public EffectItem SelectedDistortionEffect
        {
            get
            {

                return selectedDistortionEffect;
            }

            set
            {
                selectedDistortionEffect = value;
                OnPropertyChanged( "SelectedDistortionEffect" );
            }
        }

        EffectItem selectedDistortionEffect;


        double distortionEffectIntensity;

        public double DistortionEffectIntensity
        {
            get
            {

                return distortionEffectIntensity;
            }

            set
            {
                distortionEffectIntensity = value;
                OnPropertyChanged( "DistortionEffectIntensity" );
            }
        }

        public bool BordersIsEnabled
        {
            get
            {

                return bordersIsEnabled;
            }

            set
            {
                bordersIsEnabled = value;
                OnPropertyChanged( "BordersIsEnabled" );
            }
        }

        bool bordersIsEnabled;

        public ObservableCollection<EffectItem> Borders
        {
            get
            {

                return borders;
            }

            set
            {
                borders = value;
                OnPropertyChanged( "Borders" );
            }
        }

        ObservableCollection<EffectItem> borders;

        public EffectItem SelectedBorder
        {
            get
            {

                return selectedBorder;
            }

            set
            {
                selectedBorder = value;
                OnPropertyChanged( "SelectedBorder" );
            }
        }

        EffectItem selectedBorder;

        public ICommand RepairCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance; the other commands below follow the same pattern.
                if( repairCommand == null )
                {
                    repairCommand = new RelayCommand( RepairExecute, CanRepairExecute );
                }

                return repairCommand;
            }
        }

        void RepairExecute( object parameter )
        {
        }

        ICommand repairCommand;

        bool CanRepairExecute( object parameter )
        {
            return true;
        }

        public ICommand AutoRepairCommand
        {
            get
            {
                if( autoRepairCommand == null )
                {
                    autoRepairCommand = new RelayCommand( AutoRepairExecute, CanAutoRepairExecute );
                }

                return autoRepairCommand;
            }
        }

        void AutoRepairExecute( object parameter )
        {
        }

        ICommand autoRepairCommand;

        bool CanAutoRepairExecute( object parameter )
        {
            return true;
        }

        public ICommand ExecuteAllJobsCommand
        {
            get
            {
                if( executeAllJobsCommand == null )
                {
                    executeAllJobsCommand = new RelayCommand( ExecuteAllJobsExecute, CanExecuteAllJobsExecute );
                }

                return executeAllJobsCommand;
            }
        }

        void ExecuteAllJobsExecute( object parameter )
        {
        }

        ICommand executeAllJobsCommand;

        bool CanExecuteAllJobsExecute( object parameter )
        {
            return true;
        }

        public ICommand RotateLeftCommand
        {
            get
            {
                if( rotateLeftCommand == null )
                {
                    rotateLeftCommand = new RelayCommand( RotateLeftExecute, CanRotateLeftExecute );
                }

                return rotateLeftCommand;
            }
        }

        /// <summary>
        /// Adds 90 and turns any result of 360 or more into 0, so from 270 the next value is 0.
        /// Setting RotateValue reruns the job.
        /// </summary>
        void RotateLeftExecute( object parameter )
        {
            int rotation = RotateValue;

            rotation += 90;

            if( rotation >= 360 )
            {
                rotation = 0;
            }

            RotateValue = rotation;
        }

        /// <summary>
        /// Both rotate commands report themselves available only while RotateIsEnabled is set.
        /// </summary>
        bool CanRotateLeftExecute( object parameter )
        {
            return this.RotateIsEnabled;
        }

        ICommand rotateLeftCommand;

        public ICommand RotateRightCommand
        {
            get
            {
                if( rotateRightCommand == null )
                {
                    rotateRightCommand = new RelayCommand( RotateRightExecute, CanRotateRightExecute );
                }

                return rotateRightCommand;
            }
        }

        /// <summary>
        /// Subtracts 90 and adds 360 when the result goes below zero, so from 0 the next value is
        /// 270.
        /// </summary>
        void RotateRightExecute( object parameter )
        {
            int rotation = RotateValue;

            rotation -= 90;

            if( rotation < 0 )
            {
                rotation += 360;
            }

            RotateValue = rotation;
        }

        bool CanRotateRightExecute( object parameter )
        {
            return this.RotateIsEnabled;
        }

        ICommand rotateRightCommand;

        /// <summary>
        /// Writes rotate before cut, each led by a newline, and unlike BuildXmlString writes rotate
        /// even for 0. Rotation 90 with cut 10 20 300 200 gives a newline, rotate 90, a newline,
        /// then cut 10 20 300 200.
        /// </summary>
        public string BuildTransformString()
        {
            string transform = "";

            if( RotateIsEnabled )
            {
                transform = $"{transform}\nrotate { RotateValue }";
            }

            if( CutIsEnabled )
            {
                transform = $"{transform}\ncut { CutX } { CutY } { CutWidth } { CutHeight }";
            }

            return transform;
        }

        /// <summary>
        /// Appends commands one step at a time, so the order of the blocks below is the order of
        /// the commands in the text. Every built-in command starts with a newline, so the result
        /// starts with one unless it is empty. Steps whose flags are off add nothing, and with
        /// every flag off the result is an empty string.
        /// </summary>
        public string BuildXmlString( bool geometryOnly = false )
        {
            string job = "";

            // Numbers formatted with this always get a dot as decimal separator; the artifact and
            // optimize numbers below use the current culture instead and swap a comma for a dot
            // afterwards.
            NumberFormatInfo numberFormat = CultureInfo.GetCultureInfo( "en-US" ).NumberFormat;

            if( RepairIsEnabled && !geometryOnly )
            {
                // Starting values; strength stays 0 unless ArtefactsIsEnabled is set, and a zero
                // strength writes no artifact-removal line.
                double strength = 0d;
                double kernel = 7d;
                double blending = 0.8;

                if( ArtefactsIsEnabled )
                {
                    strength = ArtefactsValue * 0.5;
                    blending = ArtefactsBlendingIntensity / 100d;

                    if( strength > 50d )
                    {
                        strength = 50d;
                    }

                    // Together with the checks below this keeps the kernel between 3 and 51 and
                    // odd; the starting 7 already meets all of these rules and stays 7.
                    if( kernel > 51d )
                    {
                        kernel = 51d;
                    }
                }

                if( kernel < 3d )
                {
                    kernel = 3d;
                }

                kernel = kernel < 1d ? 1d : kernel;

                // An even kernel is raised by one, so 8 would become 9.
                if( kernel % 2d == 0d )
                {
                    kernel = kernel + 1d;
                }

                // With ArtefactsValue 30 and ArtefactsBlendingIntensity 60 this writes
                // artifactremoval 15 0.6 7: strength first, then blending, then kernel.
                if( strength > 0d && ArtefactsIsEnabled )
                {
                    // ToString uses the current culture; replacing the comma turns a
                    // culture-formatted 7,5 into 7.5.
                    String strengthText = strength.ToString();

                    if( strengthText.Contains( "," ) )
                    {
                        strengthText = strengthText.Replace( ",", "." );
                    }

                    String kernelText = kernel.ToString();

                    if( kernelText.Contains( "," ) )
                    {
                        kernelText = kernelText.Replace( ",", "." );
                    }

                    String blendingText = blending.ToString();

                    if( blendingText.Contains( "," ) )
                    {
                        blendingText = blendingText.Replace( ",", "." );
                    }

                    job = $"{job}\nartifactremoval { strengthText } { blendingText } { kernelText }";
                }
            }

            if( OptimizeIsEnabled && !geometryOnly )
            {
                double optimizeLevel;
                String autoColorText;

                // With AutoColorIsEnabled the autocolor argument is the word auto; otherwise it is
                // ColorValue scaled by 0.01.
                if( AutoColorIsEnabled )
                {
                    autoColorText = "auto";
                }
                else
                {
                    double colorFactor = ColorValue * 0.01;
                    String colorText = colorFactor.ToString();

                    if( colorText.Contains( "," ) )
                    {
                        colorText = colorText.Replace( ",", "." );
                    }

                    autoColorText = colorText;
                }

                // With AutoOptimizeIsEnabled the level is fixed at 1 and OptimizeValue is ignored.
                if( AutoOptimizeIsEnabled )
                {
                    optimizeLevel = 1d;
                }
                else
                {
                    optimizeLevel = OptimizeValue / 100.0;
                }

                // Strength is the level capped at 1: a level of 1.5 gives 1 and a level of 0.4
                // gives 0.4.
                String strengthText = Math.Min( optimizeLevel, 1d ).ToString();

                if( strengthText.Contains( "," ) )
                {
                    strengthText = strengthText.Replace( ",", "." );
                }

                // Mutates optimizeLevel after strengthText has been built, so the order of these two
                // steps matters.
                optimizeLevel = Math.Max( optimizeLevel, 1d );

                // Level is the optimize level after raising it to at least 1, so 0.4 becomes 1
                // while 1.5 stays 1.5.
                String levelText = optimizeLevel.ToString();

                if( levelText.Contains( "," ) )
                {
                    levelText = levelText.Replace( ",", "." );
                }

                // Level comes before strength: OptimizeValue 40 gives 1 0.4 and OptimizeValue 150
                // gives 1.5 1.
                String optimizeText = $"{ levelText } { strengthText }";

                job = $"{job}\noptimize { optimizeText }\nautocolor { autoColorText }";

                if( HDRIsEnabled == true )
                {
                    job = $"{job}\noptimize { optimizeText }\nautocolor { autoColorText }";
                }
            }

            if( RedEyesIsEnabled == true && !geometryOnly )
            {
                // All regions are appended to this same line, separated by spaces. Intensity 50,
                // border 3 and one region at 100.7, 80.2 with radii 10 and 12 give redeyereduction
                // 0.5 3 100 80 10 12.
                job = $"{job}\nredeyereduction { ( RedEyesIntensity / 100.0 ).ToString( numberFormat ) } { RedEyesBorderWidth }";

                for( int i = 0; i < RedEyesValues.Count; i++ )
                {
                    job = $"{job} { (int)RedEyesValues[i].X } { (int)RedEyesValues[i].Y } { (int)RedEyesValues[i].RadiusX } { (int)RedEyesValues[i].RadiusY }";
                }
            }

            if( TiltShiftIsTechnicalEnabled == true && !geometryOnly )
            {
                // Blur radius 2.5, border size 20 and rectangle 0, 100, 640, 200 give
                // tiltshifttechnical 2.5 0.2 0 100 640 200.
                job = $"{job}\ntiltshifttechnical { TiltShiftBlurRadius.ToString( numberFormat ) } { ( TiltShiftBorderSize / 100.0 ).ToString( numberFormat ) } { TiltShiftX } { TiltShiftY } { TiltShiftWidth } { TiltShiftHeight }";
            }

            if( NegativeIsEnabled && InvertNegativeIsEnabled && !geometryOnly )
            {
                job = $"{job}\nnegative";
            }

            // Not filtered by geometryOnly, so the cut is part of the geometry-only text too.
            if( CutIsEnabled )
            {
                job = $"{job}\ncut { CutX } { CutY } { CutWidth } { CutHeight }";
            }

            // Needs both resize flags. Height is written before width: PIXEL with height 600 and
            // width 800 writes 600 800, and percentages 50 and 25 write 0.5 0.25, followed by the
            // interpolation name.
            if( IsResizeEnabled && ResizeTechnicalIsEnabled )
            {
                String interpolation = this.ResizeInterpolation.ToString();

                if( ResizeParams == IP2ViewModel.IP2RESIZEPARAMS.PIXEL )
                {
                    job = $"{job}\ndownsample { (int)this.ResizeScaleHeight } { (int)this.ResizeScaleWidth } { interpolation }";
                }
                else
                {
                    double heightFactor = this.ResizeScaleHeight / 100.0;
                    double widthFactor = this.ResizeScaleWidth / 100.0;

                    job = $"{job}\ndownsample { heightFactor.ToString( numberFormat ) } { widthFactor.ToString( numberFormat ) } { interpolation }";
                }
            }

            // A rotation of 0 writes no line here, while BuildTransformString writes rotate 0.
            if( RotateIsEnabled && RotateValue != 0 )
            {
                job = $"{job}\nrotate { RotateValue }";
            }

            if( IsBlackWhiteEffectEnabled == true )
            {
                if( this.SelectedBlackWhiteEffect != null && !geometryOnly )
                {
                    // The effect command is appended as it stands with no separator added, unlike
                    // the built-in steps that each start with a newline.
                    job = $"{job}{ this.SelectedBlackWhiteEffect.EffectCommand }";
                }
            }

            if( IsAnalogEffectEnabled == true )
            {
                if( this.SelectedAnalogEffect != null && !geometryOnly )
                {
                    job = $"{job}{ this.SelectedAnalogEffect.EffectCommand }";
                }
            }

            if( IsDistortionEffectEnabled == true )
            {
                if( this.SelectedDistortionEffect != null && !geometryOnly )
                {
                    job = $"{job}{ this.SelectedDistortionEffect.EffectCommand }";
                }
            }

            if( BordersIsEnabled == true )
            {
                if( this.SelectedBorder != null && !geometryOnly )
                {
                    job = $"{job}{ this.SelectedBorder.EffectCommand }";
                }
            }

            // The finished text is traced at Verbose level with event id 2 before it is returned.
            AppHelper.Instance.Tracer.TraceData( TraceEventType.Verbose, 2, job );

            return job;

        }


        /// <summary>
        /// Writes the four fields without notifications and then sets CutIsEnabled, so the whole
        /// rectangle reaches the job in one rebuild and run instead of one per coordinate. Because
        /// that setter does not compare values, this also reruns the job when the cut was already
        /// enabled.
        /// </summary>
        public void SetCut( int x, int y, int width, int height )
        {
            cutX = x;
            cutY = y;
            cutWidth = width;
            cutHeight = height;
            CutIsEnabled = true;
        }

        /// <summary>
        /// Runs the full job on the current image's preview. The geometry reaches the original
        /// image by one path only: the main view model's StartTransformationOriginal after a
        /// rotation.
        /// </summary>
        public void ProcessCurrentImage()
        {
            // CurrentImage is read at call time and passed together with a fresh build of the full
            // job text.
            imagesViewModel.ApplyProfile( imagesViewModel.CurrentImage, BuildXmlString( false ) );
        }
    }
}
