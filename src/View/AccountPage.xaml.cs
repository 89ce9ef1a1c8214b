/*
 * Shows the user's profile: each time the page appears it installs a new account view model and
 * fills the title and name, ID and email labels from localized resource text and static App
 * values. Tapped list items are deselected.
 */
using TeltaRel.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeltaRel.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountPage : ContentPage
	{
		public AccountPage()
		{
			InitializeComponent();
			BindingContext = new ViewModel.AccountViewModel();
		}

		protected override void OnAppearing()
		{
            // A fresh view model replaces the constructor's one on every appearance.
            BindingContext = new ViewModel.AccountViewModel();
            Title = AppResources.Profile;
			lblUserFullName.Text = AppResources.Name + " : " + App.UserFullName;
			lblUserID.Text = AppResources.UserID + " : " + App.UserID;
			lblEmailAddress.Text = AppResources.Email + " : " + App.EmailAddress;
		}

		private void AccountList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (e.Item == null) return; //has been set to null, do not 'process' tapped event
			// Clears the selection highlight the tap left behind.
			if (sender is ListView lv) lv.SelectedItem = null; //de - select
		}
	}
}
