/*
 * Drives the landing screen. Two bools switch between the logo frame and the login form. The login
 * command checks the fields and the connection, calls the member API, and then either shows an
 * alert or stores the session in App and moves to the root page. ForgotCommand opens a fixed web
 * address in the device browser instead of resetting the password in the app.
 */
using System;
using System.Windows.Input;
using Plugin.Connectivity;
using TeltaRel.Helpers;
using TeltaRel.Resx;
using Xamarin.Forms;

namespace TeltaRel.ViewModel
{
    public class LandingViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts with the logo shown and the form hidden; ShowLogin keeps the two opposite from
        /// then on.
        /// </summary>
        private bool showLandingFrame = true;
        private bool showLoginFrame;
        private string emailAddress;
        private string password;

        #region Properties
        public bool ShowLandingFrame
        {
            get { return showLandingFrame; }
            set { SetProperty(ref showLandingFrame, value); }
        }

        public bool ShowLoginFrame
        {
            get { return showLoginFrame; }
            set { SetProperty(ref showLoginFrame, value); }
        }

        public string EmailAddress
        {
            get { return emailAddress; }
            set { SetProperty(ref emailAddress, value); }
        }

        public string Password
        {
            get { return password; }
            set { SetProperty(ref password, value); }
        }

        public ICommand TapCommand { get; }
        public ICommand SignInCommand { get; }
        public ICommand LoginCommand { get; }
        public ICommand ForgotCommand { get; }
        #endregion

        public LandingViewModel()
        {
            // SIGN IN swaps the logo for the login form; a tap on the background swaps them back.
            SignInCommand = new Command(() => ShowLogin(true));
            TapCommand = new Command(() => ShowLogin(false));
            LoginCommand = new Command(OnLogin);
            ForgotCommand = new Command(() => Device.OpenUri(new Uri("https://www.ownersclub.example/vacationclub/forgotpassword.aspx")));
        }

        private void ShowLogin(bool show)
        {
            ShowLoginFrame = show;
            ShowLandingFrame = !show;
        }

        #region Methods
        /// <summary>
        /// async void because Command calls it with no return value; the two checks below return
        /// before IsBusy is set, so no busy state shows for them.
        /// </summary>
        public async void OnLogin()
        {
            // Null or empty fields are rejected; values of only whitespace pass and go to the
            // server.
            if (string.IsNullOrEmpty(EmailAddress) || string.IsNullOrEmpty(Password))
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, AppResources.LoginFieldsRequired);
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, AppResources.InternetConnectionIssue);
                return;
            }

            IsBusy = true;
            // The fixed address only supplies the path: Services replaces its host with
            // ApiAddress.
            var loginResult = await Service_Point.Services.Instance.PostLoginService("https://api.memberclub.example/v2/clubmembership/login", EmailAddress, Password);
            // Cleared on every outcome, before the result is examined.
            IsBusy = false;
            // Item3 false means no usable reply (network, status or JSON failure); ResultType
            // "error" means the server answered and refused, with its own Message.
            if (!loginResult.Item3)
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, loginResult.Item2);
            }
            else if (loginResult.Item1.ResultType == "error")
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, loginResult.Item1.Message);
            }
            else
            {
                // Stored the way App reads the session back at launch and on the Profile tab.
                var account = loginResult.Item1.Account;
                App.SetToken(loginResult.Item1.Token);
                App.SetUserDetails(account.UserId);
                App.EmailAddress = account.Email;
                App.UserFullName = account.FirstName + " " + account.LastName;
                App.ClubID = account.ClubId;
                NavigationServices.Instance.NavigateToRootPage();
            }
        }
        #endregion
    }
}
