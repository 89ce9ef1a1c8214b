/*
 * Code-behind for a page with email and password entries that slides the whole content up while
 * either entry has focus in landscape, and back down when it loses focus. The constructor sets the
 * background image aspect per platform and subscribes to size changes. On iOS tablets, each size
 * change re-wires the focus handlers to match the orientation. A focused entry is then refocused
 * so the slide runs again for the new size.
 */
using System;
using Xamarin.Forms;
using TeltaRel.Translator;
using TeltaRel.ViewModel;
using TeltaRel.Helpers;
using TeltaRel.Resx;

namespace TeltaRel.View
{
	public partial class LandingPage : ContentPage
	{
        public LandingPage()
        {
            InitializeComponent();

            // Android stretches the background image, while other platforms keep its aspect ratio.
            if (Device.RuntimePlatform == Device.Android)
                bgimage.Aspect = Aspect.Fill;
            else
            {
                bgimage.Aspect = Aspect.AspectFit;

                if (this.Width > this.Height)
                {
                    entryEmail.Focused += InputFocused;
                    entryPassword.Focused += InputFocused;
                    entryPassword.Unfocused += InputUnfocused;
                    entryEmail.Unfocused += InputUnfocused;
                }
            }

            // On iOS tablets, the focus handlers are mainly wired here, on each layout or
            // rotation.
            this.SizeChanged += DeviceRotation;
		}

        void DeviceRotation(object sender, EventArgs e)
        {
            try
            {
                if (Device.Idiom.Equals(TargetIdiom.Tablet) && Device.RuntimePlatform.Equals(Device.iOS))
                {
                    if (this.Width > this.Height)
                    {
                        // Removing before adding leaves one subscription per event, because
                        // removing a handler that isn't attached does nothing.
                        entryEmail.Focused -= InputFocused;
                        entryEmail.Unfocused -= InputUnfocused;
                        entryPassword.Focused -= InputFocused;
                        entryPassword.Unfocused -= InputUnfocused;
                        entryEmail.Focused += InputFocused;
                        entryEmail.Unfocused += InputUnfocused;
                        entryPassword.Focused += InputFocused;
                        entryPassword.Unfocused += InputUnfocused;
                    }
                    else
                    {
                        // In portrait no handlers stay attached, so focus never moves the content.
                        entryEmail.Focused -= InputFocused;
                        entryEmail.Unfocused -= InputUnfocused;
                        entryPassword.Focused -= InputFocused;
                        entryPassword.Unfocused -= InputUnfocused;
                    }

                    // Unfocus then Focus fires the handlers again, so the offset is recomputed for
                    // the new page size.
                    if (entryEmail.IsFocused)
                    {
                        entryEmail.Unfocus();
                        entryEmail.Focus();
                    }
                    else if (entryPassword.IsFocused)
                    {
                        entryPassword.Unfocus();
                        entryPassword.Focus();
                    }
                }
            }
            catch (Exception e1)
            {
                // Any exception is shown as an alert and not thrown out of the event handler.
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, e1.Message);
            }
        }

        async void InputFocused(object sender, EventArgs args)
        {
            // Example: frame height 200 gives 460, page height 800 gives center 400, so the
            // content rises by 460 - 400 - 50 = 10 over 550 ms.
            var bottomPosition = 360 + loginFram.Height / 2;

            var center = this.Height / 2;

            if (center < bottomPosition)
                {
                    var diffrence = bottomPosition - center - 50;
                    await Content.LayoutTo(new Rectangle(0,
                                                         -diffrence,
                                                         Content.Bounds.Width,
                                                         Content.Bounds.Height), 550, Easing.Linear);
                }
		}

		async void InputUnfocused(object sender, EventArgs args)
		{
            // The content returns to y = 0 over 250 ms, whatever offset was applied.
            await Content.LayoutTo(new Rectangle(0,
                                                 0,
                                                 Content.Bounds.Width,
                                                 Content.Bounds.Height), 250);
		}
	}
}
