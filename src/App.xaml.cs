/*
 * Boots the Xamarin.Forms app. It registers named pages with NavigationServices, picks the start
 * page from the saved login state, and applies the saved language culture. Session data lives in
 * Application.Current.Properties behind static properties, and each setter saves with
 * SavePropertiesAsync. The login token is stored with its creation time in UTC ticks after a '~'.
 * GetToken treats it as expired after ten minutes unless ISWebRequested is true, and OnResume
 * repeats that check to send the user back to the landing page.
 */
using TeltaRel.Helpers;
using TeltaRel.Interface;
using TeltaRel.Resx;
using TeltaRel.ServiceLoc;
using TeltaRel.View;
using System;
using Xamarin.Forms;
namespace TeltaRel
{
    public partial class App : Application
    {
        /// <summary>
        /// The constructor and OnResume use these only as out targets for GetToken.
        /// </summary>
        string token;
        bool valid;
        public App()
        {
            InitializeComponent();
            // Page names are registered before any start page is built.
            RegisterAppPages();
            // The root page of your application
          
            GetToken(out token, out valid);
            // RootPage is shown only when the token is still valid and a user ID is stored. An
            // expired token runs ClearToken inside GetToken, which also removes UserID, so that
            // path always ends on LandingPage.
            if (valid)
            {
                string strUserID;
                bool userResult;
                GetUserID(out strUserID, out userResult);
                if (userResult)
                {
                    MainPage = new NavigationPage(new RootPage());
                }
                else
                {
                    MainPage = new NavigationPage(new LandingPage());
                }
            }
            else
            {
                MainPage = new NavigationPage(new LandingPage());
            }

            // The culture is applied after the start page is chosen. The stored language number is
            // turned into a LanguageCultureEnum name. With no stored value, UserLanguage falls
            // back to the English value.
            AppResources.Culture = ServiceLocator.Instance.Resolve<ILocalize>().GetCurrentCultureInfo(Enum.GetName(typeof(Enums.LanguageCultureEnum), UserLanguage));
            ServiceLocator.Instance.Resolve<ILocalize>().SetLocale(Enum.GetName(typeof(Enums.LanguageCultureEnum), UserLanguage));
        }

        protected override void OnStart()
        {
            // Handle when your app starts
           
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            // Check the token vali date
            // If token is expired go to login screen otherwise allow him to continue with valid token
            if (!ISWebRequested && !string.IsNullOrEmpty(Token))
            {
                // Expiry is rechecked only when a token exists and ISWebRequested is false,
                // because with the flag set GetToken accepts any stored token.
                GetToken(out token, out valid);
                if (!valid)
                {
                    NavigationServices.Instance.NavigatoToLanding();
                }
            }
        }
        void RegisterAppPages()
        {
            NavigationServices.Instance.RegisterPage("WebPage", typeof(WebPage));
            NavigationServices.Instance.RegisterPage("LandingPage", typeof(LandingPage));
            NavigationServices.Instance.RegisterPage("RootPage", typeof(RootPage));
            NavigationServices.Instance.RegisterPage("ReservationPage", typeof(ReservationPage));
            NavigationServices.Instance.RegisterPage("SupportPage", typeof(SupportPage));
            NavigationServices.Instance.RegisterPage("AccountPage", typeof(AccountPage));
            NavigationServices.Instance.RegisterPage("MemberGuidePage", typeof(MemberGuidePage));
            NavigationServices.Instance.RegisterPage("PrivacyPolicyPage", typeof(PrivacyPolicyPage));
            NavigationServices.Instance.RegisterPage("SellerOfTravelPage", typeof(SellerOfTravelPage));
            NavigationServices.Instance.RegisterPage("HomeTabbedPage", typeof(HomeTabbedPage));
        }

