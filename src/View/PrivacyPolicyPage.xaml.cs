/*
 * Sets the page title and two detail labels from localized resource strings after the XAML
 * components are initialized.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeltaRel.View
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PrivacyPolicyPage : ContentPage
	{
		public PrivacyPolicyPage ()
		{
			InitializeComponent ();
			this.Title = TeltaRel.Resx.AppResources.PrivacyPolicy;
			lblDetails.Text = TeltaRel.Resx.AppResources.PrivacyPolicyDetails;
			lblDetails1.Text = TeltaRel.Resx.AppResources.PrivacyPolicyDetails1;
		}
	}
}
