// Small working replacement of the club's member API server, which can't be had here: register,
// log in and list a member's own reservations. Loopback only; data from members.json, members
// registered while it runs are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace MemberApi
{
    public class SavingsCode
    {
        public string Code { get; set; }
        public string ClubId { get; set; }
    }

    public class Reservation
    {
        public long ReservationId { get; set; }
        public string ReservationType { get; set; }
        public string Resort { get; set; }
        public string Status { get; set; }
        public string CheckIn { get; set; }
    }

    public class Member
    {
        public long UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ClubId { get; set; }
        public string City { get; set; }
        public string SavingsCode { get; set; }
        public string LanguageId { get; set; }
        public List<Reservation> Reservations { get; set; } = new List<Reservation>();
    }

    public class MemberData
    {
        public List<SavingsCode> SavingsCodes { get; set; }
        public List<Member> Members { get; set; }
    }

    public static class Server
    {
        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { PropertyNamingPolicy = null };

        /// <summary>
        /// Builds the server; args are the host's (--urls http://127.0.0.1:5080).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var data = JsonSerializer.Deserialize<MemberData>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "members.json")));
            var tokens = new Dictionary<string, long>();
            var gate = new object();

            var builder = WebApplication.CreateBuilder(args);
            if (builder.Configuration["urls"] == null)
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            var app = builder.Build();

            object Account(Member m) => new { m.UserId, m.FirstName, m.LastName, m.Email, m.ClubId };
            IResult Reply(object body) => Results.Json(body, json);
            IResult Error(string message) => Reply(new { ResultType = "error", Message = message });

            app.MapPost("/v2/clubmembership/createdefault", (Member signup) =>
            {
                lock (gate)
                {
                    if (string.IsNullOrEmpty(signup.Email) || string.IsNullOrEmpty(signup.Password))
                        return Error("Email and password are required.");
                    if (data.Members.Any(m => string.Equals(m.Email, signup.Email, StringComparison.OrdinalIgnoreCase)))
                        return Error("A member with this email is already registered.");
                    var code = data.SavingsCodes.FirstOrDefault(c => c.Code == signup.SavingsCode);
                    if (code == null)
                        return Error("The savings code is not valid.");
                    signup.UserId = data.Members.Max(m => m.UserId) + 1;
                    signup.ClubId = code.ClubId;
                    signup.Reservations = new List<Reservation>();
                    data.Members.Add(signup);
                    return Reply(new { ResultType = "success", Message = "Member registered.", Account = Account(signup) });
                }
            });

            app.MapPost("/v2/clubmembership/login", (Member login) =>
            {
                lock (gate)
                {
                    var member = data.Members.FirstOrDefault(m =>
                        string.Equals(m.Email, login.Email, StringComparison.OrdinalIgnoreCase) && m.Password == login.Password);
                    if (member == null)
                        return Error("The email or password is incorrect.");
                    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                    tokens[token] = member.UserId;
                    return Reply(new { ResultType = "success", Message = "", Token = token, Account = Account(member) });
                }
            });

            app.MapGet("/v2/clubmembership/reservations", (long userId, HttpRequest request) =>
            {
                var header = request.Headers.Authorization.ToString();
                var token = header.StartsWith("Bearer ") ? header.Substring(7) : "";
                lock (gate)
                {
                    if (!tokens.TryGetValue(token, out var owner) || owner != userId)
                        return Results.Unauthorized();
                    return Reply(data.Members.First(m => m.UserId == userId).Reservations);
                }
            });

            return app;
        }

        public static void Main(string[] args)
        {
            Build(args).Run();
        }
    }
}
