/*
 * Holds view-level visibility settings for the header logo and the messages area, both set to
 * Visible on construction, and registers the first instance as the shared Instance. Both are plain
 * auto-properties, so later changes raise no notification.
 */
using System.Windows;
using Ralbevel.ApplicationUtils;
using Ralbevel.Mvvm;
using Ralbevel.Localization;

namespace SyreFen.ViewModels
{
    [Locator("SyreFenViewModel")]
    public class SyreFenViewModel : ViewModelBase
    {
        public Visibility HeaderLogoVisibility
        {
            get;
            set;
        }

        public Visibility MessagesVisibility
        {
            get;
            set;
        }

        private static volatile SyreFenViewModel _SyreFenViewModel = null;
        private static object m_lock = new object();
        public static SyreFenViewModel Instance
        {
            get
            {
                // When the field is null, a new instance is built under the lock; its constructor
                // already claims the slot, so the assignment keeps that same object.
                if (_SyreFenViewModel == null)
                {
                    lock (m_lock)
                    {
                        _SyreFenViewModel = new SyreFenViewModel();
                    }
                }

                return SyreFenViewModel._SyreFenViewModel;
            }
        }

        public SyreFenViewModel()
            : base()
        {
            if (_SyreFenViewModel == null)
            {
                _SyreFenViewModel = this;
            }
            this.HeaderLogoVisibility = Visibility.Visible;
            this.MessagesVisibility = Visibility.Visible;
        }
    }
}
