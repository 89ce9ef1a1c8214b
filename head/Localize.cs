/*
 * Turns a language name into a CultureInfo and applies it to both formatting and UI-resource
 * culture.
 */
using System.Globalization;
using System.Threading;
using TeltaRel.Interface;

namespace TeltaRel.Head
{
    /// <summary>
    /// The head's ILocalize: appLang is a LanguageCultureEnum name such as "es".
    /// </summary>
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo(string appLang)
        {
            return new CultureInfo(appLang);
        }

        public void SetLocale(string appLang)
        {
            var culture = GetCurrentCultureInfo(appLang);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            // These reach threads started later that set no culture of their own; the two lines
            // above change only the calling thread.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
