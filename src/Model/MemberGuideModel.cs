using TeltaRel.View;

namespace TeltaRel.Model
{
    /// <summary>
    /// A section of the member guide: its title, its details and whether they are shown.
    /// </summary>
    public class MemberGuideModel : Banner
    {
        public bool IsVisible { get; set; }
    }
}
