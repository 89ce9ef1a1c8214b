/*
 * Wraps Xamarin.Forms web navigation event arguments in subclasses that copy the navigation kind,
 * source and URL, plus the result for Navigated, and add a ThisGoBack flag; matching handler
 * delegates and a navigation-mode enum sit alongside.
 */
using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
	public delegate void WebViewNavigatingHandler(object sender, CustomNavigationEventArgs args);

    public delegate void WebViewNavigatedHandler(object sender, CustomNavigatedEventArgs args);

    public enum CustomNavigationMode
	{
		Back = 0,
		Forward = 1,
		New = 2,
		Refresh = 3,
		Reset = 4,
	}

	/// <summary>
	/// A Forms Navigating event, with ThisGoBack telling whether the web view can go back.
	/// </summary>
	public class CustomNavigationEventArgs : WebNavigatingEventArgs
	{
		/// <summary>
		/// A new instance, so setting Cancel here leaves the passed-in args unchanged.
		/// </summary>
		public CustomNavigationEventArgs(WebNavigatingEventArgs args, bool thisGoBack)
			: base(args.NavigationEvent, args.Source, args.Url)
		{
			ThisGoBack = thisGoBack;
		}

		public bool ThisGoBack { get; }
	}

	public class CustomNavigatedEventArgs : WebNavigatedEventArgs
	{
		public CustomNavigatedEventArgs(WebNavigatedEventArgs args, bool thisGoBack)
			: base(args.NavigationEvent, args.Source, args.Url, args.Result)
		{
			ThisGoBack = thisGoBack;
		}

		public bool ThisGoBack { get; }
	}
}
