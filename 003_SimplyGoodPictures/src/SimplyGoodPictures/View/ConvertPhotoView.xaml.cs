/*
 * Zoom and pan logic for a side-by-side view of an original image and its processed preview, both
 * shown at one shared scale. The zoom slider is the hub: mouse wheel, arrow keys, the typed
 * percentage box and window resizes all end up setting its value or range. Its value handler
 * applies the scale to both transforms and records an anchor point. After the next re-layout, the
 * scroll-changed handler uses that anchor to keep the same content under the cursor or the
 * viewport centre. Drags and scroll offsets are copied to both viewers so they stay aligned.
 */
using Ralbevel.Localization;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimplyGoodPictures.View
{
	public partial class ConvertPhotoView : UserControl
	{
		/// <summary>
		/// Zoom anchors in scroll-grid coordinates: _viewportCenterPoint holds the viewport centre
		/// for slider and typed zoom, _wheelMousePoint the cursor for wheel zoom, and
		/// _dragMousePoint the last drag position in viewer coordinates.
		/// </summary>
		private Point? _viewportCenterPoint;
		/// <summary>
		/// Holds the last drag position only between button-down and button-up; null means no pan
		/// is in progress.
		/// </summary>
		private Point? _dragMousePoint;
		/// <summary>
		/// Set just before a wheel zoom and cleared once the following extent change has used it,
		/// so it takes priority over the viewport centre only once.
		/// </summary>
		private Point? _wheelMousePoint;

		public ConvertPhotoView()
		{
			// Re-running the zoom reset reformats the percentage text with the new language's
			// number format.
			TranslationManager.Instance.LanguageChanged += (sender, e) => ResetZoomScale();

			InitializeComponent();
			pathTriangle.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Pushes the value to the job only on button release, so a drag produces one update
		/// instead of one per tick; the value is truncated to an int.
		/// </summary>
		private void SliderOptimizeValue_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Slider slider;
			var viewModel = (ViewModel.MainViewModel)DataContext;
			if (viewModel == null || (slider = (Slider)sender) == null)
				return;

			viewModel.JobViewModel.OptimizeValue = (int)slider.Value;
		}

		private void SliderOptimizeColorValue_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Slider slider;
			var viewModel = (ViewModel.MainViewModel)DataContext;
			if (viewModel == null || (slider = (Slider)sender) == null)
				return;

			viewModel.JobViewModel.ColorValue = (int)slider.Value;
		}

		private void SliderArtefactsValue_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Slider slider;
			var viewModel = (ViewModel.MainViewModel)DataContext;
			if (viewModel == null || (slider = (Slider)sender) == null)
				return;

			viewModel.JobViewModel.ArtefactsValue = (int)slider.Value;
		}

		private void SliderNoiseValue_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Slider slider;
			var viewModel = (ViewModel.MainViewModel)DataContext;
			if (viewModel == null || (slider = (Slider)sender) == null)
				return;

			viewModel.JobViewModel.NoiseValue = (int)slider.Value;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Only the optimize and color sliders are copied from the job before the zoom is
			// fitted.
			var viewModel = (ViewModel.MainViewModel)DataContext;
			if (viewModel != null)
			{
				SliderOptimizeValue.Value = viewModel.JobViewModel.OptimizeValue;
				SliderOptimizeColorValue.Value = viewModel.JobViewModel.ColorValue;
			}
			ResetZoomScale();
		}

		/// <summary>
		/// Either fits the image to the viewer or rescales the current zoom to the viewer's new
		/// size, then applies the result to both transforms and the percentage box.
		/// </summary>
		public void ResetZoomScale(bool newImage = false)
		{
			ViewModel.MainViewModel viewModel;
			double scale;
			// Minimum is 0 until a fit has been computed, for example while the viewer still has
			// zero size, so later calls keep retrying the fit.
			if (sliderScroll.Minimum == sliderScroll.Value || sliderScroll.Minimum == 0.0 || newImage)
			{
				if ((viewModel = (ViewModel.MainViewModel)DataContext) == null || viewModel.OriginalImage == null)
					return;
				// The fit scale is the smaller axis ratio. A 4000x2000 image in an 800x600 viewer
				// gives min(0.2, 0.3) = 0.2, so the range becomes 0.2 to 3.6.
				scale = Math.Min(scrollSplitOriginal.ActualWidth / viewModel.OriginalImage.Width, scrollSplitOriginal.ActualHeight / viewModel.OriginalImage.Height);
				sliderScroll.Minimum = scale;
				sliderScroll.Maximum = scale * 18.0;
				sliderScroll.Value = scale;
			}
			else
			{
				if (!(sliderScroll.Value > sliderScroll.Minimum))
					return;
				viewModel = (ViewModel.MainViewModel)DataContext;
				if (viewModel.OriginalImage == null)
					return;
				double widthScale = scrollSplitOriginal.ActualWidth / viewModel.OriginalImage.Width;
				double heightScale = scrollSplitOriginal.ActualHeight / viewModel.OriginalImage.Height;
				double fitScale = Math.Min(widthScale, heightScale);
				// Otherwise the zoom is kept relative to the new fit scale through Value /
				// Minimum, so a slider at its maximum stays at the maximum.
				double ratio = sliderScroll.Value / sliderScroll.Minimum;
				scale = fitScale * ratio;
				sliderScroll.Minimum = fitScale;
				sliderScroll.Maximum = fitScale * 18.0;
				sliderScroll.Value = scale;
			}
			// Setting the transforms directly matters when Value did not change, because
			// ValueChanged does not fire in that case.
			scaleTransformOriginal.ScaleX = scale;
			scaleTransformOriginal.ScaleY = scale;
			scaleTransformPreview.ScaleX = scale;
			scaleTransformPreview.ScaleY = scale;
			percentScrollValue.Text = (scaleTransformOriginal.ScaleX * 100.0).ToString("N2", TranslationManager.Instance.CurrentLanguage.NumberFormat) + "%";
		}

		private void PercentScrollValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Marks the input handled, which blocks it, whenever it contains a non-digit.
			// Separators and the % sign only come from the formatted text.
			e.Handled = new Regex("[^0-9]+").IsMatch(e.Text);
		}

		private void PercentScrollValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				string text = percentScrollValue.Text;
				// Both '.' and ',' are mapped to the current decimal separator. For example,
				// "150,00 %" becomes 150 and then a scale of 1.5, which is clamped to the slider
				// range.
				text = text.Replace(" ", "").Replace("%", "");
				string numberDecimalSeparator = TranslationManager.Instance.CurrentLanguage.NumberFormat.NumberDecimalSeparator;
				text = text.Replace(".", numberDecimalSeparator);
				text = text.Replace(",", numberDecimalSeparator);
				try
				{
					double scale = double.Parse(text, TranslationManager.Instance.CurrentLanguage.NumberFormat) / 100.0;
					if (scale > sliderScroll.Maximum)
						scale = sliderScroll.Maximum;
					else if (scale < sliderScroll.Minimum)
						scale = sliderScroll.Minimum;
					// Skips a result of zero, such as a typed 0 while no fit scale has set Minimum
					// above 0.
					if (scale > 0.0)
					{
						sliderScroll.Value = scale;
						scaleTransformOriginal.ScaleX = scale;
						scaleTransformOriginal.ScaleY = scale;
						scaleTransformPreview.ScaleX = scale;
						scaleTransformPreview.ScaleY = scale;
						percentScrollValue.Text = (scale * 100.0).ToString("N2", TranslationManager.Instance.CurrentLanguage.NumberFormat) + "%";
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private void sliderScroll_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			scaleTransformOriginal.ScaleX = e.NewValue;
			scaleTransformOriginal.ScaleY = e.NewValue;
			scaleTransformPreview.ScaleX = e.NewValue;
			scaleTransformPreview.ScaleY = e.NewValue;
			Point viewportCenter = new Point(scrollSplitOriginal.ViewportWidth / 2.0, scrollSplitOriginal.ViewportHeight / 2.0);
			// Records the scroll-grid point under the viewport centre. ScrollSplit_ScrollChanged
			// uses it after re-layout to keep that point centred for slider, key and typed zoom.
			_viewportCenterPoint = scrollSplitOriginal.TranslatePoint(viewportCenter, scrollGridOriginal);
			percentScrollValue.Text = (scaleTransformOriginal.ScaleX * 100.0).ToString("N2", TranslationManager.Instance.CurrentLanguage.NumberFormat) + "%";
		}

		private void ScrollSplit_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			ResetZoomScale();
		}

		private void ScrollSplitPreview_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			ResetZoomScale();
		}

		private void scrollSplitOriginal_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			ViewModel.MainViewModel viewModel;
			if ((viewModel = (ViewModel.MainViewModel)DataContext) == null || !viewModel.ImageIsLoaded)
				return;
			_wheelMousePoint = Mouse.GetPosition(scrollGridOriginal);
			// Each notch adds or removes one fit scale, so 0.2 steps to 0.4, then 0.6. The
			// slider's own range stops it at the minimum and maximum.
			if (e.Delta > 0)
				sliderScroll.Value += sliderScroll.Minimum;
			else if (e.Delta < 0)
				sliderScroll.Value -= sliderScroll.Minimum;
			// Handling the event stops the viewer from scrolling with the same wheel movement.
			e.Handled = true;
		}

		private void ScrollSplit_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Pure offset changes return here. This is also what stops the two viewers' scroll
			// events from re-triggering each other when offsets are copied across.
			if (e.ExtentHeightChange == 0.0 && e.ExtentWidthChange == 0.0)
				return;

			Point? pointBefore = null;
			Point? pointNow = null;
			if (_wheelMousePoint.HasValue)
			{
				pointBefore = _wheelMousePoint;
				pointNow = Mouse.GetPosition(scrollGridOriginal);
				_wheelMousePoint = null;
			}
			else if (_viewportCenterPoint.HasValue)
			{
				Point viewportCenter = new Point(scrollSplitOriginal.ViewportWidth / 2.0, scrollSplitOriginal.ViewportHeight / 2.0);
				pointBefore = _viewportCenterPoint;
				pointNow = scrollSplitOriginal.TranslatePoint(viewportCenter, scrollGridOriginal);
			}
			if (!pointBefore.HasValue)
				return;

			// The delta is how far the anchor drifted in grid units. Multiplying by extent/grid
			// size converts it to scroll pixels. At scale 2, a centre now at x 120 instead of 100
			// moves the offset back by 40.
			double deltaX = pointNow.Value.X - pointBefore.Value.X;
			double deltaY = pointNow.Value.Y - pointBefore.Value.Y;
			double extentScaleX = e.ExtentWidth / scrollGridOriginal.ActualWidth;
			double extentScaleY = e.ExtentHeight / scrollGridOriginal.ActualHeight;
			double horizontalOffset = scrollSplitOriginal.HorizontalOffset - deltaX * extentScaleX;
			double verticalOffset = scrollSplitOriginal.VerticalOffset - deltaY * extentScaleY;
			// Skips the scroll when a zero-sized grid or extent turns the division into NaN.
			if (double.IsNaN(horizontalOffset) || double.IsNaN(verticalOffset))
				return;

			scrollSplitOriginal.ScrollToHorizontalOffset(horizontalOffset);
			scrollSplitOriginal.ScrollToVerticalOffset(verticalOffset);
			scrollSplitPreview.ScrollToHorizontalOffset(horizontalOffset);
			scrollSplitPreview.ScrollToVerticalOffset(verticalOffset);
		}

		private void scrollSplitOriginal_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			scrollSplitOriginal.Cursor = Cursors.Arrow;
			scrollSplitPreview.Cursor = Cursors.Arrow;
			// Only the viewer that took capture at button-down is released. Clearing the drag
			// point then stops MouseMove from panning.
			if (scrollSplitOriginal.IsMouseCaptured)
				scrollSplitOriginal.ReleaseMouseCapture();
			if (scrollSplitPreview.IsMouseCaptured)
				scrollSplitPreview.ReleaseMouseCapture();
			_dragMousePoint = null;
		}

		private void scrollSplitOriginal_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Both positions are measured against the original viewer, and the drag point always
			// uses that one. This keeps MouseMove's deltas consistent whichever viewer captured
			// the mouse.
			Point originalPosition = e.GetPosition(scrollSplitOriginal);
			Point previewPosition = e.GetPosition(scrollSplitPreview);
			// The viewport bounds test leaves clicks on the scrollbars to the ScrollViewer.
			if (originalPosition.X <= scrollSplitOriginal.ViewportWidth && originalPosition.Y < scrollSplitOriginal.ViewportHeight)
			{
				scrollSplitOriginal.Cursor = Cursors.SizeAll;
				_dragMousePoint = originalPosition;
				// Capturing the mouse keeps MouseMove and button-up arriving even after the cursor
				// leaves the viewer.
				Mouse.Capture(scrollSplitOriginal);
			}
			else if (previewPosition.X <= scrollSplitPreview.ViewportWidth && previewPosition.Y < scrollSplitPreview.ViewportHeight)
			{
				scrollSplitPreview.Cursor = Cursors.SizeAll;
				_dragMousePoint = originalPosition;
				Mouse.Capture(scrollSplitPreview);
			}
		}

		private void scrollSplitOriginal_MouseMove(object sender, MouseEventArgs e)
		{
			if (_dragMousePoint.HasValue)
			{
				Point position = e.GetPosition(scrollSplitOriginal);
				// Deltas are taken from the previous move, not from the button-down point.
				// Subtracting them makes the content follow the cursor.
				double deltaX = position.X - _dragMousePoint.Value.X;
				double deltaY = position.Y - _dragMousePoint.Value.Y;
				_dragMousePoint = position;
				scrollSplitOriginal.ScrollToHorizontalOffset(scrollSplitOriginal.HorizontalOffset - deltaX);
				scrollSplitOriginal.ScrollToVerticalOffset(scrollSplitOriginal.VerticalOffset - deltaY);
				// The preview's target is computed from the original viewer's offset so the two
				// viewers stay aligned.
				scrollSplitPreview.ScrollToHorizontalOffset(scrollSplitOriginal.HorizontalOffset - deltaX);
				scrollSplitPreview.ScrollToVerticalOffset(scrollSplitOriginal.VerticalOffset - deltaY);
			}
		}

		private void scrollSplitPreview_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			scrollSplitOriginal_PreviewMouseWheel(sender, e);
		}

		private void scrollSplitPreview_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			ScrollSplit_ScrollChanged(sender, e);
		}

		private void scrollSplitPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			scrollSplitOriginal_MouseLeftButtonUp(sender, e);
		}

		private void scrollSplitPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			scrollSplitOriginal_MouseLeftButtonDown(sender, e);
		}

		private void scrollSplitPreview_MouseMove(object sender, MouseEventArgs e)
		{
			scrollSplitOriginal_MouseMove(sender, e);
		}

		private void sliderScroll_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Up)
			{
				// These keys step by one fit scale like the wheel. They leave no cursor anchor, so
				// zoom centres on the viewport.
				sliderScroll.Value += sliderScroll.Minimum;
			}
			else if (e.Key == Key.Down)
			{
				sliderScroll.Value -= sliderScroll.Minimum;
			}
		}

		private void percentScrollValue_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Replaces any unapplied typed text with the slider's value, but only once a fit scale
			// exists.
			if (sliderScroll.Minimum > 0.0)
			{
				percentScrollValue.Text = (sliderScroll.Value * 100.0).ToString("N2", TranslationManager.Instance.CurrentLanguage.NumberFormat) + "%";
			}
		}
	}
}
