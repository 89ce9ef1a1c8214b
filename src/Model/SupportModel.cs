namespace TeltaRel.Model
{
    /// <summary>
    /// A question of the FAQ, with its answer in Details.
    /// </summary>
    public class SupportModel : MemberGuideModel
    {
    }
}
