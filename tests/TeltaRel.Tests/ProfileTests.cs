/*
 * Covers the Profile tab and the FAQ page. The profile part checks the member details shown after
 * login, then taps each of the four rows of AccountList, captures the page each row pushes and
 * pops back before the next. The FAQ part builds SupportPage directly and checks that at most one
 * answer is open at a time.
 */
using System.Linq;
using System.Threading.Tasks;
using TeltaRel.Control;
using TeltaRel.Model;
using TeltaRel.View;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// The Profile tab and the four information pages.
    /// </summary>
    public class ProfileTests
    {
        [Fact]
        public async Task ProfileShowsMemberAndOpensInformationPages()
        {
            var app = Harness.Boot();
            var tabs = Harness.Tabs(await Harness.Login(app));

            // Children[1] is the Profile tab, and making it current shows the AccountPage.
            tabs.CurrentPage = tabs.Children[1];

            var profile = (AccountPage)tabs.CurrentPage;
            Assert.Equal("Name : Ana Lopez", profile.FindByName<Label>("lblUserFullName").Text);
            Assert.Equal("User ID : 5001", profile.FindByName<Label>("lblUserID").Text);
            Assert.Equal("Email : ana.lopez@example.com", profile.FindByName<Label>("lblEmailAddress").Text);

            var opened = new Page[4];
            // Each pass taps row i, records the page that opens, and pops it, so every tap starts
            // again from the Profile tab.
            for (var i = 0; i < 4; i++)
            {
                var list = ((AccountPage)tabs.CurrentPage).FindByName<ListView>("AccountList");
                list.NotifyRowTapped(i, null);
                opened[i] = Harness.Current(app);
                // A tapped row is expected to leave no selection behind.
                Assert.Null(list.SelectedItem);
                await app.MainPage.Navigation.PopAsync();
            }

            // The pages are checked after the loop, in row order: member guide, FAQs, privacy
            // policy, seller of travel.
            Assert.Equal("Member Guide", Assert.IsType<MemberGuidePage>(opened[0]).FindByName<ImageTile>("lblMemberGuide").Text);
            Assert.Equal("FAQs", Assert.IsType<SupportPage>(opened[1]).Title);
            Assert.StartsWith("We collect only", Assert.IsType<PrivacyPolicyPage>(opened[2]).FindByName<Label>("lblDetails").Text);
            Assert.StartsWith("The club is registered", Assert.IsType<SellerOfTravelPage>(opened[3]).FindByName<Label>("lblDetails").Text);
            // Four pushes matched by four pops leave the root page current.
            Assert.IsType<RootPage>(Harness.Current(app));
        }

        [Fact]
        public void FaqKeepsOneAnswerOpen()
        {
            // Boot sets up the app and a fresh phone before the page is built outside any
            // navigation.
            Harness.Boot();
            var faq = new SupportPage();
            var list = faq.FindByName<ListView>("ListFAQ");
            // Open() takes a snapshot of the IsVisible flag of each of the six FAQ entries, in
            // list order.
            bool[] Open() => faq.FAQ.Select(q => q.IsVisible).ToArray();

            list.NotifyRowTapped(0, null);
            Assert.Equal(new[] { true, false, false, false, false, false }, Open());
            // Tapping a closed row opens it and closes the one that was open, here row 0.
            list.NotifyRowTapped(2, null);
            Assert.Equal(new[] { false, false, true, false, false, false }, Open());
            // Tapping the open row closes it and leaves all closed. The next tap on it reopens it.
            list.NotifyRowTapped(2, null);
            Assert.Equal(new[] { false, false, false, false, false, false }, Open());
            list.NotifyRowTapped(2, null);
            Assert.Equal(new[] { false, false, true, false, false, false }, Open());
        }
    }
}
