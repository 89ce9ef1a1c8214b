/*
 * Shows a page bound to a WebViewModel and drives its IsBusy flag from web navigation events: it
 * is set on construction and on the first navigation start, and cleared whenever a navigation
 * ends.
 */
using Xamarin.Forms;

namespace TeltaRel.View
{
    public partial class WebPage : ContentPage
    {
        private ViewModel.WebViewModel ViewModel;
        private bool PageLoadFirstTime = true;

		public WebPage (ref ViewModel.BaseViewModel viewModel)
		{
			InitializeComponent ();
            // Passing a view model that is not a WebViewModel makes this cast yield null.
            ViewModel=viewModel as ViewModel.WebViewModel;
            BindingContext = this.ViewModel;
            ViewModel.IsBusy=true;
		}

        private void Start_Navigation(object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // Only the first navigation start sets IsBusy, so later page changes do not set it
            // again.
            if(PageLoadFirstTime)
            {
                ViewModel.IsBusy=true;
                PageLoadFirstTime=false;
            }

        }

        private void End_Navigation(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            ViewModel.IsBusy = false;
        }


    }
}
