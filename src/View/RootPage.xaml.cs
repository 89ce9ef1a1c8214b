/*
 * Opens sections of an external website from the side menu. RootPage listens to the menu's
 * NavigateOnDetailPage event, and NavigateToDetailPage checks connectivity and the shared
 * App.ISWebRequested flag to choose between a token login address and the plain site address.
 * QueryStringFirstHit appends the section path and sets the view model title. FormateQueryString
 * then adds a language query before Device.OpenUri opens the address. App.ISWebRequested and
 * App.LanguageChanged are static state shared with the rest of the app, so call order decides
 * which address form is built.
 */
using Plugin.Connectivity;
using TeltaRel.Helpers;
using TeltaRel.ViewModel;
using System;
using Xamarin.Forms;

namespace TeltaRel.View
{
	public partial class RootPage : MasterDetailPage
	{
        MasterListPage master;
        /// <summary>
        /// Created once and reused, so Source and Title are overwritten on every navigation.
        /// </summary>
        WebViewModel viewModel = new WebViewModel();
        public RootPage()
        {
            InitializeComponent();

            master = new MasterListPage();
            Master = master;

            // Every menu selection goes through NavigateToDetailPage, while the detail area stays
            // on the home tabs.
            master.NavigateOnDetailPage += NavigateToDetailPage;
            this.Detail = new NavigationPage(new HomeTabbedPage());
        }

        protected override void OnAppearing()
        {
            // Keeps the menu closed whenever the root page reappears.
            base.IsPresented = false;
        }

        void NavigateToDetailPage(string page)
        {
            string Token = string.Empty;
            bool Status = false;
            // "LanguageChanged" is a control message, not a section. It resets the title, sets
            // App.LanguageChanged so the next address carries the new language, rebuilds the root
            // page on the main thread, and returns without opening anything.
            if ("LanguageChanged".Equals(page))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Title = Resx.AppResources.Home;
                    App.LanguageChanged = true;
                    NavigationServices.Instance.NavigateToRootPage();
                });
                return;
            }

            IsPresented = false;
            if (CrossConnectivity.Current.IsConnected)
            {
                // A token is only fetched before the first web request. Afterwards Status stays
                // false, so the else-if branch is taken.
                if (!App.ISWebRequested)
                {
                    App.GetToken(out Token, out Status);
                }

                // The first request needs GetToken to report success; otherwise the user is sent
                // to the landing page.
                if (Status&& !App.ISWebRequested)
                {
                    QueryStringFirstHit(page, Token,true);
                    // This is set after the call, so FormateQueryString still sees false and adds
                    // the MobileApp marker to this first address.
                    App.ISWebRequested = true;
                }
                else if (App.ISWebRequested)
                {
                    QueryStringFirstHit(page, null, false);

                }
                else
                    NavigationServices.Instance.NavigatoToLanding();
            }
            else
            {
                NavigationServices.Instance.DisplayeAlert(Resx.AppResources.ErrorAlertTitle, Resx.AppResources.InternetConnectionIssue);
            }

        }

       public void QueryStringFirstHit(string page, string token,bool IsFirst)
        {
            string Source=string.Empty;
            viewModel.Source = string.Empty;
            if (IsFirst)
            {
                // For example, token "abc" with page "Cars" gives
                // logincheck.aspx?Token=abc&RedirectURL=%2Fcars%2F.
                Source = $"https://www.ownersclub.example/vacationclub/logincheck.aspx?Token={token}";
            }
            else
            {
                Source = "https://www.ownersclub.example/";
            }

            // An unlisted page name leaves Source as the base address and keeps the previous
            // title.
            switch (page)
            {
                case "Hotels":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Frentals%2F";
                    else
                        Source = $"{Source}rentals%2F";

                    viewModel.Title = Resx.AppResources.HotelsLabel;
                    break;
                case "Cruises":
                   
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Fcruises%2F";
                    else
                        Source = $"{Source}cruises%2F";

                    viewModel.Title = Resx.AppResources.CruisesLabel;
                    break;
                case "Cars":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Fcars%2F";
                    else
                        Source = $"{Source}cars%2F";

                    viewModel.Title = Resx.AppResources.CarsLabel;
                    break;
                case "Activities":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Factivities%2F";
                    else
                        Source = $"{Source}activities%2F";

                    viewModel.Title = Resx.AppResources.ActiviteLabel;
                    break;
                case "MarketPlace":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Fmarketplace%2F";
                    else
                        Source = $"{Source}marketplace%2F";

                    viewModel.Title = Resx.AppResources.MarketPlaceLabel;
                    break;
                case "VacationHomes":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Fhomes%2F";
                    else
                        Source = $"{Source}homes%2F";

                    viewModel.Title = Resx.AppResources.VacationHomesLabel;
                    break;
                case "MyAccount":
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Freservations%2F";
                    else
                        Source = $"{Source}reservations%2F";

                    viewModel.Title = Resx.AppResources.ViewReservations;
                    break;
                case "Flight":                    
                    if (IsFirst)
                        Source = $"{Source}&RedirectURL=%2Fflights%2F";
                    else
                        Source = $"{Source}flights%2F";

                    viewModel.Title = Resx.AppResources.FlightsLabel;
                    break;
            }

            viewModel.Source = FormateQueryString(Source);
            Device.OpenUri(new Uri(viewModel.Source));
        }



        private string FormateQueryString(string Source)
        {
            // %26 is an encoded ampersand, so MobileApp=true travels inside the language value.
            // Later requests only get a language query once, after a language change, and then the
            // flag is cleared.
            if (!App.ISWebRequested)
            {

                Source = $"{Source}?language={ App.UserLanguage}%26MobileApp=true";
                App.LanguageChanged = false;
            }
            else if (App.LanguageChanged)
            {
                Source = $"{Source}?language={ App.UserLanguage}";
                App.LanguageChanged = false;
            }
            return Source;
        }
    }
}
