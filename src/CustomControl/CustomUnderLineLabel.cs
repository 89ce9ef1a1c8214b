using Xamarin.Forms;

namespace TeltaRel.CustomControl
{
    /// <summary>
    /// A Label that the platform draws underlined, as a link.
    /// </summary>
    public class CustomUnderLineLabel : Label
    {
        public CustomUnderLineLabel()
        {
            TextDecorations = TextDecorations.Underline;
        }
    }
}
