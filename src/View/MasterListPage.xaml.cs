/*
 * Builds the side menu of a master-detail layout. It fills a list of menu entries from localized
 * resources, binds that list to the list view each time the page appears, and handles taps and a
 * language picker. Iframe entries pass their page key to the NavigateOnDetailPage callback, which
 * the owning page must assign. The logout entry clears the token and returns to the landing
 * screen. A language change updates the app culture, rebuilds and rebinds the entries, and sends
 * "LanguageChanged" through the same callback, while errors in either handler are shown as an
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeltaRel.Enums;
using TeltaRel.Helpers;
using TeltaRel.Interface;
using TeltaRel.Model;
using TeltaRel.Resx;
using TeltaRel.ServiceLoc;
using MenuItem = TeltaRel.Model.MenuItem;

using Xamarin.Forms;

namespace TeltaRel.View
{
    public partial class MasterListPage : ContentPage
    {
        private ILocalize localize;
        public Action<string> NavigateOnDetailPage;
        private List<MenuItem> lstItem = new List<MenuItem>();
        private string langarray = "LanguageArray";

        public MasterListPage()
        {
            InitializeComponent();
            // The picker's choices are the LanguageEnum names in declaration order, stored as a
            // page resource under the langarray key.
            Resources[langarray] = new List<string>(Enum.GetNames(typeof(LanguageEnum)));
        }

        protected override void OnAppearing()
        {
            // The entries are rebuilt on every appearance so that their titles follow the current
            // AppResources culture.
            InitializetheListIem();
            menuListView.ItemsSource = lstItem;
            // localize is only assigned here, so the language handler relies on OnAppearing having
            // run first.
            localize = ServiceLocator.Instance.Resolve<ILocalize>();
        }

        void MenuListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem != null)
                {
                    var selectedItem = e.SelectedItem as MenuItem;
                    if (selectedItem.Source.Equals(MenuItemTemplate.Iframe))
                    {
                        NavigateOnDetailPage.Invoke(selectedItem.PageKey);
                    }
                    else if (selectedItem.Source.Equals(MenuItemTemplate.Logout))
                    {
                        App.ClearToken();
                        NavigationServices.Instance.NavigatoToLanding();
                    }

                    // Clearing the selection lets the same entry be tapped again. Setting it to
                    // null raises this handler again, and the null check above ignores that call.
                    menuListView.SelectedItem = null;
                }
            }
            catch (Exception ex)
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        void Language_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                Picker currentPicker = (Picker)sender;
                int selectedIndex = currentPicker.SelectedIndex;

                // SelectedIndex is -1 when nothing is picked, so nothing happens in that case.
                if (selectedIndex >= 0)
                {
                    // First throws if there is no Language entry, but InitializetheListIem always
                    // adds one as the last item.
                    var selectedItem = lstItem.First(r => r.Source.Equals(MenuItemTemplate.Language));
                    int itemIndex = lstItem.IndexOf(selectedItem);
                    string lang = currentPicker.SelectedItem as string;
                    lstItem[itemIndex].Language = lang;

                    // The picker text is parsed back to its enum value. For example, if
                    // App.UserLanguage is already 1 and the user picks the name whose value is 1,
                    // the block below is skipped.
                    int Language = (int)Enum.Parse(typeof(LanguageEnum), lang);

                    if (!App.UserLanguage.Equals(Language))
                    {
                        App.UserLanguage = Language;
                        // The same integer is looked up as a LanguageCultureEnum name, so the two
                        // enums are paired by numeric value.
                        AppResources.Culture = ServiceLocator.Instance.Resolve<ILocalize>().GetCurrentCultureInfo(Enum.GetName(typeof(LanguageCultureEnum), Language));
                        localize.SetLocale(Enum.GetName(typeof(LanguageCultureEnum), Language));
                        InitializetheListIem();
                        // Setting ItemsSource to null first makes the list view read the same list
                        // instance again after its contents were replaced.
                        menuListView.ItemsSource = null;
                        menuListView.ItemsSource = lstItem;
                        NavigateOnDetailPage.Invoke("LanguageChanged");
                    }
                }
            }
            catch (Exception ex)
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        void InitializetheListIem()
        {
            lstItem.Clear();
            lstItem.Add(new MenuItem() { Title = AppResources.HotelsLabel, Source = MenuItemTemplate.Iframe, PageKey = "Hotels", isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.CruisesLabel, Source = MenuItemTemplate.Iframe, PageKey = "Cruises", isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.CarsLabel, Source = MenuItemTemplate.Iframe, PageKey = "Cars", isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.VacationHomesLabel, Source = MenuItemTemplate.Iframe, PageKey = "VacationHomes", isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.FlightsLabel, PageKey = "Flight", Source = MenuItemTemplate.Iframe, isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.ActiviteLabel, Source = MenuItemTemplate.Iframe, PageKey = "Activities", isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.MarketPlaceLabel, PageKey = "MarketPlace", Source = MenuItemTemplate.Iframe, isExpandable = false });
            lstItem.Add(new MenuItem() { Title = AppResources.MyAccount, Source = MenuItemTemplate.Iframe, PageKey = "MyAccount", isExpandable = false });
            // The logout entry has no title or page key, because the selection handler recognizes
            // it only by its Source.
            lstItem.Add(new MenuItem() { Source = MenuItemTemplate.Logout, isExpandable = false });
            // This entry shows the current language as the LanguageEnum name for App.UserLanguage.
            lstItem.Add(new MenuItem { Source = MenuItemTemplate.Language, Language = Enum.GetName(typeof(LanguageEnum), App.UserLanguage) });
        }
    }
}
