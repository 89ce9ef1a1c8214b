/*
 * Content page base with public methods that run the protected appearing and disappearing handlers
 * on demand.
 */
using Xamarin.Forms;

namespace TeltaRel.View
{
	public class BaseContentPage : ContentPage
	{
		public BaseContentPage()
		{
		}

		public void SendAppearing()
		{
			this.OnAppearing();
		}

		public void SendDisappearing()
		{
			this.OnDisappearing();
		}
	}
}
