/*
 * Drives the proposal-form endpoints over HTTP against the shared Host. The Salve route stores
 * forms without finalizing them, and the bare api/fichainscricao route finalizes them. Each test
 * reads results back through the list and open routes and checks both the stored values and the
 * Acoes flags seen by each caller. Each test builds its own call, applicants and evaluators
 * through _host and Dados, and refusals are checked as the message lists returned by _host.Erros.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>Proposal forms: drafts, finalization, the attachments' downloads and the worklists.</summary>
    [Collection("host")]
    public class FichaInscricaoTests
    {
        /// <summary>
        /// Salve keeps a form open as a draft. Lista lists the caller's forms, and Dados.Fichas
        /// keys that list by form id. Abrir plus an id returns an object that wraps the form in
        /// FichaInscricao next to its Acoes flags.
        /// </summary>
        const string Salve = "api/fichainscricao/Salve", Lista = "api/fichainscricao/GetEditaisFichas", Abrir = "api/fichainscricao/GetFichaInscricao/";
        /// <summary>
        /// A draft may lack these three parts, but finalizing needs all of them, and the
        /// missing-part messages come back in this order.
        /// </summary>
        static readonly string[] Partes = { "QuadroResumoPecasDivulgacaoInsercaoCreditoFca", "PlanoDivulgacao", "Anexo" };
        readonly Host _host;
        public FichaInscricaoTests(Host host) { _host = host; }

        /// <summary>
        /// Goes through Call, so an error status fails the test instead of returning.
        /// </summary>
        JToken Get(string path, string token) => _host.Call(HttpMethod.Get, path, token);

        [Fact]
        public void ApplicantSavesAndEditsADraftFinalizesItAndDeletesAnother()
        {
            // Removing the three parts from a full form still leaves a draft that Salve accepts.
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var rascunho = Dados.Ficha(c);
            foreach (var parte in Partes) rascunho.Remove(parte);
            _host.Call(HttpMethod.Post, Salve, p.Token, rascunho);
            // The applicant is new, so the list holds exactly this one form.
            var id = Dados.Fichas(Get(Lista, p.Token)).Single().Key;
            var acoes = Get(Abrir + id, p.Token)["Acoes"];
            // While the form is a draft, its owner may both edit and delete it.
            Assert.True((bool)acoes["Editar"] && (bool)acoes["Excluir"]);

            var salva = Get(Abrir + id, p.Token)["FichaInscricao"];
            salva["PlanilhaOrcamentaria"][0]["Descricao"] = "Figurino";
            // Another nature and segment of the year in place of the posted ones, same count.
            var adm = _host.Admin();
            // Both records share the call's Referencia, so the form may use them; each id is
            // written into the list's first entry and into the main field so the two agree.
            var natureza = (int)_host.Call(HttpMethod.Post, "api/natureza", adm, new { Descricao = Dados.Unico("Natureza "), Referencia = c.Modelo["Referencia"], Formacao = false });
            var segmento = (int)_host.Call(HttpMethod.Post, "api/segmento", adm, new { Descricao = Dados.Unico("Segmento "), Referencia = c.Modelo["Referencia"], SegmentoProprioFicha = false });
            salva["Naturezas"][0]["Id"] = salva["NaturezaPrincipal"]["Id"] = natureza;
            salva["Segmentos"][0]["Id"] = salva["SegmentoPrincipal"]["Id"] = segmento;
            salva["FichaTecnicaConvidados"] = JToken.FromObject(new[] { new { Nome = "Beto", Funcao = "Ator", Curriculo = Dados.Arquivo("cv"), CartaAceite = Dados.Arquivo("carta") } });
            _host.Call(HttpMethod.Put, Salve, p.Token, salva);
            salva = Get(Abrir + id, p.Token)["FichaInscricao"];
            // The tuples compare three values in one assertion; FichaFinalizada false shows that a
            // PUT to Salve does not finalize.
            Assert.Equal(("Figurino", "Beto", false), ((string)salva["PlanilhaOrcamentaria"][0]["Descricao"], (string)salva["FichaTecnicaConvidados"][0]["Nome"], (bool)salva["FichaFinalizada"]));
            // Single proves that each list still has one entry, so the posted id replaced the old
            // one and was not appended.
            Assert.Equal((natureza, segmento), ((int)salva["Naturezas"].Single()["Id"], (int)salva["Segmentos"].Single()["Id"]));

            // Finalizing through the bare route checks the three parts, and the messages follow
            // the order of Partes.
            Assert.Equal(new[]
            {
                "Quadro de resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura é obrigatório.",
                "O plano básico de divulgação é obrigatório.", "O arquivo PDF com os anexos da inscrição é obrigatório."
            }, _host.Erros(HttpMethod.Put, "api/fichainscricao", p.Token, salva));
            var completa = Dados.Ficha(c);
            // The missing parts are copied from a complete form, leaving the edited values in
            // place.
            foreach (var parte in Partes) salva[parte] = completa[parte];
            _host.Call(HttpMethod.Put, "api/fichainscricao", p.Token, salva);
            var enviada = Get(Abrir + id, p.Token);
            Assert.True((bool)enviada["FichaInscricao"]["FichaFinalizada"]);
            // Once finalized, the form can be neither edited nor deleted by its owner.
            Assert.False((bool)enviada["Acoes"]["Editar"] || (bool)enviada["Acoes"]["Excluir"]);

            _host.Call(HttpMethod.Post, Salve, p.Token, Dados.Ficha(c));
            // The first id is excluded, so Single picks the form just posted.
            var outro = Dados.Fichas(Get(Lista, p.Token)).Keys.Single(x => x != id);
            _host.Call(HttpMethod.Delete, "api/fichainscricao/" + outro, p.Token);
            // Deleting the second form leaves only the finalized one.
            Assert.Equal(new[] { id }, Dados.Fichas(Get(Lista, p.Token)).Keys);
        }

        [Fact]
        public void SavingIsRefusedToOthersAfterSendingOutsideInscriptionOverTheLimitAndWithWrongTotals()
        {
            var c = _host.Edital(1);
            var dono = _host.Proponente();
            var outro = _host.Proponente();
            // A second applicant exists only to try another's form and to post where the owner's
            // limit would interfere.
            _host.Call(HttpMethod.Post, Salve, dono.Token, Dados.Ficha(c));
            var rascunho = Get(Abrir + Dados.Fichas(Get(Lista, dono.Token)).Single().Key, dono.Token)["FichaInscricao"];
            // A PUT by anyone but the owner is refused with the permission message.
            Assert.Equal(new[] { "O usuário logado não tem permissão para editar esta ficha." }, _host.Erros(HttpMethod.Put, Salve, outro.Token, rascunho));

            // The plain GET route returns the form object itself, not the Abrir wrapper, so it can
            // be sent straight back as the body.
            var enviada = Get("api/fichainscricao/" + _host.FichaFinalizada(c, dono.Token), dono.Token);
            Assert.Equal(new[] { "Ficha de inscrição marcada como 'Enviada' e não pode mais ser editada." }, _host.Erros(HttpMethod.Put, Salve, dono.Token, enviada));
            // The owner now holds a draft and a finalized form, two in all, so a third POST meets
            // the limit of 2; Contains allows other messages alongside.
            Assert.Contains($"Para o Edital: {c.Modelo["Descricao"]}, o máximo de projetos por proponente permitido é de: 2", _host.Erros(HttpMethod.Post, Salve, dono.Token, Dados.Ficha(c)));

            // The second call from _host.Edital is expected to be outside its inscription period;
            // the other applicant has no forms, so the limit cannot mask this.
            Assert.Equal(new[] { "O Edital selecionado não está em período de inscrição." }, _host.Erros(HttpMethod.Post, Salve, outro.Token, Dados.Ficha(_host.Edital(2))));
            var errada = Dados.Ficha(c);
            // A Total of 900 is set on the first budget item so that it no longer matches that
            // item's other values.
            errada["PlanilhaOrcamentaria"][0]["Total"] = 900;
            Assert.Equal(new[] { "Existe algum item da planilha orçamentária que está com o valor total incorreto." }, _host.Erros(HttpMethod.Post, Salve, outro.Token, errada));

            // No call, modality or module chosen (id 0), and no project end where an activity has none: messages, not a failure.
            var semModulo = Dados.Ficha(c);
            // Id 0 stands for "nothing chosen"; both routes answer with messages, including the
            // module one, instead of failing.
            foreach (var campo in new[] { "Edital", "Modalidade", "Modulo", "SegmentoPrincipal", "NaturezaPrincipal", "Habilitador" }) semModulo[campo] = JObject.FromObject(new { Id = 0 });
            foreach (var rota in new[] { Salve, "api/fichainscricao" }) Assert.Contains("O módulo da ficha é obrigatório.", _host.Erros(HttpMethod.Post, rota, outro.Token, semModulo));
            var semFim = Dados.Ficha(c);
            // The chained assignment clears the end date of the project and of its first activity
            // together.
            semFim["DataFim"] = semFim["AtividadesEstrategiasDeAcao"][0]["DataFim"] = null;
            Assert.Contains("A data fim do projeto é obrigatório.", _host.Erros(HttpMethod.Post, "api/fichainscricao", outro.Token, semFim));
        }

        [Fact]
        public void AttachmentsOfAFormDownloadAsSent()
        {
            var c = _host.Edital(1);
            var ficha = Dados.Ficha(c);
            // Naming a third party as the intellectual owner gives the form a declaration file, so
            // all six attachment routes have something to return.
            ficha["ProponenteProprietarioIntelectualProjeto"] = false;
            ficha["NomeProprietarioIntelectualProjeto"] = "Autora";
            ficha["ProprietarioIntelecutalFuncionarioPublico"] = false;
            ficha["ProprietarioIntelectualParticipaOutrosProjetos"] = false;
            ficha["DeclaracaoProprietarioIntelectual"] = Dados.Arquivo("declaracao autora");
            ficha["FichaTecnicaConvidados"] = JToken.FromObject(new[] { new { Nome = "Beto", Funcao = "Ator", Curriculo = Dados.Arquivo("cv convidado"), CartaAceite = Dados.Arquivo("carta convidado") } });
            var dono = _host.Proponente().Token;
            // Posting to the bare route finalizes at once and returns the new id.
            var id = (int)_host.Call(HttpMethod.Post, "api/fichainscricao", dono, ficha);

            var adm = _host.Admin();
            var outro = _host.Proponente().Token;
            // The administrator reads the stored form to learn each file's stored Id and Nome.
            var f = Get("api/fichainscricao/" + id, adm);
            foreach (var (rota, arquivo) in new[]
            {
                ("GetCurriculoFichaTecnicaEquipe", f["FichaTecnicaEquipe"][0]["Curriculo"]), ("GetCartaFichaTecnicaEquipe", f["FichaTecnicaEquipe"][0]["CartaAceite"]),
                ("GetCurriculoFichaTecnicaConvidados", f["FichaTecnicaConvidados"][0]["Curriculo"]), ("GetCartaFichaTecnicaConvidados", f["FichaTecnicaConvidados"][0]["CartaAceite"]),
                ("GetDeclaracaoProprietarioIntelectual", f["DeclaracaoProprietarioIntelectual"]), ("GetArquivoAnexoFichaInscricao", f["Anexo"])
            })
            {
                // Both the administrator and the owner must get each file.
                foreach (var token in new[] { adm, dono })
                {
                    var baixado = _host.Call(HttpMethod.Post, $"api/fichainscricao/{rota}/{arquivo["Id"]}", token);
                    // The file name is the stored Nome plus ".pdf", and the base64 Content decodes
                    // to "%PDF " followed by that Nome.
                    Assert.Equal(arquivo["Nome"] + ".pdf", (string)baixado["FileName"]);
                    Assert.Equal("%PDF " + arquivo["Nome"], Encoding.UTF8.GetString(Convert.FromBase64String((string)baixado["Content"])));
                }
                // A stranger gets a success status with a JSON null body; Call would fail the test
                // on an error status.
                Assert.Equal(JTokenType.Null, _host.Call(HttpMethod.Post, $"api/fichainscricao/{rota}/{arquivo["Id"]}", outro).Type);
            }
        }

        [Fact]
        public void WorklistsShowEachRoleItsFormsAndActions()
        {
            var c = _host.Edital(1);
            var dono = _host.Proponente();
            // The owner ends up with one finalized form and one draft, which the list tells apart
            // by id.
            var enviada = _host.FichaFinalizada(c, dono.Token);
            _host.Call(HttpMethod.Post, Salve, dono.Token, Dados.Ficha(c));
            var propria = Get(Lista, dono.Token);
            Assert.True((bool)propria["PossuiEditalEmFaseInscricao"]);
            var acoes = Dados.Fichas(propria);
            var rascunho = acoes.Keys.Single(x => x != enviada);
            // A finalized form offers a PDF but no editing, and a draft offers both editing and
            // deletion.
            Assert.Equal((true, false, true, true), ((bool)acoes[enviada]["BaixarPdf"], (bool)acoes[enviada]["Editar"], (bool)acoes[rascunho]["Editar"], (bool)acoes[rascunho]["Excluir"]));
            var outro = _host.Proponente();
            Assert.Empty(Dados.Fichas(Get(Lista, outro.Token)));
            // Opening another applicant's form gives JSON null rather than an error.
            Assert.Equal(JTokenType.Null, Get(Abrir + enviada, outro.Token).Type);

            var adm = _host.Admin();
            Assert.Contains(c.Id, Get(Lista, adm)["Editais"].Select(x => (int)x["Id"]));
            // The administrator's per-call list holds only the finalized form, and the draft
            // cannot even be opened.
            Assert.Equal(new[] { enviada }, Dados.Fichas(Get("api/fichainscricao/GetEditaisFichasPerfilAdmin/" + c.Id, adm)).Keys);
            Assert.True((bool)Get(Abrir + enviada, adm)["Acoes"]["BaixarPdf"]);
            Assert.Equal(JTokenType.Null, Get(Abrir + rascunho, adm).Type);

            // After the phase change, an eligibility evaluator sees only finalized forms, each
            // with Habilitar set.
            _host.MudeFase(c, 2);
            var h = _host.Avaliador("habilitador");
            acoes = Dados.Fichas(Get(Lista, h.Token));
            Assert.True((bool)acoes[enviada]["Habilitar"]);
            Assert.False(acoes.ContainsKey(rascunho));
            Assert.True((bool)Get(Abrir + enviada, h.Token)["Acoes"]["Habilitar"]);
            _host.Call(HttpMethod.Put, "api/fichainscricao/Habilitacao", h.Token, new { Id = enviada, Habilitado = true });
            // A second evaluator shows that a decided form leaves every evaluator's worklist and
            // loses its Habilitar action.
            var h2 = _host.Avaliador("habilitador");
            Assert.False(Dados.Fichas(Get(Lista, h2.Token)).ContainsKey(enviada));
            Assert.False((bool)Get(Abrir + enviada, h2.Token)["Acoes"]["Habilitar"]);
        }
    }
}
