/*
 * Plain data holder pairing a title with detail text for display.
 */
namespace TeltaRel.View
{
    public class Banner
    {
        public string Title { get; set; }
        public string Details { get; set; }

        public Banner() { }
    }
}
