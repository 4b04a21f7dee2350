/*
 * Integration tests for the year's lists (segments, natures, document types) and for staff and
 * evaluators, all driven through the running program over HTTP. Each test logs in as administrator
 * through the shared Host fixture and then creates, reads, updates and deletes records through the
 * API. Names get a random suffix so that repeated runs do not clash. The staff tests also check
 * that each person's login user follows the record, read back from the sign-in service through
 * LoginUser. Refused checks the 400 answer and its ordered messages.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>The year's lists (segments, natures, document types) and the staff and evaluators with their login users.</summary>
    [Collection("host")]
    public class CadastroTests
    {
        readonly Host _host;
        readonly string _admin;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh administrator
        /// token from the shared Host.
        /// </summary>
        public CadastroTests(Host host) { _host = host; _admin = host.Login(Host.Admin, Host.AdminPassword); }

        JToken Get(string path) => _host.Call(HttpMethod.Get, path, _admin);
        /// <summary>
        /// The first 8 hex characters of a Guid without dashes, so each run makes new descriptions
        /// and user names.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        string[] Refused(HttpMethod method, string path, object body)
        {
            // Send returns the raw response instead of a parsed body, so that the 400 status can
            // be checked.
            var response = _host.Send(method, path, _admin, body);
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // The body must be a JSON array of strings; their order is kept, so tests can compare
            // the exact sequence of messages.
            return JArray.Parse(response.Content.ReadAsStringAsync().Result).Select(x => (string)x).ToArray();
        }

        /// <summary>The login user as the sign-in stand-in keeps it, or null.</summary>
        static JToken LoginUser(string user)
        {
            using (var client = new HttpClient())
            {
                // A 404 from the sign-in service means the user does not exist there; any other
                // answer is parsed as the user's JSON.
                var answer = client.GetAsync(Host.SignIn + "users/" + user).Result;
                return answer.StatusCode == HttpStatusCode.NotFound ? null : JToken.Parse(answer.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void YearListsAreCreatedUpdatedAndDeleted()
        {
            // Single throws unless exactly one reference year has Status 1 (active).
            var current = Get("api/reference").Single(x => (int)x["Status"] == 1);
            // An inactive year between 1900 and 1989, so the old row belongs to a different year
            // than the active one.
            var otherYear = (int)_host.Call(HttpMethod.Post, "api/reference", _admin, new { Year = 1900 + new Random().Next(90), Status = 0 });
            foreach (var (path, perYear) in new[] { ("api/segmento", "api/segmento/GetSegmentosPorReferencia"), ("api/natureza", "api/natureza/GetNaturezasPorReferencia") })
            {
                var name = Unique("Lista ");
                // The old one first, so the year's row never has the reference's own id.
                var old = (int)_host.Call(HttpMethod.Post, path, _admin, new { Descricao = name + " antiga", Referencia = new { Id = otherYear } });
                var id = (int)_host.Call(HttpMethod.Post, path, _admin, new { Descricao = name, Referencia = current, Formacao = true, SegmentoProprioFicha = true });
                // The per-year endpoint lists only the active year's rows, so only the new row is
                // expected and the old year's row is not.
                var listed = Get(perYear).Where(x => ((string)x["Descricao"]).StartsWith(name)).ToArray();
                Assert.Equal(new[] { id }, listed.Select(x => (int)x["Id"]));
                // The plain list holds rows of every year, so both rows are found.
                Assert.Equal(2, Get(path).Count(x => ((string)x["Descricao"]).StartsWith(name)));

                // The row goes back as the year's list gave it: its year stays, and the year itself is not rewritten.
                listed[0]["Descricao"] = name + " b";
                // The row is sent back exactly as the per-year list gave it, including its nested
                // Referencia.
                _host.Call(HttpMethod.Put, path, _admin, listed[0]);
                var saved = Get(path + "/" + id);
                Assert.Equal(name + " b", (string)saved["Descricao"]);
                // The row is still tied to the active year.
                Assert.Equal((int)current["Id"], (int)saved["Referencia"]["Id"]);
                // Comparing the serialized JSON shows that saving the row left the reference year
                // unchanged.
                Assert.Equal(current.ToString(), Get("api/reference/" + current["Id"]).ToString());

                // Both rows are removed, so the prefix must vanish from the list.
                foreach (var x in new[] { id, old }) _host.Call(HttpMethod.Delete, path + "/" + x, _admin);
                Assert.DoesNotContain(Get(path), x => ((string)x["Descricao"]).StartsWith(name));
            }

            var tipo = Unique("Documento ");
            var tipoId = (int)_host.Call(HttpMethod.Post, "api/tipodocumento", _admin, new { Descricao = tipo, TipoPessoa = 1 });
            // TipoPessoa moves from 1 to 2, and the list must show the new value.
            _host.Call(HttpMethod.Put, "api/tipodocumento", _admin, new { Id = tipoId, Descricao = tipo, TipoPessoa = 2 });
            Assert.Equal(2, (int)Get("api/tipodocumento").Single(x => (int)x["Id"] == tipoId)["TipoPessoa"]);
            _host.Call(HttpMethod.Delete, "api/tipodocumento/" + tipoId, _admin);
            // After a delete, the GET answers a JSON null and not 404.
            Assert.Equal(JTokenType.Null, Get("api/tipodocumento/" + tipoId).Type);
        }

        [Fact]
        public void EmptyDescriptionIsRefused()
        {
            Assert.Equal(new[] { "A descrição do segmento é obrigatória." }, Refused(HttpMethod.Post, "api/segmento", new { Descricao = "", Referencia = new { Id = 1 } }));
            // With both fields missing, both messages come back, the description message first.
            Assert.Equal(new[] { "A descrição da netureza é obrigatória.", "A referência é obrigatória." }, Refused(HttpMethod.Post, "api/natureza", new { Descricao = "" }));
            Assert.Equal(new[] { "A descrição da netureza é obrigatória." }, Refused(HttpMethod.Post, "api/natureza", new { Referencia = new { Id = 1 } }));
            // Contains is used because other messages may come with this one.
            Assert.Contains("A descricao é obrigatória.", Refused(HttpMethod.Post, "api/tipodocumento", new { TipoPessoa = 1 }));
        }

        [Fact]
        public void StaffAndEvaluatorsKeepTheirLoginUsers()
        {
            // Each tuple gives the endpoint, the single role its login user must get, and the name
            // field, which is "Nome" for staff and "NomeCompleto" for the others.
            foreach (var (path, role, name) in new[] { ("api/funcionario", "FuncionarioFAC", "Nome"), ("api/habilitador", "Habilitador", "NomeCompleto"),
                ("api/parecerista", "Parecerista", "NomeCompleto"), ("api/conselheiro", "Conselheiro", "NomeCompleto") })
            {
                var user = Unique("pessoa.");
                // The CPF here is accepted; the invalid-input test changes only its last digit to
                // get a refusal.
                var person = new JObject { [name] = "Pessoa " + user, ["Cpf"] = "529.982.247-25", ["Email"] = user + "@teste.br", ["Usuario"] = user, ["Senha"] = "segredo", ["Status"] = 1 };
                var id = (int)_host.Call(HttpMethod.Post, path, _admin, person);
                Assert.Equal(new[] { role }, LoginUser(user)["Roles"].Select(r => (string)r));
                var token = _host.Login(user, "segredo");
                Assert.NotNull(token);
                if (role == "FuncionarioFAC")
                    Assert.Contains("Painel de Controle", _host.Call(HttpMethod.Get, "api/appaccount/GetMenu", token).Select(x => (string)x["Id"]));
                Assert.Contains(id, Get(path).Select(x => (int)x["Id"]));

                // Setting the Id makes the PUT update the record just created, and Status 0
                // deactivates it.
                person["Id"] = id;
                person[name] = "Outro nome";
                person["Email"] = "outro@teste.br";
                person["Status"] = 0;
                _host.Call(HttpMethod.Put, path, _admin, person);
                Assert.Equal("Outro nome", (string)Get(path + "/" + id)[name]);
                var login = LoginUser(user);
                // Name, Identification (the e-mail) and Status of the login user follow the
                // updated record.
                Assert.Equal(new[] { "Outro nome", "outro@teste.br", "0" }, new[] { (string)login["Name"], (string)login["Identification"], (string)login["Status"] });
                // The deactivated user can no longer log in, and Login gives null.
                Assert.Null(_host.Login(user, "segredo"));

                _host.Call(HttpMethod.Delete, path + "/" + id, _admin);
                // Deleting the record also deletes its login user.
                Assert.Null(LoginUser(user));
                Assert.DoesNotContain(id, Get(path).Select(x => (int)x["Id"]));
            }
        }

        [Fact]
        public void InvalidCpfOrEmailIsRefusedAndMakesNoLoginUser()
        {
            // Staff are not covered by this test, only the three evaluator kinds.
            foreach (var path in new[] { "api/habilitador", "api/parecerista", "api/conselheiro" })
            {
                var user = Unique("invalido.");
                var person = new JObject { ["NomeCompleto"] = "Pessoa", ["Cpf"] = "529.982.247-26", ["Email"] = "sem-arroba", ["Usuario"] = user, ["Senha"] = "segredo", ["Status"] = 1 };
                // Both messages come back, the CPF message first.
                Assert.Equal(new[] { "O CPF informado no campo Cpf é inválido.", "O email informado no campo Email é inválido." }, Refused(HttpMethod.Post, path, person));
                // A refused sign-up leaves no login user behind.
                Assert.Null(LoginUser(user));

                person["Cpf"] = "529.982.247-25";
                person["Email"] = user + "@teste.br";
                // The new id is stored in the body so that the later PUT targets this record.
                person["Id"] = (int)_host.Call(HttpMethod.Post, path, _admin, person);
                person["Email"] = "sem-arroba";
                Assert.Equal(new[] { "O email informado no campo Email é inválido." }, Refused(HttpMethod.Put, path, person));
                // After the refused update, the login user and the record both keep the earlier
                // e-mail.
                Assert.Equal(user + "@teste.br", (string)LoginUser(user)["Identification"]);
                Assert.Equal(user + "@teste.br", (string)Get(path + "/" + person["Id"])["Email"]);
                _host.Call(HttpMethod.Delete, path + "/" + person["Id"], _admin);
            }
        }
    }
}
