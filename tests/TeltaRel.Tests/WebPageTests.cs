/*
 * Opens the in-app web pages the way a caller would, through the navigation service or by pushing
 * them. It then raises the web view's navigation events by hand to check the busy spinner and how
 * the Android back button is handled.
 */
using System.Threading.Tasks;
using TeltaRel.CustomControl;
using TeltaRel.Helpers;
using TeltaRel.View;
using TeltaRel.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// The in-app web pages, opened as a caller would.
    /// </summary>
    public class WebPageTests
    {
        const string Address = "https://www.ownersclub.example/cruises%2F";

        [Fact]
        public void WebPageShowsSourceWithSpinnerUntilNavigated()
        {
            var app = Harness.Boot();
            var model = new WebViewModel { Source = Address };

            // The model is handed to the navigation service, so the page binds to this instance
            // and the test can watch its IsBusy.
            NavigationServices.Instance.NavigateToPage("WebPage", model);

            var web = Assert.IsType<WebPage>(Harness.Current(app)).FindByName<WebView>("webView");
            Assert.Equal(Address, ((UrlWebViewSource)web.Source).Url);
            // IsBusy stays true from opening until a Navigated event arrives.
            Assert.True(model.IsBusy);
            web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, Address, WebNavigationResult.Success));
            Assert.False(model.IsBusy);
        }

        [Fact]
        public async Task AndroidBackGoesBackInPageElseToRoot()
        {
            var app = Harness.Boot();
            var root = await Harness.Login(app);
            BaseViewModel model = new WebViewModel { Source = Address };
            // The page takes the model by ref as a BaseViewModel, which is why the variable is
            // declared with that type.
            var page = new AndroidWebPage(ref model);
            await app.MainPage.Navigation.PushAsync(page);
            var web = page.FindByName<CustomWebView>("webView");
            var wentBack = 0;
            web.GoBackRequested += (s, e) => wentBack++;

            ((IWebViewController)web).CanGoBack = true;
            // CanGoBack is set through IWebViewController, the interface that carries its setter.
            // A Navigating event is then expected to turn the spinner on.
            web.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, Address + "deals"));
            Assert.True(model.IsBusy);
            // While the web view can go back, the back press is handled inside the page: it
            // returns true, raises GoBackRequested once, and the page stays current.
            Assert.True(page.SendBackButtonPressed());
            Assert.Equal(1, wentBack);
            Assert.Same(page, Harness.Current(app));

            ((IWebViewController)web).CanGoBack = false;
            // With no history left, back leaves the page.
            web.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.Back, web.Source, Address));
            page.SendBackButtonPressed();
            await Harness.WaitFor(() => Harness.Current(app) is RootPage);
            // A new root page replaces the stack, so the earlier root is not the one shown, and
            // GoBackRequested is not raised again.
            Assert.NotSame(root, Harness.Current(app));
            Assert.Single(app.MainPage.Navigation.NavigationStack);
            Assert.Equal(1, wentBack);
        }
    }
}
