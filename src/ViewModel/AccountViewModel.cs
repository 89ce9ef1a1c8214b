/*
 * Builds the fixed four-entry profile list with localized labels and turns a selection into
 * navigation by page key.
 */
using System.Collections.Generic;
using TeltaRel.Helpers;
using TeltaRel.Model;
using TeltaRel.Resx;

namespace TeltaRel.ViewModel
{
    public class AccountViewModel : BaseViewModel
    {
        private MenuItem menuSelected;

        public List<MenuItem> MenuList { get; }

        /// <summary>
        /// Selecting an entry opens its page; the page clears the selection again, which opens
        /// nothing.
        /// </summary>
        public MenuItem MenuSelected
        {
            get { return menuSelected; }
            set
            {
                // Navigates only when SetProperty returns true, which BaseViewModel decides, and
                // never for null.
                if (SetProperty(ref menuSelected, value) && value != null)
                    NavigationServices.Instance.NavigateToPage(value.PageKey);
            }
        }

        public AccountViewModel()
        {
            // Labels are read from AppResources once, at construction, so a later language change
            // shows only in a new instance.
            MenuList = new List<MenuItem>
            {
                new MenuItem { ImgSource = "ic_MemberGuide", Value = AppResources.MemberGuide, PageKey = "MemberGuidePage" },
                new MenuItem { ImgSource = "ic_FAQ", Value = AppResources.FAQ, PageKey = "SupportPage" },
                new MenuItem { ImgSource = "ic_PrivacyPolicy", Value = AppResources.PrivacyPolicy, PageKey = "PrivacyPolicyPage" },
                new MenuItem { ImgSource = "ic_SellerOfTravel", Value = AppResources.SellerOfTravel, PageKey = "SellerOfTravelPage" },
            };
        }
    }
}
