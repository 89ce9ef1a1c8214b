/*
 * Turns taps on the home screen's category tiles into a browser launch of the members site. Each
 * tap goes through NavigateToDetailPage, which checks connectivity and App.ISWebRequested: the
 * first launch fetches a token and opens a login URL that redirects to the category, and later
 * launches open the category URL directly. QueryStringFirstHit builds the URL and sets the title
 * on the shared viewModel. FormateQueryString then appends language parameters based on the
 * App.ISWebRequested and App.LanguageChanged flags, and Device.OpenUri hands the result to the
 * platform. Label text is reloaded from AppResources when the page is constructed and each time it
 * appears.
 */
using System;
using Plugin.Connectivity;
using Xamarin.Forms;
using TeltaRel.Helpers;
using TeltaRel.Resx;
using TeltaRel.ViewModel;
using TeltaRel.Model.ResponseObject;

namespace TeltaRel.View
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Holds the Source and Title of the last built link; QueryStringFirstHit overwrites Source
        /// on each call, and Title only for recognized page keys.
        /// </summary>
        WebViewModel viewModel = new WebViewModel();
        public Action<string> NavigateOnTepedPage;

        public HomePage()
        {
            InitializeComponent();
            InitializeResources();

            // Only iOS gets a title icon in the navigation bar; other platforms keep the default
            // title.
            if (Device.RuntimePlatform.Equals(Device.iOS))
                NavigationPage.SetTitleIconImageSource(this, "ico_AppIconNavigationBar");
        }

        protected override void OnAppearing()
        {
            // Reloads the labels each time the page shows, so a language change made elsewhere
            // appears without rebuilding the page.
            InitializeResources();
        }

        #region ~ LineOfBusinessEvents ~

        void Hotels_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("Hotels");
        }

        void Cruises_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("Cruises");
        }

        void Cars_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("Cars");
        }

        void Activities_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("Activities");
        }

        void MarketPlace_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("MarketPlace");
        }

        void VacationHomes_Tapped(System.Object sender, System.EventArgs e)
        {
            NavigateToDetailPage("VacationHomes");
        }

        void Flights_Tapped(object sender, System.EventArgs e)
        {
            // The key is "Flight", not "Flights", to match the case label in QueryStringFirstHit;
            // a key with no matching case falls to default and opens the bare base URL.
            NavigateToDetailPage("Flight");
        }

        void Reservations_Clicked(object sender, EventArgs e)
        {
            // Reservations open as an in-app page on the navigation stack, not through the browser
            // path.
            Navigation.PushAsync(new ReservationPage());
        }

        #endregion

        #region ~-UI_InitializeResources-~

        public void InitializeResources()
        {
            // Labels are shown upper-cased; ToUpper uses the current culture.
            lblHotels.Text = AppResources.HotelsLabel.ToUpper();
            lblCruises.Text = AppResources.CruisesLabel.ToUpper();
            lblCars.Text = AppResources.CarsLabel.ToUpper();
            lblActivites.Text = AppResources.ActiviteLabel.ToUpper();
            lblMarketPlace.Text = AppResources.MarketPlaceLabel.ToUpper();
            lblFlights.Text = AppResources.FlightsLabel.ToUpper();
            lblVocationHome.Text = AppResources.VacationHomesLabel.ToUpper();

        }

        #endregion

        #region ~-NavigationFunction-~

        void NavigateToDetailPage(string page)
        {
            string token = string.Empty;
            bool result = false;
            // The "LanguageChanged" key is a signal rather than a page: it updates the title on
            // the main thread, sets App.LanguageChanged so the next non-first URL gets a language
            // parameter, refreshes the parent tab page if there is one, and opens nothing.
            if ("LanguageChanged".Equals(page))
            {
                Device.BeginInvokeOnMainThread(() =>
               {
                   Title = AppResources.Home;
                   App.LanguageChanged = true;
                   if (Parent is HomeTabbedPage)
                   {
                       (Parent as HomeTabbedPage).InitializeResources();
                   }
               });
                return;
            }
            // Offline taps only show an alert; no token is requested and the flags stay unchanged.
            if (CrossConnectivity.Current.IsConnected)
            {
                if (App.ISWebRequested)
                {
                    QueryStringFirstHit(page, null, false); //new webview
                    return;
                }

                // When no token is obtained, the user is sent to the landing page and
                // ISWebRequested stays false, so the next tap tries the token again.
                App.GetToken(out token, out result);
                if (result)
                {
                    QueryStringFirstHit(page, token, true); // first webview hit
                    // Set only after the URL is built, because FormateQueryString must read
                    // ISWebRequested as false during this first call to add the language and
                    // MobileApp parameters.
                    App.ISWebRequested = true;
                }

                else
                    NavigationServices.Instance.NavigatoToLanding();
            }
            else
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, AppResources.InternetConnectionIssue);
        }

        public void QueryStringFirstHit(string page, string token, bool IsFirst)
        {
            string source = string.Empty;
            viewModel.Source = string.Empty;
            if (IsFirst)
            {
                // The first hit goes through logincheck with the token and passes the category as
                // an encoded RedirectURL parameter; later hits start from the site root and append
                // the encoded path directly.
                source = $"https://www.resortmembers.example/vacationclub/logincheck.aspx?Token={token}";
            } 
            else
            {
                source = "https://www.resortmembers.example/";
            }

            switch (page)
            {
                case "Hotels":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Frentals%2F";
                    } 
                    else
                    {
                        source = $"{source}rentals%2F";
                    }
                    viewModel.Title = AppResources.HotelsLabel;
                    break;

                case "Cruises":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Fcruises%2F";
                    }
                    else
                    {
                        source = $"{source}cruises%2F";
                    }
                    viewModel.Title = AppResources.CruisesLabel;
                    break;

                case "Cars":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Fcars%2F";
                    }
                    else
                    {
                        source = $"{source}cars%2F";
                    }
                    viewModel.Title = AppResources.CarsLabel;
                    break;

                case "Activities":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Factivities%2F";
                    }
                    else
                    {
                        source = $"{source}activities%2F";
                    }
                    viewModel.Title = AppResources.ActiviteLabel;
                    break;

                case "MarketPlace":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Fmarketplace%2F";
                    }
                    else
                    {
                        source = $"{source}marketplace%2F";
                    }
                    viewModel.Title = AppResources.MarketPlaceLabel;
                    break;

                case "VacationHomes":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Fhomes%2F";
                    }
                    else
                    {
                        source = $"{source}homes%2F";
                    }
                    viewModel.Title = AppResources.VacationHomesLabel;
                    break;

                case "MyAccount":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Freservations%2F";
                    }
                    else
                    {
                        source = $"{source}reservations%2F";
                    }
                    
                    // MyAccount uses the reservations text as its title and redirects to the
                    // reservations path.
                    viewModel.Title = AppResources.ViewReservations;
                    break;
                case "Flight":
                    if (IsFirst)
                    {
                        source = $"{source}&RedirectURL=%2Fflights%2F";
                    }
                    else
                    {
                        source = $"{source}flights%2F";
                    }
                    viewModel.Title = AppResources.FlightsLabel;
                    break;
                // Unknown keys leave source as the base URL and keep whatever Title was set
                // before.
                default:
                    break;
            }
            viewModel.Source = FormateQueryString(source);
            // Opens the URL with the platform's handler, outside the app.
            Device.OpenUri(new Uri(viewModel.Source));
        }


        string FormateQueryString(string Source)
        {
            if (!App.ISWebRequested)
            {
                // First hit only. Example:
                // "…/logincheck.aspx?Token=abc&RedirectURL=%2Frentals%2F?language=1%26MobileApp=true".
                // The "&" is written as %26 so MobileApp stays inside the RedirectURL value rather
                // than becoming a separate outer parameter.
                Source = $"{Source}?language={App.UserLanguage}%26MobileApp=true";
                // Reset here because the first-hit URL already carries the language, so the next
                // non-first hit does not repeat it.
                App.LanguageChanged = false;
            }
            else if (App.LanguageChanged)
            {
                // Later hits add only the language, once per change, since the flag is reset right
                // after; for example, a Cars tap after a change gives "…/cars%2F?language=" plus
                // the user language, and the following tap omits it.
                Source = $"{Source}?language={App.UserLanguage}";
                App.LanguageChanged = false;
            }
            return Source;
        }
        #endregion
    }
}
