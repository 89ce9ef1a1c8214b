using TeltaRel.Enums;

namespace TeltaRel.Model
{
    /// <summary>
    /// An entry of the side menu (Title, Source, PageKey, Language) or of the profile list
    /// (ImgSource, Value, PageKey).
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }
        public MenuItemTemplate Source { get; set; }
        public string PageKey { get; set; }
        public bool isExpandable { get; set; }
        public string Language { get; set; }
        public string ImgSource { get; set; }
        public string Value { get; set; }
    }
}
