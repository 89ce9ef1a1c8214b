using PhonePlatform;
using TeltaRel.Interface;
using TeltaRel.ServiceLoc;
using TeltaRel.Service_Point;

namespace TeltaRel.Head
{
    /// <summary>
    /// The app's head on the stand-in phone platform, as MainActivity is on Android.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the platform and loads the app. args[0], when given, is the member API address.
        /// </summary>
        public static App Boot(string[] args)
        {
            Phone.Init();
            // The XAML's Translate asks for ILocalize while the first page is built.
            ServiceLocator.Instance.Register<ILocalize>(new Localize());
            if (args.Length > 0)
                Services.ApiAddress = args[0];
            return (App)Phone.LoadApplication(new App());
        }

        public static void Main(string[] args)
        {
            Boot(args);
        }
    }
}
