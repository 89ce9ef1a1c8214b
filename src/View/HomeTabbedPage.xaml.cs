/*
 * A Xamarin.Forms tabbed page that, on iOS, shows a navigation bar title icon and sets its three
 * tab titles from localized resources each time it appears.
 */
using System;
using Plugin.Connectivity;
using TeltaRel.Model;
using TeltaRel.Translator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeltaRel.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeTabbedPage : TabbedPage
    {
        public HomeTabbedPage()
        {
            // Must run first: it creates the named tab pages that InitializeResources writes to.
            InitializeComponent();

            if (Device.RuntimePlatform.Equals(Device.iOS))
            {
                NavigationPage.SetTitleIconImageSource(this, "ico_AppIconNavigationBar");
            }
        }

        public void InitializeResources()
        {
            homePageInTabs.Title = Resx.AppResources.Home;
            profilePageInTabs.Title = Resx.AppResources.Profile;
            reservationsPageInTabs.Title = Resx.AppResources.Reservations;
        }

        protected override void OnAppearing()
        {
            // Reading the resources on every appearance shows the values current at that moment.
            InitializeResources();
        }
    }
}
