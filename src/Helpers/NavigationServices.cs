/*
 * Keeps a map from string keys to page types and uses it to build and show pages on the app's
 * current main page. A page type is registered once under a key. Each navigation call then
 * resolves the key, creates the page by reflection, and either pushes it, replaces the whole stack
 * with it, or pops a modal page. Exceptions from these calls are caught and shown to the user as
 * an alert rather than thrown to the caller. Instance hands out a shared object, but the public
 * constructor also allows separate instances, each with its own map.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using TeltaRel.ViewModel;
using TeltaRel.Resx;

namespace TeltaRel.Helpers
{
    public sealed class NavigationServices
    {
        /// <summary>
        /// Values are typed as object, but RegisterPage only adds Type values, which ResolvePage
        /// casts back.
        /// </summary>
        private readonly IDictionary<string, object> pageDictionary = new Dictionary<string, object>();
        private static NavigationServices instance;
        private static readonly object obj = new object();

        public NavigationServices()
        {
        }

        public static NavigationServices Instance
        {
            get
            {
                // The lock is taken on every read, so concurrent first calls still end up sharing
                // one instance.
                lock (obj)
                {
                    if (instance == null)
                    {
                        instance = new NavigationServices();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns null for a key that was never registered. A null key makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public Type ResolvePage(String keyPage)
        {
            Type viewType = null;
            object page;
            pageDictionary.TryGetValue(keyPage, out page);

            if (page != null)
            {
                viewType = (Type)page;
            }

            return viewType;
        }

        /// <summary>
        /// If the key is already present, its first type is kept and later registrations are
        /// ignored without notice.
        /// </summary>
        public void RegisterPage(String keyPage, Type page)
        {
            if (!pageDictionary.ContainsKey(keyPage))
                pageDictionary.Add(keyPage, page);
        }

        public void NavigateToPage(String pageKey)
        {
            try
            {
                var viewType = ResolvePage(pageKey);
                // An unknown key gives a null type, so CreateInstance throws and the catch below
                // shows the error alert.
                var page = Activator.CreateInstance(viewType);
                Application.Current.MainPage.Navigation.PushAsync(page as Page);

            }
            catch (Exception ex)
            {
                DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);

            }
        }

        public async void NavigateToPage(String pageKey, BaseViewModel viewModel)
        {
            try
            {
                var viewType = ResolvePage(pageKey);
                // The view model is passed as the only constructor argument, so the page type
                // needs a public constructor that takes it.
                var page = Activator.CreateInstance(viewType, viewModel);

                await Application.Current.MainPage.Navigation.PushAsync(page as Page);
            }

            catch (Exception ex)
            {
                DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        public async void NavigateToRootPage()
        {
            try
            {
                var viewType = ResolvePage("RootPage");
                var page = Activator.CreateInstance(viewType);

                // On Android the new page is pushed and the old pages removed; other
                // platforms replace MainPage with a new NavigationPage.
                if (Device.RuntimePlatform == Device.Android)
                {
                    // This is read before the push, so it holds every old page below the new one.
                    var currentPages = Application.Current.MainPage.Navigation.NavigationStack.ToList();
                    await Application.Current.MainPage.Navigation.PushAsync(page as Page);
                    // Removing after the push leaves only the new page; for example, stack [A, B]
                    // becomes [A, B, Root] and then [Root].
                    foreach (var currentPage in currentPages)
                        Application.Current.MainPage.Navigation.RemovePage(currentPage);
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(page as Page);
                }

            }
            catch (Exception ex)
            {
                DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        /// <summary>
        /// Same steps as NavigateToRootPage, but it uses the type registered under "LandingPage".
        /// </summary>
        public async void NavigatoToLanding()
        {
            try
            {

                var viewType = ResolvePage("LandingPage");
                var page = Activator.CreateInstance(viewType);

                if (Device.RuntimePlatform == Device.Android)
                {
                    var currentPages = Application.Current.MainPage.Navigation.NavigationStack.ToList();
                    await Application.Current.MainPage.Navigation.PushAsync(page as Page);
                    foreach (var currentPage in currentPages)
                        Application.Current.MainPage.Navigation.RemovePage(currentPage);
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(page as Page);
                }

            }
            catch (Exception ex)
            {
                DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        public async void PopModalPage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                DisplayeAlert(AppResources.ErrorAlertTitle, ex.Message);
            }
        }

        /// <summary>
        /// Shows the message on the current main page with the localized OK text. Callers in this
        /// class do not await it.
        /// </summary>
        public async void DisplayeAlert(String Title, String message)
        {
            await Application.Current.MainPage.DisplayAlert(Title, message, AppResources.OKButton);
        }

    }
}