        /// <summary>
        /// The raw stored form is "token~ticks". Callers go through SetToken and GetToken, not this
        /// property.
        /// </summary>
        static string Token
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("LoginToken_key"))
                {
                    return (string)Application.Current.Properties["LoginToken_key"];
                }
                return string.Empty;
            }
            set
            {
                Application.Current.Properties["LoginToken_key"] = value;
                // The task that SavePropertiesAsync returns is not awaited, so the setter returns
                // before the save completes. Every setter below does the same.
                Application.Current.SavePropertiesAsync();
            }
        }

        public static string UserID
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("UserID"))
                {
                    return (string)Application.Current.Properties["UserID"];
                }
                return "";
            }
            set
            {
                Application.Current.Properties["UserID"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }
        public static string EmailAddress
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("EmailAddress"))
                {
                    return (string)Application.Current.Properties["EmailAddress"];
                }
                return string.Empty;
            }
            set
            {
                Application.Current.Properties["EmailAddress"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        public static string UserFullName
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("UserFullName"))
                {
                    return (string)Application.Current.Properties["UserFullName"];
                }
                return string.Empty;
            }
            set
            {
                Application.Current.Properties["UserFullName"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// The value is stored as an int, and a missing key reads as the English enum value cast to
        /// int.
        /// </summary>
        public static int UserLanguage
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("UserLanguage"))
                {
                    return (int)Application.Current.Properties["UserLanguage"];
                }
                return (int)Enums.LanguageEnum.English;
            }
            set
            {
                Application.Current.Properties["UserLanguage"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// The value is stored under "FirstTimeWebRequest". While it is true, GetToken skips the
        /// age check entirely.
        /// </summary>
        public static bool ISWebRequested
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("FirstTimeWebRequest"))
                {
                    return (bool)Application.Current.Properties["FirstTimeWebRequest"];
                }
                return false;
            }
            set
            {
                Application.Current.Properties["FirstTimeWebRequest"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        public static bool LanguageChanged
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("LanguageChangedKey"))
                {
                    return (bool)Application.Current.Properties["LanguageChangedKey"];
                }
                return false;
            }
            set
            {
                Application.Current.Properties["LanguageChangedKey"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// Both outputs start empty and false, and they change only for a non-empty stored token.
        /// Example: "abc~T" splits into "abc" and T. If ISWebRequested is false, T is parsed as
        /// ticks. If less than 600000 ms (ten minutes) has passed since then, "abc" and true are
        /// returned. Otherwise ClearToken runs and the outputs stay empty and false.
        /// </summary>
        public static void GetToken(out string token, out bool result)
        {
            token = string.Empty;
            result = false;
            var checkToken = Token;
            if (!string.IsNullOrEmpty(checkToken))
            {
                string[] tokenArray = checkToken.Split(new char[] { '~' });
                if (!ISWebRequested)
                {
                    DateTime tokenTime = new DateTime(long.Parse(tokenArray[1]));
                    if ((DateTime.UtcNow.Subtract(tokenTime).TotalMilliseconds) < 600000)
                    {
                        token = tokenArray[0];
                        result = true;
                    }
                    else
                    {
                        ClearToken();
                    }
                }
                else
                {
                    token = tokenArray[0];
                    result = true;
                }
            }
        }

        public static void SetToken(string token)
        {
            // The UTC tick count appended here is the creation time that GetToken measures the
            // ten-minute window from.
            Token = string.Format("{0}{1}{2}", token, '~', DateTime.UtcNow.Ticks.ToString());
        }
        public static void SetUserDetails(string strUserID)
        {
            UserID = strUserID;
        }
        /// <summary>
        /// This removes the token, language, both flags and the user ID. EmailAddress, UserFullName
        /// and ClubID are kept. Because UserLanguage has just been removed, the culture applied
        /// here is the English default.
        /// </summary>
        public static void ClearToken()
        {
           Application.Current.Properties.Remove("LoginToken_key");
            Application.Current.Properties.Remove("UserLanguage");
            Application.Current.Properties.Remove("FirstTimeWebRequest");
            Application.Current.Properties.Remove("LanguageChangedKey");
            Application.Current.Properties.Remove("UserID");
            AppResources.Culture = ServiceLocator.Instance.Resolve<ILocalize>().GetCurrentCultureInfo(Enum.GetName(typeof(Enums.LanguageCultureEnum), UserLanguage));
            ServiceLocator.Instance.Resolve<ILocalize>().SetLocale(Enum.GetName(typeof(Enums.LanguageCultureEnum), UserLanguage));
            Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Result is true only for a non-empty stored ID, and the returned ID is empty whenever
        /// result is false.
        /// </summary>
        public static void GetUserID(out string strUserID, out bool result)
        {
            strUserID = string.Empty;
            var userid = UserID;
            result = false;
            if (!string.IsNullOrEmpty(userid))
            {
                strUserID = userid;
                result = true;
            }
        }
        /// <summary>
        /// ClubID is not among the keys ClearToken removes, so it survives token expiry.
        /// </summary>
        public static string ClubID
        {
            get
            {
                if (Application.Current.Properties.ContainsKey("ClubID"))
                {
                    return (string)Application.Current.Properties["ClubID"];
                }
                return string.Empty;
            }
            set
            {
                Application.Current.Properties["ClubID"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }
    }
}
