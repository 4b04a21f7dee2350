/*
 * Takes finalized forms through the selection phases, each test on a new call advanced with
 * MudeFase. As the assertions show, phase 2 allows eligibility decisions, 3 eligibility appeals, 4
 * answers to them, 5 assignment and evaluation, 6 evaluation appeals and 7 answers to those.
 * Actions outside their phase are refused with a message, and Erros collects those messages from
 * PUTs to the form API.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>The selection of finalized forms: eligibility, assignment, evaluation, appeals and approval.</summary>
    [Collection("host")]
    public class SelecaoTests
    {
        const string Api = "api/fichainscricao/";
        readonly Host _host;
        public SelecaoTests(Host host) { _host = host; }

        /// <summary>
        /// Returns the parsed JSON, which is a null token when the server answers null.
        /// </summary>
        JToken Get(string path, string token) => _host.Call(HttpMethod.Get, path, token);

        string[] Erros(string acao, string token, object body) => _host.Erros(HttpMethod.Put, Api + acao, token, body);

        [Fact]
        public void EligibilityIsDecidedAppealedAndAnsweredInItsPhases()
        {
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var ficha = _host.FichaFinalizada(c, p.Token);
            var h = _host.Avaliador("habilitador");
            // A new call is not yet in its eligibility phase, so the decision is refused.
            Assert.Contains("O Edital ao qual a ficha está vinculada não está em período de habilitação", Erros("Habilitacao", h.Token, new { Id = ficha, Habilitado = true }));

            _host.MudeFase(c, 2);
            // Declaring a form ineligible needs a reason; this message is the only error.
            Assert.Equal(new[] { "O campo motivo da inabilitação é obrigatório" }, Erros("Habilitacao", h.Token, new { Id = ficha, Habilitado = false }));
            _host.Call(HttpMethod.Put, Api + "Habilitacao", h.Token, new { Id = ficha, Habilitado = false, Motivo = "Falta certidão" });
            // Once one evaluator has decided, the form is bound to them, and a second evaluator is
            // refused even with a valid request.
            Assert.Equal(new[] { "Habilitação não autorizada. Ficha não finalizada ou habilitação já vinculada a outro(a) Habilitador(a)." },
                Erros("Habilitacao", _host.Avaliador("habilitador").Token, new { Id = ficha, Habilitado = true }));
            var tela = Get(Api + "GetHabilitacao/" + ficha, h.Token);
            // The screen shows the stored decision and the user who made it.
            Assert.Equal((true, false, "Falta certidão", h.Usuario), ((bool)tela["FichaFaseHabilitacao"], (bool)tela["Habilitacao"]["Habilitado"], (string)tela["Habilitacao"]["MotivoInabilitacao"], (string)tela["Habilitacao"]["UsuarioHabilitadoHabilitacao"]));
            // An appeal is still refused in phase 2.
            Assert.Contains("O Edital ao qual a ficha está vinculada não está em período de recurso de habilitação", Erros("HabilitacaoRecurso", p.Token, new { Id = ficha, Recurso = "Certidão enviada" }));

            _host.MudeFase(c, 3);
            Assert.True((bool)Get(Api + "GetFichaInscricao/" + ficha, p.Token)["Acoes"]["AbrirRecursoParaHabilitacao"]);
            // An applicant who does not own the form cannot appeal it.
            Assert.Contains("Não foi possível Abrir recurso para a habilitação. Ficha não finalizada ou projeto já habilitado ou ficha não vinculada ao proponente logado.",
                Erros("HabilitacaoRecurso", _host.Proponente().Token, new { Id = ficha, Recurso = "Alheio" }));
            _host.Call(HttpMethod.Put, Api + "HabilitacaoRecurso", p.Token, new { Id = ficha, Recurso = "Certidão enviada" });

            _host.MudeFase(c, 4);
            // Answering an appeal requires a reply text.
            Assert.Equal(new[] { "O campo resposta do recurso é obrigatório" }, Erros("HabilitacaoRespostaRecurso", h.Token, new { Id = ficha, Habilitado = true }));
            _host.Call(HttpMethod.Put, Api + "HabilitacaoRespostaRecurso", h.Token, new { Id = ficha, Habilitado = true, Resposta = "Aceito" });
            var habilitacao = Get(Api + "GetHabilitacao/" + ficha, h.Token)["Habilitacao"];
            // After the answer, Habilitado is true while HabilitadoHabilitacao keeps the first
            // decision, false.
            Assert.Equal(("Certidão enviada", "Aceito", true, false), ((string)habilitacao["Recurso"], (string)habilitacao["RespostaRecurso"], (bool)habilitacao["Habilitado"], (bool)habilitacao["HabilitadoHabilitacao"]));
        }

        [Fact]
        public void AssignedFormsReachTheEvaluatorsWorklists()
        {
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var habilitada = _host.FichaFinalizada(c, p.Token);
            var inabilitada = _host.FichaFinalizada(c, p.Token);
            var h = _host.Habilite(c, habilitada, true);
            // The second form is declared ineligible directly so that both outcomes reach phase 5.
            _host.Call(HttpMethod.Put, Api + "Habilitacao", h.Token, new { Id = inabilitada, Habilitado = false, Motivo = "Sem certidão" });
            _host.MudeFase(c, 5);

            var adm = _host.Admin();
            var paraAtribuir = Get(Api + "GetFichasParaPareceristas", adm);
            Assert.Contains(c.Id, paraAtribuir["Editais"].Select(x => (int)x["Id"]));
            // Only the eligible form is offered for assignment.
            Assert.True(Dados.Fichas(paraAtribuir).ContainsKey(habilitada) && !Dados.Fichas(paraAtribuir).ContainsKey(inabilitada));

            var parecerista = _host.Avaliador("parecerista");
            var conselheiro = _host.Avaliador("conselheiro");
            // The first array is forms to evaluate and the second forms whose appeal answer is
            // assigned. The counselor gets no appeals, as the lists read back confirm.
            _host.Atribua("parecerista", parecerista.Id, new[] { habilitada }, new[] { habilitada });
            _host.Atribua("conselheiro", conselheiro.Id, new[] { habilitada }, new int[0]);
            int[] Ids(JToken lista) => lista.Select(x => (int)x["Id"]).ToArray();
            var lido = Get("api/parecerista/" + parecerista.Id, adm);
            Assert.Equal(new[] { habilitada }, Ids(lido["FichasInscricaoAvaliacao"]));
            Assert.Equal(new[] { habilitada }, Ids(lido["FichasInscricaoRespostaRecurso"]));
            Assert.Equal(new[] { habilitada }, Ids(Get("api/conselheiro/" + conselheiro.Id, adm)["FichasInscricaoAvaliacao"]));
            foreach (var avaliador in new[] { parecerista.Token, conselheiro.Token })
                Assert.True((bool)Dados.Fichas(Get(Api + "GetEditaisFichas", avaliador)).Single(x => x.Key == habilitada).Value["Avaliar"]);

            _host.Avalie(c, habilitada, parecerista.Token, 1);
            // Once the reviewer has evaluated, the form leaves the counselor's worklist.
            Assert.Empty(Dados.Fichas(Get(Api + "GetEditaisFichas", conselheiro.Token)));
            _host.MudeFase(c, 7);
            // In phase 7 only the evaluator assigned the appeal answer sees the form, so the
            // counselor's list stays empty.
            Assert.True((bool)Dados.Fichas(Get(Api + "GetEditaisFichas", parecerista.Token)).Single(x => x.Key == habilitada).Value["ResponderRecursoAvaliacao"]);
            Assert.Empty(Dados.Fichas(Get(Api + "GetEditaisFichas", conselheiro.Token)));
        }

        [Fact]
        public void EvaluationIsScoredAppealedAndAnsweredInItsPhases()
        {
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var ficha = _host.FichaFinalizada(c, p.Token);
            _host.Habilite(c, ficha, true);
            _host.MudeFase(c, 5);
            var conselheiro = _host.Avaliador("conselheiro");
            _host.Atribua("conselheiro", conselheiro.Id, new[] { ficha }, new[] { ficha });
            var tela = Get(Api + "GetFichaInscricaoParaAvaliacao/" + ficha, conselheiro.Token)["Avaliacao"];
            Assert.Equal("Mérito", (string)tela["CriteriosAvaliacao"].Single()["Criterio"]["Nome"]);
            // The applicant gets null for the evaluation screen in phase 5.
            Assert.Equal(JTokenType.Null, Get(Api + "GetFichaInscricaoParaAvaliacao/" + ficha, p.Token).Type);
            tela["IdFichaInscricao"] = ficha;
            // A score from the call's scale without a justification gives exactly one error.
            tela["CriteriosAvaliacao"][0]["Pontuacao"] = c.Modelo["PontuacoesAvaliacao"][1];
            Assert.Equal(new[] { "Existe critério de avaliação sem justificativa definida." }, Erros("AvaliarFichaInscricao", conselheiro.Token, tela));
            tela["CriteriosAvaliacao"][0]["Pontuacao"] = JObject.FromObject(new { Id = 0 });
            tela["CriteriosAvaliacao"][0]["Criterio"] = JObject.FromObject(new { Id = 0 });
            // Zeroed score and criterion ids give the missing score message among others.
            Assert.Contains("A pontuação deve ser informada.", Erros("AvaliarFichaInscricao", conselheiro.Token, tela));
            _host.Avalie(c, ficha, conselheiro.Token, 1);
            var avaliacao = Get(Api + ficha, p.Token)["Avaliacao"];
            // Scale index 1 yields a final score of 8 and a classified form; the evaluator's id
            // and user name are stored with it.
            Assert.Equal((8m, true, conselheiro.Id, conselheiro.Usuario), ((decimal)avaliacao["NotaFinal"], (bool)avaliacao["Classificado"], (int)avaliacao["Conselheiro"], (string)avaliacao["UsuarioAvaliacao"]));
            // An evaluation appeal is refused before phase 6.
            Assert.Contains("O Edital a qual a ficha está vinculada não está em período de Recurso de Avaliação", Erros("RecursoAvaliacao", p.Token, new { IdFichaInscricao = ficha, Recurso = "Cedo", CriteriosAvaliacao = avaliacao["CriteriosAvaliacao"] }));

            _host.MudeFase(c, 6);
            var recurso = Get(Api + "GetFichaInscricaoParaAvaliacao/" + ficha, p.Token)["Avaliacao"];
            recurso["IdFichaInscricao"] = ficha;
            recurso["Recurso"] = "Discordo";
            recurso["CriteriosAvaliacao"][0]["Recurso"] = "Merece mais";
            // The appeal is sent on the screen the applicant reads in phase 6, with a general text
            // and one per criterion.
            _host.Call(HttpMethod.Put, Api + "RecursoAvaliacao", p.Token, recurso);

            _host.MudeFase(c, 7);
            _host.Avalie(c, ficha, conselheiro.Token, 0, "Mantida a nota Regular");
            avaliacao = Get(Api + ficha, p.Token)["Avaliacao"];
            // The answer uses scale index 0, which drops the final score to 5 and unclassifies the
            // form while the appeal texts are kept.
            Assert.Equal(("Discordo", "Merece mais", "Mantida a nota Regular", 5m, false), ((string)avaliacao["Recurso"], (string)avaliacao["CriteriosAvaliacao"][0]["Recurso"], (string)avaliacao["RespostaRecurso"], (decimal)avaliacao["NotaFinal"], (bool)avaliacao["Classificado"]));
            // An unclassified form cannot be classified by the administrator.
            Assert.Equal(new[] { "Não é permitido classificar uma ficha que não esteja classificada" }, Erros($"ClassificarFicha/{ficha}/1", _host.Admin(), null));
        }

        [Fact]
        public void OnlyAnEligibleClassifiedFormIsApprovedAndOffered()
        {
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var aprovada = _host.FichaFinalizada(c, p.Token);
            var inabilitada = _host.FichaFinalizada(c, p.Token);
            _host.Habilite(c, inabilitada, false);
            _host.Aprove(c, aprovada);
            var adm = _host.Admin();
            // An ineligible form gets both refusals at once, in this order.
            Assert.Equal(new[] { "Não é permitido classificar uma ficha não habilitada", "Não é permitido classificar uma ficha que não esteja classificada" },
                Erros($"ClassificarFicha/{inabilitada}/1", adm, null));
            // Only the approved form has Aprovado 1 and offers the approval-status action.
            Assert.Equal((1, true, false), ((int)Get(Api + aprovada, adm)["Aprovado"], (bool)Get(Api + "GetFichaInscricao/" + aprovada, adm)["Acoes"]["AtribuirSituacaoAprovacaoProjeto"],
                (bool)Get(Api + "GetFichaInscricao/" + inabilitada, adm)["Acoes"]["AtribuirSituacaoAprovacaoProjeto"]));
            Assert.Equal(new[] { aprovada }, Get(Api + "GetDisponiveisParaEnvioDocumentacao", p.Token).Select(x => (int)x["Codigo"]));
            // A different applicant is offered nothing.
            Assert.Empty(Get(Api + "GetDisponiveisParaEnvioDocumentacao", _host.Proponente().Token));
        }
    }
}
