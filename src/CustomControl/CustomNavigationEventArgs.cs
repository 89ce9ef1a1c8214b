using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
	public delegate void WebViewNavigatingHandler(object sender, CustomNavigationEventArgs args);

    public delegate void WebViewNavigatedHandler(object sender, CustomNavigatedEventArgs args);

    /// <summary>
    /// Values are explicit, so a member keeps its number if the list is reordered.
    /// </summary>
    public enum CustomNavigationMode
	{
		Back = 0,
		Forward = 1,
		New = 2,
		Refresh = 3,
		Reset = 4,
	}
}
