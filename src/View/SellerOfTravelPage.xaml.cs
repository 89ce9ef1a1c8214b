/*
 * Sets the page title and three labels to localized seller-of-travel text from the resource class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeltaRel.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SellerOfTravelPage : ContentPage
    {
        public SellerOfTravelPage()
        {
            // Runs first, because the named labels are assigned only when the XAML loads.
            InitializeComponent();

            Title = Resx.AppResources.SellerOfTravel;
            lblSellerOfTravel.Text = Resx.AppResources.SellerOfTravel;
            lblTitle.Text = Resx.AppResources.SellerOfTravel;
            lblDetails.Text = Resx.AppResources.SellerOfTravelDetail;
        }
    }
}
