// Stand-in for the phone platform that Xamarin.Forms runs on (what Forms.Init, the renderers and
// the device services do on Android). It is not a rebuilt platform: it gives Forms its services,
// keeps Application.Properties in a file, sends the page lifecycle as renderers do, and stands in
// for the browser and the dialogs by printing and recording them.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    public static class Phone
    {
        private static readonly object subscriber = new object();
        private static readonly HashSet<Page> shown = new HashSet<Page>();
        private static readonly HashSet<Page> watched = new HashSet<Page>();

        /// <summary>
        /// The folder that keeps Application.Properties between runs.
        /// </summary>
        public static string PropertiesFolder { get; set; } =
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhonePlatform");

        /// <summary>
        /// Every address given to Device.OpenUri, as it was given.
        /// </summary>
        public static List<string> OpenedUris { get; } = new List<string>();

        /// <summary>
        /// Every alert shown, as "title: message".
        /// </summary>
        public static List<string> Alerts { get; } = new List<string>();

        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, alert) =>
            {
                Alerts.Add($"{alert.Title}: {alert.Message}");
                Console.WriteLine($"alert: {alert.Title}: {alert.Message}");
                alert.SetResult(alert.Accept != null);
            });
            shown.Clear();
        }

        /// <summary>
        /// Shows the app's main page, sends Start and prints the page on screen.
        /// </summary>
        public static Application LoadApplication(Application app)
        {
            app.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Disappear(app.MainPage);
            };
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Appear(app.MainPage);
            };
            app.ModalPushed += (sender, e) =>
            {
                var modals = app.MainPage.Navigation.ModalStack;
                Disappear(modals.Count > 1 ? modals[modals.Count - 2] : app.MainPage);
                Appear(e.Modal);
            };
            app.ModalPopped += (sender, e) =>
            {
                Disappear(e.Modal);
                Appear(app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage);
            };
            Appear(app.MainPage);
            app.SendStart();
            Console.WriteLine("page: " + CurrentPage(app).GetType().Name);
            return app;
        }

        /// <summary>
        /// The page on screen: the top modal page or the main page, down through navigation pages.
        /// </summary>
        public static Page CurrentPage(Application app)
        {
            var page = app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
            while (page is NavigationPage navigation)
                page = navigation.CurrentPage;
            return page;
        }

        private static IEnumerable<Page> Children(Page page)
        {
            if (page is MasterDetailPage masterDetail)
                return new[] { masterDetail.Master, masterDetail.Detail };
            if (page is IPageContainer<Page> container)
                return new[] { container.CurrentPage };
            return Enumerable.Empty<Page>();
        }

        private static void Appear(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            Watch(page);
            shown.Add(page);
            page.SendAppearing();
            foreach (var child in Children(page))
                Appear(child);
        }

        private static void Disappear(Page page)
        {
            if (page == null || !shown.Remove(page))
                return;
            foreach (var child in Children(page))
                Disappear(child);
            page.SendDisappearing();
        }

        private static void Watch(Page page)
        {
            if (!watched.Add(page))
                return;
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (sender, e) =>
                {
                    if (!shown.Contains(navigation))
                        return;
                    var stack = navigation.Navigation.NavigationStack;
                    if (stack.Count > 1)
                        Disappear(stack[stack.Count - 2]);
                    Appear(e.Page);
                };
                navigation.Popped += (sender, e) =>
                {
                    if (!shown.Contains(navigation))
                        return;
                    Disappear(e.Page);
                    Appear(navigation.CurrentPage);
                };
                navigation.RemovePageRequested += (sender, e) => Disappear(e.Page);
            }
            else if (page is TabbedPage tabbed)
            {
                tabbed.PropertyChanging += (sender, e) =>
                {
                    if (e.PropertyName == nameof(TabbedPage.CurrentPage))
                        Disappear(tabbed.CurrentPage);
                };
                tabbed.CurrentPageChanged += (sender, e) =>
                {
                    if (shown.Contains(tabbed))
                        Appear(tabbed.CurrentPage);
                };
            }
        }
    }
}
