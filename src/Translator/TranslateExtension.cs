/*
 * Acts as a XAML markup extension that looks up a string by key in the AppResources resources, in
 * a culture chosen from the user's language on iOS and Android.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeltaRel.Enums;
using TeltaRel.Interface;
using TeltaRel.ServiceLoc;

namespace TeltaRel.Translator
{
	// You exclude the 'Extension' suffix when using in Xaml markup
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		/// <summary>
		/// Stays null on other platforms, and GetString then falls back to the current UI culture.
		/// </summary>
		private readonly CultureInfo ci;
		const string ResourceId = "TeltaRel.Resx.AppResources";

		public TranslateExtension()
		{
			if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
			{
				// Maps the numeric language to its culture-code name, so 3 gives "fr"; a value
				// with no matching member gives null.
				var  appLanguage = Enum.GetName(typeof(LanguageCultureEnum), App.UserLanguage);
				ci = ServiceLocator.Instance.Resolve<ILocalize>().GetCurrentCultureInfo(appLanguage);
			}
		}

		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			// With no key set, this returns an empty string and skips the resource lookup.
			if (Text == null)
				return "";

			ResourceManager resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
			// Returns null if the key exists in no culture's resources.
			var translation = resmgr.GetString(Text, ci);
			return translation;
		}

	}
}
