/*
 * Loads the license price list and purchase details behind a buy-now view and exposes them as
 * bindable, currency-aware properties. LoadData picks one source of license XML: a URL from an
 * entry-assembly attribute (with an encrypted local file as fallback), the OnLoadData delegate, or
 * RegSys4. It parses that XML into per-currency-symbol dictionaries of regular and discount prices
 * and into inherited fields such as BuyLink, Id and Name. The price getters then pick an entry by
 * the current language's currency symbol, falling back to the "€" entry and finally to the plain
 * price field. The first instance built becomes the shared Instance, loads data once and
 * re-announces Price whenever the language changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Currency;
using Ralbevel.Localization;
using Ralbevel.Mvvm;
using Ralbevel.Registration.RegSys4;

namespace SyreFen.ViewModels
{
    [Locator("BuyNowViewModel")]
    public class BuyNowViewModel : LicenseViewModel
    {
        /// <summary>
        /// Backing value for this class's Price, returned only while both price dictionaries are
        /// empty; this Price hides the inherited one, so setting it here leaves the base field
        /// untouched.
        /// </summary>
        string _price;

        /// <summary>
        /// Delegate to call for loading from external data.
        /// </summary>
        public LoadDataDelegate OnLoadData { private get; set; }

        /// <summary>
        /// Shared instance; volatile so a thread reading Instance sees a reference written by
        /// another thread.
        /// </summary>
        private static volatile BuyNowViewModel _BuyNowViewModel = null;
        private static object m_lock = new object();
        public static BuyNowViewModel Instance
        {
            get
            {
                // When the field is null, a new object is built under the lock; its constructor
                // already stores itself in the field, so the assignment keeps that same object. A
                // non-null field is returned without locking.
                if (_BuyNowViewModel == null)
                {
                    lock (m_lock)
                    {
                        _BuyNowViewModel = new BuyNowViewModel();
                    }
                }

                return BuyNowViewModel._BuyNowViewModel;
            }
        }

        /// <summary>
        /// Regular prices keyed by currency symbol, each value a display string that contains that
        /// symbol; filled from the overview section and added to by a teaser section.
        /// </summary>
        Dictionary<string, string> _prices = new Dictionary<string, string>();
        /// <summary>
        /// Discount prices from an offer section, in the same key and value form; when this
        /// dictionary is non-empty it takes priority in Price.
        /// </summary>
        Dictionary<string, string> _discountPrices = new Dictionary<string, string>();

        public BuyNowViewModel()
            : base()
        {
            // Only the first instance built claims the static slot, loads data and subscribes to
            // language changes; later instances keep empty dictionaries. OnLoadData is still null
            // at this point because property setters run only after the constructor, so the
            // delegate source is used only by a later LoadData call.
            if (_BuyNowViewModel == null)
            {
                _BuyNowViewModel = this;
                LoadData();
                TranslationManager.Instance.LanguageChanged += LanguageChanged;
            }
        }

        /// <summary>
        /// A language switch can change the currency symbol used as the lookup key, so Price
        /// bindings are told to re-read; OriginalPrice and DiscountPrice are not re-announced here.
        /// </summary>
        void LanguageChanged(object sender, EventArgs e)
        {
            base.OnPropertyChanged("Price");
        }

        public string Price
        {
            get
            {
                // Lookup order is discount prices, then regular prices, then _price. Within a
                // dictionary the current language's currency symbol is tried first, then the "€"
                // key; if neither exists, FirstOrDefault yields a default pair and the result is
                // null. Example: with symbol "$" and only "€" and "£" keys, the euro string is
                // returned.
                if (_discountPrices.Count > 0)
                {
                    if (_discountPrices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                        return _discountPrices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    else
                        return _discountPrices.Where(c => c.Key == "€").FirstOrDefault().Value;
                }
                else if (_prices.Count > 0)
                {
                    if (_prices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                        return _prices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    else
                        return _prices.Where(c => c.Key == "€").FirstOrDefault().Value;
                }
                return _price;
            }
            // The stored value shows only while both dictionaries are empty, but the change
            // notification is raised either way.
            set
            {
                _price = value;
                base.OnPropertyChanged("Price");
            }
        }

        public string OriginalPrice
        {
            get
            {
                // Same symbol-then-euro lookup as Price, but over regular prices only, so a
                // discount never affects this value.
                if (_prices.Count > 0)
                {
                    if (_prices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                        return _prices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    else
                        return _prices.Where(c => c.Key == "€").FirstOrDefault().Value;
                }
                return _price;
            }
        }

        public string DiscountPrice
        {
            get
            {
                // With no discount entries this falls back to _price, not to the regular price
                // dictionary.
                if (_discountPrices.Count > 0)
                {
                    if (_discountPrices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                        return _discountPrices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    else
                        return _discountPrices.Where(c => c.Key == "€").FirstOrDefault().Value;
                }
                return _price;
            }
        }

        public bool DiscountAvailable
        {
            get
            {
                // True once an offer section has added at least one discount price with a
                // non-blank symbol.
                return _discountPrices.Count > 0;
            }
        }

        /// <summary>
        /// Only one source is used, tried in a fixed order. The license-info URL attribute wins
        /// even when its URL is invalid or both download and cache fail. The OnLoadData delegate is
        /// consulted only when that attribute is absent. RegSys4 is used only when neither applies
        /// and the model is Version4 or Version45, which is the only branch the model argument
        /// affects.
        /// </summary>
        public void LoadData(BRALANIAMODEL bralaNiaModel = BRALANIAMODEL.BralaNiaModelUnkown)
        {
            string licenseInfoXML = "";
            RegSys4 regSys4 = null;
            if (bralaNiaModel ==
                BRALANIAMODEL.BralaNiaModelUnkown)
            {
                // An unknown model is replaced by the entry assembly's attribute value when one
                // exists; otherwise it stays unknown and the RegSys4 branch is skipped.
                var bralaNiaVersionAttribute = (AssemblyBralaNiaVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyBralaNiaVersionAttribute));
                if (bralaNiaVersionAttribute != null)
                    // Get value from Attribute
                    bralaNiaModel = bralaNiaVersionAttribute.BralaNiaVersion;
            }


            var assemblyLicenseInfoURL = (AssemblyLicenseInfoURL)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyLicenseInfoURL));
            if (assemblyLicenseInfoURL != null)
            {
                string licenseInfo = assemblyLicenseInfoURL.LicenseInfoURL;
                // An attribute with an invalid URL leaves licenseInfoXML empty, so nothing is
                // parsed and the current prices stay as they were.
                if (licenseInfo.IsValidUrl())
                {
                    //Download data from internet
                    try
                    {
                        using (WebClient webClient = new WebClient())
                        {
                            webClient.Encoding = Encoding.UTF8;
                            licenseInfoXML = webClient.DownloadString(licenseInfo);
                            // Only a non-blank download overwrites the encrypted file, so an empty
                            // response keeps the last stored copy.
                            if (!licenseInfoXML.IsNullOrWhiteSpace())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(Path.Combine(AppHelper.Instance.GetCommonProgramDataFolder(null, true), "service.dat")))
                                {
                                    streamWriter.Write(Encryption.EncryptString(licenseInfoXML, "ENCRYPTION_KEY_PLACEHOLDER"));
                                    streamWriter.Flush();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Download or write failures are only traced. If the download succeeded
                        // and only the file write failed, licenseInfoXML still holds the text and
                        // the file read below is skipped.
                        Trace.WriteLine(String.Format("Failed to download {0}: {1}",
                            licenseInfo, ex.Message), "Ralbevel.ViewModels.BuyNow");
                    }
                    // If internet not available, try to find local data (stored before)
                    if (licenseInfoXML.IsNullOrWhiteSpace())
                    {
                        // The read goes through CommonApplicationDataPath while the write above
                        // goes through GetCommonProgramDataFolder(null, true); both must point to
                        // the same folder for this fallback to find the file.
                        string fileName = Path.Combine(AppHelper.Instance.CommonApplicationDataPath, "service.dat");
                        try
                        {
                            if (File.Exists(fileName))
                            {
                                using (
                                    StreamReader streamReader =
                                        new StreamReader(fileName))
                                {
                                    string cryptoString = streamReader.ReadToEnd();
                                    if (!cryptoString.IsNullOrWhiteSpace())
                                    {
                                        licenseInfoXML = Encryption.DecryptString(
                                            cryptoString, "ENCRYPTION_KEY_PLACEHOLDER");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed read or decryption is traced and leaves licenseInfoXML
                            // empty, so no parsing follows.
                            Trace.WriteLine(String.Format("Failed to read {0}: {1}",
                                fileName, ex.Message), "Ralbevel.ViewModels.BuyNow");
                        }
                    }
                }
            }
            else if (OnLoadData != null)
            {
                // The delegate's result is used as is; a null or blank result skips parsing.
                licenseInfoXML = OnLoadData();
            }
            else if (bralaNiaModel ==
                     BRALANIAMODEL.BralaNiaModelVersion4 ||
                     bralaNiaModel ==
                     BRALANIAMODEL.BralaNiaModelVersion45)
            {
                regSys4 = RegSys4.Instance;
                try
                {
                    if (RegSys4.Instance != null)
                        licenseInfoXML = regSys4.GetAvailableLicenseInfoXML();
                }
                catch (Exception ex)
                {
                    // A RegSys4 failure is logged as critical and LoadData returns at once,
                    // keeping the prices and links loaded before.
                    AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.Message);
                    return;
                }
            }

            // Any exception while parsing is traced as an error and stops parsing, leaving
            // whatever was filled up to that point. This includes a malformed document and a
            // duplicate currency symbol rejected by Dictionary.Add.
            if (!licenseInfoXML.IsNullOrWhiteSpace())
            {
                try
                {
                    var licenseInfo = new XmlDocument();
                    licenseInfo.LoadXml(licenseInfoXML);

                    XmlNode section = licenseInfo.DocumentElement;

                    // Walks down first children from the root until it reaches an element named
                    // LICENSES_OVERVIEW or a node without children. If the name is never found,
                    // the leaf's empty child list makes the overview step below do nothing.
                    while (section.Name != "LICENSES_OVERVIEW" && section.HasChildNodes)
                        section = section.FirstChild;

                    XmlNodeList licenseOverview = section.ChildNodes;


                    string PriceEUR = String.Empty,
                           PriceCurrency = String.Empty,
                           DiscountCondition = String.Empty;

                    XmlNodeList xmlOffer;
                    // LICENSE_PRICE_EUR - LICENSE_PRICE_CurrencyCode //


                    XmlNode licensesOverview = licenseOverview.Item(0);
                    // Only the overview's first child is read for price nodes; its siblings are
                    // ignored. _prices is cleared only here, so regular prices are replaced only
                    // when such an entry exists.
                    if (licensesOverview != null)
                    {
                        xmlOffer = licensesOverview.ChildNodes;
                        _prices.Clear();
                        for (int i = 0; i < xmlOffer.Count; i++)
                        {
                            var licenseInfoNode = xmlOffer.Item(i);
                            if (licenseInfoNode.LocalName.StartsWith("LICENSE_PRICE_"))
                            {
                                // "LICENSE_PRICE_" is 14 characters long, so the remainder is the
                                // currency code: LICENSE_PRICE_USD gives "USD". Codes whose mapped
                                // symbol is blank are skipped.
                                string currencyCode = licenseInfoNode.LocalName.Substring(14);
                                string currencySymbol = CurrencyCodeMapper.GetSymbol(currencyCode);
                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    string value = licenseInfoNode.InnerText;
                                    // The symbol is appended after a space unless the text already
                                    // contains it. With symbol "$", "19.99" becomes "19.99 $",
                                    // while "$19.99" stays unchanged.
                                    if (!value.Contains(currencySymbol))
                                        value = String.Format("{0} {1}", value, currencySymbol);
                                    _prices.Add(currencySymbol, value);

                                    // PriceEUR keeps the raw node text, without any appended
                                    // symbol.
                                    if (currencyCode == "EUR")
                                        PriceEUR = licenseInfoNode.InnerText;
                                }
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_BUY_URL")
                            {
                                // Taken as is; a LICENSE_BUY_URL in a following offer or teaser
                                // section overwrites it.
                                BuyLink = licenseInfoNode.InnerText;
                            }
                        }
                    }
                    // The section after the overview decides the second pass. LICENSES_OFFER fills
                    // discount prices, LICENSES_TEASER fills teaser details, and any other
                    // sibling, or none, ends parsing.
                    section = section.NextSibling;
                    if (section != null && section.Name == "LICENSES_OFFER")
                    {
                        licensesOverview = section.ChildNodes.Item(0);
                        xmlOffer = licensesOverview.ChildNodes;
                        // Discount prices are cleared only when an offer section exists; without
                        // one, entries from an earlier LoadData remain.
                        _discountPrices.Clear();
                        for (int i = 0; i < xmlOffer.Count; i++)
                        {
                            var licenseInfoNode = xmlOffer.Item(i);
                            if (licenseInfoNode.LocalName.StartsWith("LICENSE_PRICE_"))
                            {
                                string currencyCode = licenseInfoNode.LocalName.Substring(14);
                                string currencySymbol = CurrencyCodeMapper.GetSymbol(currencyCode);
                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    string value = licenseInfoNode.InnerText;
                                    if (!value.Contains(currencySymbol))
                                        value = String.Format("{0} {1}", value, currencySymbol);
                                    _discountPrices.Add(currencySymbol, value);
                                }
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_BUY_URL")
                            {
                                BuyLink = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_OFFER_VISIBLE_CONDITION")
                            {
                                // Stored here but not evaluated; only the teaser branch passes a
                                // condition to RegSys4.
                                DiscountCondition = licenseInfoNode.InnerText;
                            }
                        }
                    }
                    else if (section != null && section.Name == "LICENSES_TEASER")
                    {
                        // Teaser prices are added to _prices on top of the overview prices without
                        // clearing, so a symbol present in both makes Add throw.
                        licensesOverview = section.ChildNodes.Item(0);
                        xmlOffer = licensesOverview.ChildNodes;
                        for (int i = 0; i < xmlOffer.Count; i++)
                        {
                            var licenseInfoNode = xmlOffer.Item(i);
                            if (licenseInfoNode.LocalName == "ID")
                            {
                                Id = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "NAME")
                            {
                                Name = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_INFO_URL")
                            {
                                InfoLink = licenseInfoNode.InnerText;
                            }
                            // This is a separate if, so ID, NAME and LICENSE_INFO_URL nodes are
                            // also tested against the chain below, which none of them match.
                            if (licenseInfoNode.LocalName.StartsWith("LICENSE_PRICE_"))
                            {
                                string currencyCode = licenseInfoNode.LocalName.Substring(14);
                                string currencySymbol = CurrencyCodeMapper.GetSymbol(currencyCode);
                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    string value = licenseInfoNode.InnerText;
                                    if (!value.Contains(currencySymbol))
                                        value = String.Format("{0} {1}", value, currencySymbol);
                                    _prices.Add(currencySymbol, value);
                                }
                            }
                            else if (licenseInfoNode.LocalName == "CURRENCY")
                            {
                                // CURRENCY turns a code into the matching node name: "USD" becomes
                                // "LICENSE_PRICE_USD", which the comparison below looks for.
                                PriceCurrency = "LICENSE_PRICE_" +  licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == PriceCurrency)
                            {
                                Price = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_PRICE_EUR")
                            {
                                PriceEUR = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_BUY_URL")
                            {
                                BuyLink = licenseInfoNode.InnerText;
                            }
                            else if (licenseInfoNode.LocalName == "LICENSE_TEASER_VISIBLE_CONDITION")
                            {
                                DiscountCondition = licenseInfoNode.InnerText;
                            }
                        }
                        // Name is rebuilt from Id as a resource key, and the Name setter
                        // translates it, so the text read from the NAME node is replaced. Id must
                        // already hold a value, from this document or an earlier load.
                        Name = "IDS_TXT_T0_LICENSE_NAME_" + Id.ToString();
                        // This reads this class's Price, which returns a dictionary entry whenever
                        // one exists. Only when that result is blank is the EUR text stored in
                        // _price.
                        if (String.IsNullOrWhiteSpace(Price))
                            Price = PriceEUR;
                        // regSys4 is non-null only when the data came from the RegSys4 branch, so
                        // Bought and Visibility are updated only for that source.
                        if (regSys4 != null)
                        {
                            // Set to true when RegSys4 reports the translated license name as
                            // available; it is never reset to false here.
                            if (regSys4.IsNamedLicenseAvailable(Name))
                                Bought = true;
                            // RegSys4 evaluates the teaser condition string, and its result
                            // becomes Visibility.
                            if (!String.IsNullOrWhiteSpace(DiscountCondition))
                                Visibility = regSys4.EvaluateCondition(DiscountCondition);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, ex.Message);
                }
            }
        }
   }


}
