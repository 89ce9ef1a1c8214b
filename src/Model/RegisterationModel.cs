/*
 * A plain holder with no checks; Services sends it through JsonConvert with default settings, so
 * these property names become the JSON keys.
 */
namespace TeltaRel.Model
{
    /// <summary>
    /// The body of a createdefault request.
    /// </summary>
    public class RegisterationModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string City { get; set; }
        public string SavingsCode { get; set; }
        public string LanguageId { get; set; }
    }
}
