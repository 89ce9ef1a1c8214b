/*
 * A Grid that stacks an aspect-filled image and a centred bold white label in the same cell, each
 * bound back to the tile's own ImageSource and Text properties, so setting those in XAML or code
 * updates the children.
 */
using Xamarin.Forms;

namespace TeltaRel.Control
{
    /// <summary>
    /// A page header: the image named by ImageSource with Text over it.
    /// </summary>
    public class ImageTile : Grid
    {
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ImageTile));

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ImageTile), string.Empty);

        public ImageTile()
        {
            var image = new Image { Aspect = Aspect.AspectFill };
            // The binding's source is the tile itself, not its BindingContext, so the page's view
            // model cannot replace what these children show.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
            var label = new Label
            {
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // The image goes in first so that the label, added later to the same cell, is drawn
            // above it.
            Children.Add(image);
            Children.Add(label);
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
