/*
 * Covers launch and sign-in: the page a fresh phone shows, what a login stores in App, the alerts
 * for missing, wrong and unreachable credentials, and the ten-minute limit on a stored login.
 * Expiry is simulated with Harness.AgeLogin, which moves the stored login time back. It is checked
 * both on relaunch, where the properties are read again, and on resume of the running app.
 */
using System;
using System.Threading.Tasks;
using PhonePlatform;
using TeltaRel.Helpers;
using TeltaRel.View;
using TeltaRel.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// Launch, sign in, and the ten-minute session rule.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void NewUserLaunchShowsLandingPage()
        {
            var app = Harness.Boot();

            var landing = Assert.IsType<LandingPage>(Harness.Current(app));
            Assert.Equal("SIGN IN", landing.FindByName<Button>("btnSignin").Text);
        }

        [Fact]
        public async Task LoginStoresSessionAndOpensRoot()
        {
            var app = Harness.Boot();
            var landing = (LandingViewModel)Harness.Current(app).BindingContext;
            // SignInCommand swaps the landing frame for the login frame. TapCommand hides the
            // login frame again.
            Assert.True(landing.ShowLandingFrame);
            Assert.False(landing.ShowLoginFrame);
            landing.SignInCommand.Execute(null);
            Assert.True(landing.ShowLoginFrame);
            Assert.False(landing.ShowLandingFrame);
            landing.TapCommand.Execute(null);
            Assert.False(landing.ShowLoginFrame);

            await Harness.Login(app);

            // These values come from the member API's account for the harness's default login.
            Assert.Equal("5001", App.UserID);
            Assert.Equal("ana.lopez@example.com", App.EmailAddress);
            Assert.Equal("Ana Lopez", App.UserFullName);
            Assert.Equal("1001", App.ClubID);
            App.GetToken(out var token, out var valid);
            Assert.True(valid);
            Assert.NotEmpty(token);
            // A successful login raises no alert.
            Assert.Empty(Phone.Alerts);
        }

        [Fact]
        public async Task LoginRefusalsShowAlerts()
        {
            var app = Harness.Boot();
            var landing = (LandingViewModel)Harness.Current(app).BindingContext;

            landing.EmailAddress = "ana.lopez@example.com";
            // With the password still empty the alert is already present, so the check fails
            // before any request and needs no wait.
            landing.LoginCommand.Execute(null);
            Assert.Equal("Error: Enter your email address and password.", Assert.Single(Phone.Alerts));

            landing.Password = "wrong";
            landing.LoginCommand.Execute(null);
            await Harness.WaitFor(() => Phone.Alerts.Count == 2);
            Assert.Equal("Error: The email or password is incorrect.", Phone.Alerts[1]);

            // Pointing the service at port 1 on loopback, where nothing is expected to listen,
            // makes the request fail. The test expects an error alert, IsBusy cleared, the landing
            // page kept and no user stored.
            Service_Point.Services.ApiAddress = "http://127.0.0.1:1/";
            landing.LoginCommand.Execute(null);
            await Harness.WaitFor(() => Phone.Alerts.Count == 3);
            Assert.StartsWith("Error: ", Phone.Alerts[2]);
            Assert.False(landing.IsBusy);
            Assert.IsType<LandingPage>(Harness.Current(app));
            Assert.Equal("", App.UserID);
        }

        [Fact]
        public void ForgotPasswordOpensClubWebsite()
        {
            var app = Harness.Boot();

            ((LandingViewModel)Harness.Current(app).BindingContext).ForgotCommand.Execute(null);

            // Forgot-password opens exactly one address and nothing else.
            Assert.Equal("https://www.ownersclub.example/vacationclub/forgotpassword.aspx", Assert.Single(Phone.OpenedUris));
        }

        [Fact]
        public async Task RelaunchKeepsFreshLoginAndClearsOldOne()
        {
            await Harness.Login(Harness.Boot());

            // A relaunch within ten minutes keeps the session and opens the root page directly.
            var app = Harness.Relaunch();
            Assert.IsType<RootPage>(Harness.Current(app));

            // Eleven minutes is past the ten-minute limit, so the next launch drops the login and
            // shows the landing page.
            Harness.AgeLogin(TimeSpan.FromMinutes(11));
            app = Harness.Relaunch();
            Assert.IsType<LandingPage>(Harness.Current(app));
            Assert.Equal("", App.UserID);
        }

        [Fact]
        public async Task ResumeAfterTenMinutesReturnsToLanding()
        {
            var app = Harness.Boot();
            await Harness.Login(app);

            // A resume right after login keeps the session and the root page.
            app.SendResume();
            Assert.IsType<RootPage>(Harness.Current(app));
            // A page is pushed first so the test can check that an expired resume clears the whole
            // navigation stack.
            NavigationServices.Instance.NavigateToPage("MemberGuidePage");

            Harness.AgeLogin(TimeSpan.FromMinutes(11));
            app.SendResume();
            await Harness.WaitFor(() => Harness.Current(app) is LandingPage);
            Assert.Equal("", App.UserID);
            // Only the landing page may remain on the stack.
            Assert.Single(app.MainPage.Navigation.NavigationStack);
        }
    }
}
