/*
 * Declares culture lookup and locale setting, both keyed by an app language string.
 */
using System.Globalization;

namespace TeltaRel.Interface
{
    public interface ILocalize
    {
		CultureInfo GetCurrentCultureInfo(string appLang);
		void SetLocale(string appLang);
    }
}
