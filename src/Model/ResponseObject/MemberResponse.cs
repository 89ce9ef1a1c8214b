namespace TeltaRel.Model.ResponseObject
{
    /// <summary>
    /// The member API's reply to createdefault and login. ResultType is "success" or "error";
    /// Token is given by login only.
    /// </summary>
    public class MemberResponse
    {
        public string ResultType { get; set; }
        public string Message { get; set; }
        public string Token { get; set; }
        public MemberAccount Account { get; set; }
    }

    public class MemberAccount
    {
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string ClubId { get; set; }
    }
}
