/*
 * Drives the signed-in home screen through its tiles and side menu, and checks through the phone's
 * record of opened addresses which web address each choice launches. Every test boots a fresh
 * phone and logs in through the harness, then finds controls by their names: tiles on the first
 * tab, entries in the master page's menuListView. A menu entry is chosen by setting SelectedItem
 * to an element of ItemsSource, in place of a user tap. The tests then expect the selection to be
 * cleared again.
 */
using System.Collections;
using System.Threading.Tasks;
using PhonePlatform;
using TeltaRel.CustomControl;
using TeltaRel.View;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// The home tiles and the side menu.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Fires the first gesture recognizer of the named label on the first tab, as a finger tap
        /// would; it throws if the label is not found or has no recognizer.
        /// </summary>
        static void TapTile(RootPage root, string label)
        {
            var tile = Harness.Tabs(root).Children[0].FindByName<Label>(label);
            ((TapGestureRecognizer)tile.GestureRecognizers[0]).SendTapped(tile);
        }

        static ListView Menu(RootPage root) => root.Master.FindByName<ListView>("menuListView");

        static void SelectMenu(RootPage root, int index)
        {
            var menu = Menu(root);
            // The index follows ItemsSource order, so 1 is the second entry; an index past the end
            // throws.
            menu.SelectedItem = ((IList)menu.ItemsSource)[index];
        }

        [Fact]
        public async Task TileThenMenuEntryOpenSections()
        {
            var app = Harness.Boot();
            var root = await Harness.Login(app);
            // The token is read only after login because the expected tile address embeds it.
            App.GetToken(out var token, out _);

            TapTile(root, "lblHotels");
            SelectMenu(root, 1);

            // Order matters here: the tile's address is recorded first, then the menu entry's.
            Assert.Equal(new[]
            {
                $"https://www.resortmembers.example/vacationclub/logincheck.aspx?Token={token}&RedirectURL=%2Frentals%2F?language=1%26MobileApp=true",
                "https://www.ownersclub.example/cruises%2F",
            }, Phone.OpenedUris);
            // The menu is expected to clear its own selection after handling it, so choosing the
            // same entry again still registers as a change.
            Assert.Null(Menu(root).SelectedItem);
        }

        [Fact]
        public async Task SpanishChangesLabelsAndNextAddress()
        {
            var app = Harness.Boot();
            var root = await Harness.Login(app);
            App.GetToken(out var token, out _);
            SelectMenu(root, 0);
            Assert.Equal($"https://www.ownersclub.example/vacationclub/logincheck.aspx?Token={token}&RedirectURL=%2Frentals%2F?language=1%26MobileApp=true", Phone.OpenedUris[0]);

            var menu = Menu(root);
            // The language picker sits in the menu's last templated row, so it is reached through
            // TemplatedItems at Count - 1 rather than by a name on the page.
            var picker = menu.TemplatedItems[((IList)menu.ItemsSource).Count - 1].FindByName<CustomPicker>("languageSelector");
            picker.SelectedItem = "Español";

            // Picking Español is expected to set UserLanguage to 2 and build a new root page, so
            // the old root is stale and every label below is read from newRoot.
            Assert.Equal(2, App.UserLanguage);
            var newRoot = Assert.IsType<RootPage>(Harness.Current(app));
            Assert.NotSame(root, newRoot);
            Assert.Equal("HOTELES", Harness.Tabs(newRoot).Children[0].FindByName<Label>("lblHotels").Text);
            Assert.Equal("Perfil", Harness.Tabs(newRoot).Children[1].Title);
            Assert.Equal("Hoteles", ((Model.MenuItem)((IList)Menu(newRoot).ItemsSource)[0]).Title);

            TapTile(newRoot, "lblCars");
            // The second recorded address ends in language=2, so tile links follow the new
            // language.
            Assert.Equal("https://www.resortmembers.example/cars%2F?language=2", Phone.OpenedUris[1]);

            // Relaunch keeps the same properties folder, so a Spanish label here shows that the
            // choice was stored.
            app = Harness.Relaunch();
            Assert.Equal("HOTELES", Harness.Tabs((RootPage)Harness.Current(app)).Children[0].FindByName<Label>("lblHotels").Text);
        }

        [Fact]
        public async Task LogoutReturnsToLanding()
        {
            var app = Harness.Boot();
            var root = await Harness.Login(app);

            // Index 8 is expected to be the logout entry in ItemsSource order.
            SelectMenu(root, 8);

            await Harness.WaitFor(() => Harness.Current(app) is LandingPage);
            // Logout is expected to blank UserID and leave the stored token invalid.
            Assert.Equal("", App.UserID);
            App.GetToken(out _, out var valid);
            Assert.False(valid);
        }
    }
}
