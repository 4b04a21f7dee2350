/*
 * HTTP tests for calls for proposals, reference years and the active year's settings, run against
 * the shared Host. Calls are built with phases whose type and role ids are looked up by
 * description from the program's own lists, with dates counted in days from today. The tests cover
 * create, list, update with merged phases, delete, validation messages, and the flag for a call
 * that has a form. InNewActiveYear switches the active year for a test and gives it back
 * afterwards, so settings and call lists can be checked against an empty year.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>Calls for proposals, reference years and the year's settings (api/edital, api/reference, api/referenciaConfig).</summary>
    [Collection("host")]
    public class EditalTests
    {
        readonly Host _host;
        readonly string _admin;
        public EditalTests(Host host) { _host = host; _admin = host.Login(Host.Admin, Host.AdminPassword); }

        static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy");
        JToken Get(string path) => _host.Call(HttpMethod.Get, path, _admin);
        /// <summary>
        /// First throws if no entry has that exact description.
        /// </summary>
        int IdOf(string path, string descricao) => (int)Get(path).First(x => (string)x["Descricao"] == descricao)["Id"];

        /// <summary>
        /// Builds a phase running from day "from" to day "to" counted from today, with its type and
        /// roles taken by description.
        /// </summary>
        object Fase(string descricao, int from, int to, string tipo, params string[] roles) => new
        {
            Descricao = descricao, DataInicio = Day(from), DataFim = Day(to),
            Tipo = new { Id = IdOf("api/edital/GetTiposFase", tipo) },
            Roles = roles.Select(r => new { Id = IdOf("api/appaccount/GetRoles", r) })
        };

        [Fact]
        public void CallIsCreatedListedUpdatedAndDeleted()
        {
            var name = "Edital " + Guid.NewGuid();
            var id = (int)_host.Call(HttpMethod.Post, "api/edital", _admin, new
            {
                Descricao = name, MediaParaAprovacao = 7, QtdDeProjetosDoProponentePorEdital = 2, QtdDeProjetosDoProponentePorModalidade = 1,
                Fases = new[] { Fase("Inscrição", -1, 30, "Inscrição", "Proponente"), Fase("Avaliação", 40, 50, "Avaliação", "Parecerista", "Conselheiro") },
                Modalidades = new[] { new { Descricao = "Música", Modulos = new[] { new { Descricao = "Módulo I", QtdDeProjetosAprovados = 3, Valor = 50000.5m } } } },
                CriteriosAvaliacao = new[] { new { Nome = "Mérito", Descricao = "Qualidade", Peso = 2 } },
                PontuacoesAvaliacao = new[] { new { Nome = "Bom", Valor = 3 } },
                AcoesPosteriores = new[] { new { DataInicio = Day(60), DataFim = Day(90), Tipo = new { Id = IdOf("api/edital/GetTiposAcoesPosteriores", "Alteração do projeto") } } }
            });

            var edital = Get("api/edital").Single(x => (int)x["Id"] == id);
            // A new call gets the active reference year.
            Assert.Equal((int)Get("api/reference").Single(x => (int)x["Status"] == 1)["Id"], (int)edital["Referencia"]["Id"]);
            // The current phase name comes from the phase whose dates include today.
            Assert.Equal("Inscrição", (string)edital["NomeFaseCorrente"]);
            // The role descriptions are sorted because the answer gives no fixed order.
            Assert.Equal(new[] { "Conselheiro", "Parecerista" }, edital["Fases"].Single(f => (string)f["Descricao"] == "Avaliação")["Roles"].Select(r => (string)r["Descricao"]).OrderBy(r => r));
            Assert.Equal(50000.5m, (decimal)edital["Modalidades"][0]["Modulos"][0]["Valor"]);
            Assert.Equal("Alteração do projeto", (string)edital["AcoesPosteriores"][0]["Tipo"]["Descricao"]);
            Assert.Contains(id, Get("api/edital/GetEditaisEmInscricao").Select(x => (int)x["Id"]));
            Assert.Equal("Música", (string)Get("api/edital/GetEditais").Single(x => (int)x["Id"] == id)["Modalidades"][0]["Descricao"]);
            // Nothing is linked yet; the next test covers a call that has a finalized form.
            Assert.False((bool)Get("api/edital/GetEditalPossuiFichaVinculada/" + id));

            // One phase removed, one added, the inscription closed two days ago: the loaded collection is merged.
            var inscricao = (JObject)edital["Fases"].Single(f => (string)f["Descricao"] == "Inscrição");
            inscricao["DataInicio"] = Day(-10);
            // The inscription now ended two days ago, so the call must drop out of
            // GetEditaisEmInscricao.
            inscricao["DataFim"] = Day(-2);
            edital["Fases"] = new JArray(inscricao, JObject.FromObject(Fase("Habilitação", 5, 8, "Habilitação", "Habilitador")));
            _host.Call(HttpMethod.Put, "api/edital", _admin, edital);
            var fases = Get("api/edital/" + id)["Fases"];
            Assert.Equal(new[] { "Habilitação", "Inscrição" }, fases.Select(f => (string)f["Descricao"]).OrderBy(d => d));
            // The kept phase has the same Id after the update, so it was updated in place and not
            // recreated.
            Assert.Equal((int)inscricao["Id"], (int)fases.Single(f => (string)f["Descricao"] == "Inscrição")["Id"]);
            Assert.DoesNotContain(id, Get("api/edital/GetEditaisEmInscricao").Select(x => (int)x["Id"]));

            _host.Call(HttpMethod.Delete, "api/edital/" + id, _admin);
            // A deleted call reads back as a JSON null.
            Assert.Equal(JTokenType.Null, Get("api/edital/" + id).Type);
            Assert.DoesNotContain(id, Get("api/edital/GetEditais").Select(x => (int)x["Id"]));
        }

        [Fact]
        public void CallWithAFormSaysSo()
        {
            // A call whose phase 1 (inscription) is current today, so an applicant can finalize a
            // form for it.
            var chamada = _host.Edital(1);
            _host.FichaFinalizada(chamada, _host.Proponente().Token);
            Assert.True((bool)Get("api/edital/GetEditalPossuiFichaVinculada/" + chamada.Id));
        }

        [Fact]
        public void InvalidCallIsRefusedWithItsMessages()
        {
            // Four faults at once: both phases include day 10, Habilitação has no roles, no
            // modalities are given, and the criterion's weight is 0.
            var response = _host.Send(HttpMethod.Post, "api/edital", _admin, new
            {
                Descricao = "Edital inválido", MediaParaAprovacao = 7, QtdDeProjetosDoProponentePorEdital = 1, QtdDeProjetosDoProponentePorModalidade = 1,
                Fases = new[] { Fase("Inscrição", 1, 10, "Inscrição", "Proponente"), Fase("Habilitação", 10, 20, "Habilitação") },
                CriteriosAvaliacao = new[] { new { Nome = "Mérito", Descricao = "Qualidade", Peso = 0 } },
                PontuacoesAvaliacao = new[] { new { Nome = "Bom", Valor = 3 } }
            });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // The messages come back in exactly this order and count.
            Assert.Equal(new[] { "Algum período das fases do edital está sobreposto.", "Os perfis das fases do edital são obrigatórios.",
                "As modalidades do edital são obrigatórias.", "O peso dos critérios de avaliação do edital é obrigatório." },
                JArray.Parse(response.Content.ReadAsStringAsync().Result).Select(x => (string)x));
            // A refused call is not saved.
            Assert.DoesNotContain("Edital inválido", Get("api/edital/GetEditais").Select(x => (string)x["Descricao"]));

            // Phase and post-approval types left at id 0.
            response = _host.Send(HttpMethod.Post, "api/edital", _admin, new
            {
                Descricao = "Edital sem tipos", Fases = new[] { new { Descricao = "Inscrição", DataInicio = Day(1), DataFim = Day(10), Tipo = new { Id = 0 } } },
                AcoesPosteriores = new[] { new { DataInicio = Day(60), DataFim = Day(90), Tipo = new { Id = 0 } } }
            });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // Contains is used because this body also lacks other required fields.
            Assert.Contains("O tipo das fases do edital é obrigatório.", JArray.Parse(response.Content.ReadAsStringAsync().Result).Select(x => (string)x));
        }

        /// <summary>Makes a new year the active one for the action, then gives the activity back to the year that had it.</summary>
        void InNewActiveYear(Action<JToken> action)
        {
            var current = Get("api/reference").Single(x => (int)x["Status"] == 1);
            // A year between 2200 and 2899, kept apart from the years other tests create.
            var year = 2200 + new Random().Next(700);
            var id = (int)_host.Call(HttpMethod.Post, "api/reference", _admin, new { Year = year, Status = 0 });
            try
            {
                // Activating the new year deactivates the one that was active.
                _host.Call(HttpMethod.Put, "api/reference", _admin, new { Id = id, Year = year, Status = 1 });
                action(Get("api/reference/" + id));
            }
            finally { _host.Call(HttpMethod.Put, "api/reference", _admin, current); }
        }

        [Fact]
        public void OnlyOneReferenceYearIsActive()
        {
            var current = Get("api/reference").Single(x => (int)x["Status"] == 1);
            InNewActiveYear(year =>
            {
                Assert.Equal(1, (int)year["Status"]);
                Assert.Equal(new[] { (int)year["Id"] }, Get("api/reference").Where(x => (int)x["Status"] == 1).Select(x => (int)x["Id"]));
                Assert.Equal(0, (int)Get("api/reference/" + current["Id"])["Status"]);
                // The call list is limited to the active year, and a new year has no calls.
                Assert.Empty(Get("api/edital/GetEditais"));
            });
            Assert.Equal(new[] { (int)current["Id"] }, Get("api/reference").Where(x => (int)x["Status"] == 1).Select(x => (int)x["Id"]));
            // An unknown id gives 404.
            Assert.Equal(HttpStatusCode.NotFound, _host.Send(HttpMethod.Put, "api/reference", _admin, new { Id = 999999, Year = 2000, Status = 1 }).StatusCode);
        }

        [Fact]
        public void SettingsAreTheActiveYears()
        {
            InNewActiveYear(year =>
            {
                // Settings belong to the active year, so a new year has none: the segment settings
                // read null and the model falls back to false.
                Assert.Equal(JTokenType.Null, Get("api/referenciaConfig/GetConfiguracoesReferenciaSegmento").Type);
                Assert.False((bool)Get("api/referenciaConfig/GetReferenciaModel")["Segmento"]["UsarSegmentoPrincipal"]);
                // Each setting is posted as a parameter name with a text value and returns its id.
                int Add(string parametro, string valor) => (int)_host.Call(HttpMethod.Post, "api/referenciaConfig", _admin, new { Parametro = parametro, Valor = valor, Habilitado = true });
                Add("segmento_principal", "true");
                var maximo = Add("segmento_quantidade_maxima", "3");
                var resumo = Add("resumo_projeto", "true");
                // The value "TRUE" in capitals reads as false in the model, while "true" reads as
                // true.
                Add("descricao_projeto", "TRUE");

                Assert.Equal(new[] { "descricao_projeto", "resumo_projeto", "segmento_principal", "segmento_quantidade_maxima" },
                    Get("api/referenciaConfig/GetConfiguracoesReferencia").Select(x => (string)x["Parametro"]).OrderBy(x => x));
                var model = Get("api/referenciaConfig/GetReferenciaModel");
                Assert.Equal(3, (int)model["Segmento"]["QuantidadeMaximaSegmentos"]);
                Assert.True((bool)model["TextoLivre"]["UsarResumoProjeto"]);
                Assert.False((bool)model["TextoLivre"]["UsarDescricaoProjeto"]);
                Assert.True((bool)Get("api/referenciaConfig/GetConfiguracoesReferenciaSegmento")["UsarSegmentoPrincipal"]);

                // The text "abc" is stored as it is, but as a segment maximum it reads back as 1.
                _host.Call(HttpMethod.Put, "api/referenciaConfig", _admin, new { Id = maximo, Parametro = "segmento_quantidade_maxima", Valor = "abc", Habilitado = true });
                Assert.Equal("abc", (string)Get("api/referenciaConfig/" + maximo)["Valor"]);
                Assert.Equal(1, (int)Get("api/referenciaConfig/GetConfiguracoesReferenciaSegmento")["QuantidadeMaximaSegmentos"]);
                _host.Call(HttpMethod.Delete, "api/referenciaConfig/" + resumo, _admin);
                // With the setting deleted, the model falls back to false.
                Assert.False((bool)Get("api/referenciaConfig/GetReferenciaModel")["TextoLivre"]["UsarResumoProjeto"]);
                Assert.DoesNotContain(resumo, Get("api/referenciaConfig").Select(x => (int)x["Id"]));
            });
        }
    }
}
