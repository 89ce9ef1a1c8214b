using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
    /// <summary>
    /// An Entry with a border; the platform draws it in BorderColor.
    /// </summary>
    public class CustomBorderdEntry : Entry
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomBorderdEntry), Color.Default);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
    }
}
