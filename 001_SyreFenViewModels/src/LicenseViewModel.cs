/*
 * Bindable license entry for a list: each setter stores its value and raises a change
 * notification, Name translates the key it is given through TranslationManager, and Position
 * drives IsEven for alternating rows. Two lazily built commands open BuyLink or InfoLink in the
 * default browser. Both their enablement and their action go through TryGetWebUri, so only
 * absolute http or https links are launched. Before buying, language placeholders in BuyLink are
 * filled from the current language.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;
using Ralbevel.Mvvm;
using Ralbevel.Localization;

namespace SyreFen.ViewModels
{
    public class LicenseViewModel : ViewModelBase
    {
        string _id;
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                base.OnPropertyChanged("Id");
            }
        }

        string _price;
        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                base.OnPropertyChanged("Price");
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The stored value is the translation, not the key passed in, so reading Name back
                // gives translated text.
                _name = TranslationManager.Instance.GetString(value);
                base.OnPropertyChanged("Name");
            }
        }

        bool _bought;
        public bool Bought
        {
            get
            {
                return _bought;
            }
            set
            {
                _bought = value;
                base.OnPropertyChanged("Bought");
            }
        }

        string _buyLink;
        public string BuyLink
        {
            get
            {
                return _buyLink;
            }
            set
            {
                _buyLink = value;
                base.OnPropertyChanged("BuyLink");
            }
        }

        string _infoLink;
        public string InfoLink
        {
            get
            {
                return _infoLink;
            }
            set
            {
                _infoLink = value;
                base.OnPropertyChanged("InfoLink");
                // InfoExists derives from InfoLink, so it is re-announced together with it.
                base.OnPropertyChanged("InfoExists");
            }
        }

        /// <summary>
        /// True when InfoLink passes TryGetWebUri; the setter ignores its value and only re-raises
        /// the notification.
        /// </summary>
        public bool InfoExists
        {
            get
            {
                Uri uri;
                return TryGetWebUri(InfoLink, out uri);
            }
            set
            {
                base.OnPropertyChanged("InfoExists");
            }
        }

        bool _visibility;
        public bool Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
                base.OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        /// The default constructor treats the item as the first row at position 0. The other
        /// constructor marks position 0 as first and takes the last-item flag from the caller.
        /// </summary>
        public LicenseViewModel()
            : base()
        {
            Position = 0;
            IsFirstItem = true;
            IsLastItem = false;
        }

        public LicenseViewModel(int position, bool lastItem = false)
        {
            Position = position;
            IsFirstItem = (position == 0);
            IsLastItem = lastItem;
        }

        int _position;
        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
                base.OnPropertyChanged("Position");
                // IsEven derives from Position. Example: position 3 gives 3 % 2 = 1, so IsEven is
                // false.
                base.OnPropertyChanged("IsEven");
            }
        }

        public bool IsEven
        {
            get
            {
                return Position % 2 == 0;
            }
            // The assigned value is ignored; the setter only re-raises the notification.
            set
            {
                base.OnPropertyChanged("IsEven");
            }
        }

        bool _isFirstItem;
        public bool IsFirstItem
        {
            get
            {
                return _isFirstItem;
            }
            set
            {
                _isFirstItem = value;
                base.OnPropertyChanged("IsFirstItem");
            }
        }

        bool _isLastItem;
        public bool IsLastItem
        {
            get
            {
                return _isLastItem;
            }
            set
            {
                _isLastItem = value;
                base.OnPropertyChanged("IsLastItem");
            }
        }

        ICommand _buyCommand = null;
        public virtual ICommand BuyCommand
        {
            get
            {
                // Built once on first read and cached; enablement follows whether BuyLink is a web
                // URI.
                if (_buyCommand == null)
                    _buyCommand = new RelayCommand(
                        ExecuteBuyCommand,
                        CanExecuteBuyCommand);
                return _buyCommand;
            }
        }

        void ExecuteBuyCommand(object parameter)
        {
            // Each bracketed token is replaced with a property of the current language. The L and
            // U variants are separate tokens because the closing bracket follows the suffix, so
            // the order of replacements does not matter. Example: for culture de-DE,
            // "[CultureInfoL]" becomes "de-de" and "[TwoLetterISOLanguageNameU]" becomes "DE".
            // BuyLink itself is overwritten, so the tokens are gone after the first run and later
            // runs keep that language's values.
            BuyLink = BuyLink.Replace("[CultureInfo]", TranslationManager.Instance.CurrentLanguage.ToString());
            BuyLink = BuyLink.Replace("[CultureInfoL]", TranslationManager.Instance.CurrentLanguage.ToString().ToLower());
            BuyLink = BuyLink.Replace("[CultureInfoU]", TranslationManager.Instance.CurrentLanguage.ToString().ToUpper());
            BuyLink = BuyLink.Replace("[ThreeLetterISOLanguageName]", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName);
            BuyLink = BuyLink.Replace("[ThreeLetterISOLanguageNameL]", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToLower());
            BuyLink = BuyLink.Replace("[ThreeLetterISOLanguageNameU]", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToUpper());
            BuyLink = BuyLink.Replace("[TwoLetterISOLanguageName]", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName);
            BuyLink = BuyLink.Replace("[TwoLetterISOLanguageNameL]", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToLower());
            BuyLink = BuyLink.Replace("[TwoLetterISOLanguageNameU]", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToUpper());
            BuyLink = BuyLink.Replace("[LCID]", TranslationManager.Instance.CurrentLanguage.LCID.ToString());
            Uri uri;
            // Only a link that still parses as http or https after substitution is passed to
            // Process.Start.
            if (TryGetWebUri(BuyLink, out uri))
                Process.Start(uri.AbsoluteUri);
        }

        private bool CanExecuteBuyCommand(object parameter)
        {
            Uri uri;
            return TryGetWebUri(BuyLink, out uri);
        }

        private static bool TryGetWebUri(string link, out Uri uri)
        {
            uri = null;
            if (String.IsNullOrWhiteSpace(link))
                return false;
            string candidate = link.Trim();
            if (candidate.StartsWith("www", StringComparison.OrdinalIgnoreCase))
                candidate = "http://" + candidate;
            return Uri.TryCreate(candidate, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        ICommand _infoCommand = null;
        public virtual ICommand InfoCommand
        {
            get
            {
                // Built once and cached, like BuyCommand, with enablement tied to InfoLink.
                if (_infoCommand == null)
                    _infoCommand = new RelayCommand(
                        ExecuteInfoCommand,
                        CanExecuteInfoCommand);
                return _infoCommand;
            }
        }

        void ExecuteInfoCommand(object parameter)
        {
            Uri uri;
            // InfoLink is opened as stored; unlike BuyLink, no language placeholders are
            // substituted.
            if (TryGetWebUri(InfoLink, out uri))
                Process.Start(uri.AbsoluteUri);
        }

        private bool CanExecuteInfoCommand(object parameter)
        {
            Uri uri;
            return TryGetWebUri(InfoLink, out uri);
        }
    }
}
