/*
 * Checks the registration screen against the member API started by the harness. A new email
 * registers, raises one success alert and closes the modal. A taken email raises an error alert
 * and leaves the page open until its back control is tapped. ValidateFields reports the first
 * problem in a fixed order. OpenRegistration pushes the page modally on a fresh app and fills
 * every field with valid values, so each test varies only the email.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PhonePlatform;
using TeltaRel.View;
using TeltaRel.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// The registration screen, shown modally as a caller would.
    /// </summary>
    public class RegistrationTests
    {
        /// <summary>
        /// Returns the app, the page and its bound view model, so a test can act on and assert
        /// against any of them.
        /// </summary>
        static async Task<(App, RegistrationPage, RegistrationViewModel)> OpenRegistration(string email)
        {
            var app = Harness.Boot();
            var page = new RegistrationPage();
            await app.MainPage.Navigation.PushModalAsync(page);
            var model = (RegistrationViewModel)page.BindingContext;
            model.StrFirstName = "Lee";
            model.StrLastName = "Park";
            model.StrEmail = email;
            model.StrLanguage = "Español";
            // Password and confirmation are set together so that they match.
            model.StrPassword = model.StrConfirmPassword = "Harbor#88";
            model.StrCity = "Tampa";
            model.StrSavingsCode = "SEAVIEW50";
            return (app, page, model);
        }

        [Fact]
        public async Task RegisterNowRegistersAndCloses()
        {
            // A unique email for each run keeps the member API from refusing it as already
            // registered.
            var email = $"lee.{Guid.NewGuid():N}@example.com";
            var (app, _, model) = await OpenRegistration(email);

            model.RegisterCommand.Execute(null);

            await Harness.WaitFor(() => app.MainPage.Navigation.ModalStack.Count == 0);
            // Single fails if any other alert appeared. The regex captures the digits of the new
            // member ID from the success message.
            var id = Regex.Match(Assert.Single(Phone.Alerts), "^Success: Member Registered with ID: (\\d+)$").Groups[1].Value;
            // Logging in with the new credentials shows that the account exists: the result must
            // be success, the user ID must equal the one in the alert, and the club ID must be
            // "1002".
            var login = await Service_Point.Services.Instance.PostLoginService("https://api.memberclub.example/v2/clubmembership/login", email, "Harbor#88");
            Assert.Equal(("success", id, "1002"), (login.Item1.ResultType, login.Item1.Account.UserId, login.Item1.Account.ClubId));
        }

        [Fact]
        public async Task RefusedRegistrationStaysOpenAndBackCloses()
        {
            var (app, page, model) = await OpenRegistration("ana.lopez@example.com");

            model.RegisterCommand.Execute(null);

            // The alert is awaited because registration completes asynchronously. The page must
            // still be current afterward.
            await Harness.WaitFor(() => Phone.Alerts.Count == 1);
            Assert.Equal("Error: A member with this email is already registered.", Phone.Alerts[0]);
            Assert.Same(page, Harness.Current(app));
            // The back control is found by position, as the second child of the page's root Grid,
            // so a change in layout order breaks this line.
            var back = (StackLayout)((Grid)page.Content).Children[1];
            ((TapGestureRecognizer)back.GestureRecognizers[0]).SendTapped(back);
            await Harness.WaitFor(() => app.MainPage.Navigation.ModalStack.Count == 0);
        }

        [Fact]
        public void ValidateFieldsReportsFirstMissingFieldInOrder()
        {
            var model = new RegistrationViewModel();
            // Each step pairs a fill action with the message expected before that action runs, so
            // each check moves on to the next problem. All blank checks come first. The email
            // without an @ only fails later, on format. The confirmation differing only in case
            // passes the blank check and is reported as a mismatch after the savings code.
            var steps = new (Action fill, string message)[]
            {
                (() => model.StrFirstName = "Lee", "Enter First Name"),
                (() => model.StrLastName = "Park", "Enter Last Name"),
                (() => model.StrEmail = "lee.park", "Enter Email Address"),
                (() => model.StrLanguage = "English", "Please Select Language"),
                (() => model.StrPassword = "Harbor#88", "Enter Password"),
                (() => model.StrConfirmPassword = "harbor#88", "Confirm Password can't be blank"),
                (() => model.StrCity = "Tampa", "Enter City"),
                (() => model.StrSavingsCode = "SEAVIEW50", "Enter Savings Code"),
                (() => model.StrConfirmPassword = "Harbor#88", "Password & Confirm password not same"),
                (() => model.StrEmail = "lee.park@example.com", "Not a valid Email Address"),
            };
            foreach (var (fill, message) in steps)
            {
                Assert.Equal(Tuple.Create(true, message), model.ValidateFields());
                fill();
            }
            // With every field valid the result is (false, ""), so the first item is true only
            // when a problem was found.
            Assert.Equal(Tuple.Create(false, ""), model.ValidateFields());
        }
    }
}
