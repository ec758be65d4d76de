using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralbevel.Currency
{
    /// <summary>
    /// Maps ISO 4217 currency codes to the currency symbol the cultures use for them.
    /// </summary>
    public static class CurrencyCodeMapper
    {
        static Dictionary<string, string> symbols;

        /// <summary>
        /// The CurrencySymbol most cultures of the currency use (EUR gives "€", USD "$"); null for
        /// an unknown code.
        /// </summary>
        public static string GetSymbol(string isoCode)
        {
            if (String.IsNullOrWhiteSpace(isoCode))
                return null;
            if (symbols == null)
                symbols = BuildSymbols();
            string symbol;
            return symbols.TryGetValue(isoCode.Trim().ToUpperInvariant(), out symbol) ? symbol : null;
        }

        static Dictionary<string, string> BuildSymbols()
        {
            var uses = new List<KeyValuePair<string, string>>();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                try
                {
                    var region = new RegionInfo(culture.Name);
                    uses.Add(new KeyValuePair<string, string>(region.ISOCurrencySymbol, culture.NumberFormat.CurrencySymbol));
                }
                catch (ArgumentException)
                {
                }
            }
            return uses.GroupBy(use => use.Key)
                .ToDictionary(code => code.Key,
                    code => code.GroupBy(use => use.Value).OrderByDescending(symbol => symbol.Count()).First().Key);
        }
    }
}
