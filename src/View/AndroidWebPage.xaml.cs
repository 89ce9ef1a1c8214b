/*
 * Shows a web view, keeps the view model's IsBusy flag set while a page loads, and sends the
 * hardware back button into the web view's history or to the root page. Navigating records whether
 * going back is possible, which OnBackButtonPressed later reads.
 */
using TeltaRel.ViewModel;
using Xamarin.Forms;
using TeltaRel.Helpers;
using TeltaRel.CustomControl;

namespace TeltaRel.View
{
    public partial class AndroidWebPage : ContentPage
    {
        private bool PageLoadFirstTime = true;
        private WebViewModel ViewModel;
        private bool goBack;

        public AndroidWebPage(ref BaseViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel as WebViewModel;
            BindingContext = ViewModel;

            ViewModel.IsBusy = true;
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.IsBusy = true;

            if (goBack)
            {
                webView.GoBack();
            }
            else
            {
                NavigationServices.Instance.NavigateToRootPage();
            }

            ViewModel.IsBusy = false;

            // Returning true consumes the press, suppressing the default back behaviour.
            return true;
        }


        void WebView_Navigated(object sender, CustomNavigatedEventArgs args)
        {
            ViewModel.IsBusy = false;
        }

        void WebView_Navigating(object sender, CustomNavigationEventArgs args)
        {
            goBack = args.ThisGoBack;
            ViewModel.IsBusy = true;
        }

    }
}
