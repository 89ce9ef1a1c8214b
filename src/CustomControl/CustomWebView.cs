using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
    /// <summary>
    /// A WebView whose Navigating and Navigated events carry whether it can go back.
    /// </summary>
    public class CustomWebView : WebView
    {
        public new event WebViewNavigatingHandler Navigating;
        public new event WebViewNavigatedHandler Navigated;

        public CustomWebView()
        {
            base.Navigating += (sender, args) => Navigating?.Invoke(this, new CustomNavigationEventArgs(args, CanGoBack));
            base.Navigated += (sender, args) => Navigated?.Invoke(this, new CustomNavigatedEventArgs(args, CanGoBack));
        }
    }
}
