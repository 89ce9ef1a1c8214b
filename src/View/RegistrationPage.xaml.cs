/*
 * Code-behind for a page whose only handler closes it by popping the modal stack through a shared
 * navigation service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json;
using TeltaRel.Helpers;

namespace TeltaRel.View
{
    public partial class RegistrationPage : ContentPage
    {
        public RegistrationPage()
        {
            // Builds the XAML-defined layout, which must run before the button can raise its click
            // handler.
            this.InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            NavigationServices.Instance.PopModalPage();

        }

    }

    
}
