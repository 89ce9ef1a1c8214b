using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PhonePlatform;
using TeltaRel.View;
using TeltaRel.ViewModel;
using Xamarin.Forms;
using Xunit;

// The app keeps static state (Application.Current, the singletons), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaRel.Tests
{
    /// <summary>
    /// Boots the app through the head against the member API replacement on a loopback port, with
    /// a fresh properties folder for each test.
    /// </summary>
    public static class Harness
    {
        private static readonly Lazy<string> api = new Lazy<string>(() =>
        {
            var server = MemberApi.Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            server.StartAsync().GetAwaiter().GetResult();
            return server.Urls.First() + "/";
        });

        public static string ApiAddress => api.Value;

        public static App Boot()
        {
            Phone.PropertiesFolder = Path.Combine(Path.GetTempPath(), "teltarel-" + Guid.NewGuid().ToString("N"));
            return Relaunch();
        }

        /// <summary>
        /// A new App on the same phone, as after the app was closed and opened again.
        /// </summary>
        public static App Relaunch()
        {
            Phone.Alerts.Clear();
            Phone.OpenedUris.Clear();
            return Head.Program.Boot(new[] { ApiAddress });
        }

        public static Page Current(App app) => Phone.CurrentPage(app);

        public static async Task WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition(), "timed out");
        }

        public static async Task<RootPage> Login(App app, string email = "ana.lopez@example.com", string password = "Sunny#2027")
        {
            var landing = (LandingViewModel)Current(app).BindingContext;
            landing.SignInCommand.Execute(null);
            landing.EmailAddress = email;
            landing.Password = password;
            landing.LoginCommand.Execute(null);
            await WaitFor(() => Current(app) is RootPage);
            return (RootPage)Current(app);
        }

        /// <summary>
        /// Moves the stored login's time back, as a clock would move forward.
        /// </summary>
        public static void AgeLogin(TimeSpan age)
        {
            var parts = ((string)Application.Current.Properties["LoginToken_key"]).Split('~');
            Application.Current.Properties["LoginToken_key"] = parts[0] + "~" + (long.Parse(parts[1]) - age.Ticks);
            Application.Current.SavePropertiesAsync().Wait();
        }

        public static HomeTabbedPage Tabs(RootPage root) => (HomeTabbedPage)((NavigationPage)root.Detail).CurrentPage;
    }
}
