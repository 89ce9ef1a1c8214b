using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
    /// <summary>
    /// A Picker that the platform draws with the drop-down image named by Image.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
