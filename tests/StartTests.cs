/*
 * Smoke-tests the running host: home page, role-based menus, the role list, token checks and the
 * Swagger documents. Tokens are forged with the issuer, key and audience read from the host's
 * settings, so a token that differs in just one of these must be treated as anonymous, which shows
 * as an empty menu.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace Fensator.Tests
{
    [Collection("host")]
    public class StartTests
    {
        readonly Host _host;
        public StartTests(Host host) { _host = host; }

        [Fact]
        public void HomePageShowsTheTitle()
        {
            // The raw page is read without a token or body.
            var page = _host.Send(HttpMethod.Get, "", null, null).Content.ReadAsStringAsync().Result;
            Assert.Contains("<title>Fundo de Arte e Cultura</title>", page);
        }

        [Fact]
        public void MenuFollowsTheUsersRole()
        {
            var admin = _host.Call(HttpMethod.Get, "api/appaccount/GetMenu", _host.Login(Host.Admin, Host.AdminPassword));
            Assert.Contains("Edital", admin.Select(x => (string)x["Id"]));

            _host.CreateLogin("menu.proponente", "Proponente");
            var proponente = _host.Call(HttpMethod.Get, "api/appaccount/GetMenu", _host.Login("menu.proponente", "senha"));
            // The order is asserted exactly, and entries without an Id read as null.
            Assert.Equal(new[] { "Home", null, "Proponente", null, "Inscrição", null }, proponente.Select(x => (string)x["Id"]));

            // An anonymous caller gets an empty menu, not an error.
            Assert.Empty(_host.Call(HttpMethod.Get, "api/appaccount/GetMenu", null));
        }

        [Fact]
        public void RolesComeFromTheDatabase()
        {
            var roles = _host.Call(HttpMethod.Get, "api/appaccount/GetRoles", null).Select(x => (string)x["Descricao"]);
            // The order must match exactly.
            Assert.Equal(new[] { "Administrador", "Proponente", "Habilitador", "Parecerista", "Conselheiro", "FuncionarioFAC" }, roles);
        }

        [Fact]
        public void TokenWithAnotherKeyOrAudienceIsNotAUser()
        {
            // Builds an HMAC-SHA256 token valid for one hour for a user named intruso with the
            // administrator role.
            string Forge(byte[] key, string audience) => new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                Host.Setting("ISSUER"), audience, new[] { new Claim("unique_name", "intruso"), new Claim("role", "Administrador") },
                expires: System.DateTime.UtcNow.AddHours(1),
                signingCredentials: new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256)));

            var key = Base64UrlEncoder.DecodeBytes(Host.Setting("SYMMETRIC_SECRET_KEY"));
            // With the configured key and audience, the role claim alone yields a menu, although
            // no such user was created.
            Assert.NotEmpty(_host.Call(HttpMethod.Get, "api/appaccount/GetMenu", Forge(key, Host.Setting("AUDIENCE"))));
            // A token signed with another key gives the anonymous, empty menu.
            Assert.Empty(_host.Call(HttpMethod.Get, "api/appaccount/GetMenu", Forge(Encoding.UTF8.GetBytes("another-key-of-thirty-two-bytes!"), Host.Setting("AUDIENCE"))));
            Assert.Empty(_host.Call(HttpMethod.Get, "api/appaccount/GetMenu", Forge(key, "another-audience")));
        }

        [Fact]
        public void ApiDocsListTheOperations()
        {
            var docs = _host.Call(HttpMethod.Get, "swagger/docs/1", null);
            Assert.Equal("2.0", (string)docs["swagger"]);
            // The operation documented for GetMenu must carry a summary.
            Assert.NotNull(docs["paths"]["/api/appaccount/GetMenu"]["get"]["summary"]);
            Assert.Equal(HttpStatusCode.OK, _host.Send(HttpMethod.Get, "swagger/ui/index", null, null).StatusCode);
        }
    }
}
