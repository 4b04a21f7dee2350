/*
 * Asks the server for the proposal-form PDFs through POST actions, turns each base64 answer into
 * text with the pdftotext tool, and checks headings, values and placeholders in that text. Each
 * test builds its call and applicant through _host and Dados. It then moves the form through
 * finalization, eligibility, appeal and evaluation as far as it needs. It expects a null answer
 * when the caller or the stage has no PDF, and the Pdf helper also checks the page footers of
 * every document it reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>The PDFs of a proposal form: the whole form, one tab, the eligibility and the evaluation.</summary>
    [Collection("host")]
    public class PdfTests
    {
        readonly Host _host;
        public PdfTests(Host host) { _host = host; }

        /// <summary>POSTs a PDF action and returns the PDF's text (pdftotext), or null when the answer is null.</summary>
        string Pdf(string acao, string token, string nome = null)
        {
            // The action is posted without a body; the id and any tab travel in the path.
            var file = _host.Call(HttpMethod.Post, "api/fichainscricao/" + acao, token);
            // A missing body and a JSON null both become null, so tests can assert a refused
            // download with Assert.Null.
            if (file == null || file.Type == JTokenType.Null) return null;
            if (nome != null) Assert.Equal(nome, (string)file["FileName"]);
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Convert.FromBase64String((string)file["Content"]));
            // The "-" sends the text to standard output, and -layout keeps columns side by side,
            // which the employee-count pattern relies on.
            var info = new ProcessStartInfo("pdftotext", $"-layout \"{path}\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (var p = Process.Start(info))
            {
                var text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                File.Delete(path);
                // N is the number of footers found, so every page needs exactly one footer and
                // they must read in order: three pages give "1 3", "2 3" and "3 3".
                var pages = Regex.Matches(text, @"Página (\d+) de (\d+)").Cast<Match>().ToList();
                Assert.NotEmpty(pages);
                Assert.Equal(Enumerable.Range(1, pages.Count).Select(n => $"{n} {pages.Count}"), pages.Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
                return text;
            }
        }

        static void Has(string text, params string[] parts) { foreach (var part in parts) Assert.Contains(part, text); }

        [Fact]
        public void FormPdfShowsTheApplicantAndEverySection()
        {
            var c = _host.Edital(1);
            var (usuario, token) = _host.Proponente();
            var ficha = Dados.Ficha(c);
            ficha["FichaTecnicaConvidados"] = JArray.FromObject(new[] { new { Nome = "Bia", Funcao = "Atriz", Curriculo = Dados.Arquivo("cv-bia"), CartaAceite = Dados.Arquivo("carta-bia") } });
            ficha["Links"] = JArray.FromObject(new[] { new { Descricao = "Vídeo", Url = "http://127.0.0.1/video" } });
            ficha["EstimativaReceita"] = JArray.FromObject(new[] { new { Produto = "Ingressos", Valor = 250 } });
            ficha["GeracaoRenda"] = JObject.FromObject(new { QuantidadeEmpregadosDiretos = "12", QuantidadeEmpregadosIndiretos = "30" });
            ficha["ObservacoesAdicionais"] = "Observação final";
            // The administrator creates a nature marked Formacao; adding it together with
            // FormularioProjetoFormacao makes the PDF print the ANEXO III training section.
            var formacao = (int)_host.Call(HttpMethod.Post, "api/natureza", _host.Admin(), new { Descricao = Dados.Unico("Formação "), Referencia = c.Modelo["Referencia"], Formacao = true });
            ((JArray)ficha["Naturezas"]).Add(JObject.FromObject(new { Id = formacao, Formacao = true }));
            ficha["FormularioProjetoFormacao"] = JObject.FromObject(new { Tipo = 2, NomeCursoOficina = "Oficina de máscaras", Ementa = "Máscaras de papel", NumeroTurmas = 3, ValorInscricaoAdesaoPorParticipante = 20 });
            // Posting to the bare route finalizes the form and returns its id.
            var id = (int)_host.Call(HttpMethod.Post, "api/fichainscricao", token, ficha);
            var titulo = (string)ficha["Titulo"];

            // The download is named after the form's title plus ".pdf".
            var text = Pdf("GetFichaInscricaoPdf/" + id, token, titulo + ".pdf");
            Has(text, "DADOS DE IDENTIFICAÇÃO DO PROPONENTE", "Nome: Fulano " + usuario, "Pessoa Física", "DADOS DE IDENTIFICAÇÃO DO PROJETO", titulo,
                "Edital: " + c.Modelo["Descricao"], "Módulo: Módulo", "Valor do prêmio: R$", "1.000,00", DateTime.Today.ToString("dd/MM/yyyy"),
                "PROPRIETÁRIO INTELECTUAL DO PROJETO", "Observação final",
                "PRINCIPAIS METAS A ATINGIR", "Espetáculo", "Goiânia / GO", "Ensaios", $"Data de Início: 01/02/{c.Ano} - Data fim: 01/06/{c.Ano}",
                "FICHA TÉCNICA EQUIPE", "Ana", "Direção", "FICHA TÉCNICA CONVIDADOS", "Bia", "Ingressos", "R$ 250,00",
                "PLANO BÁSICO DE DIVULGAÇÃO", "Cartaz", "Rodapé", "RECURSOS UTILIZADOS NO PROJETO", "Recursos solicitados ao Fundo de", "Outras Fontes", "GERAÇÃO DE RENDA",
                "PLANILHA ORÇAMENTÁRIA", "Cenário", "ANEXOS", "anexo", "http://127.0.0.1/video",
                "ANEXO III", "TIPO DE FORMAÇÃO: Oficina", "NOME DO CURSO/OFICINA: Oficina de máscaras", "Máscaras de papel", "Nº DE TURMAS: 3", "R$ 20,00");
            // Under -layout, the direct and indirect employee counts share one line, starting with
            // 12 and separated from 30 by spaces.
            Assert.Matches(@"\n12 +30\s", text);
            // A complete form prints no "[NÃO ENVIADO]" placeholder.
            Assert.DoesNotContain("[NÃO ENVIADO]", text);

            // Another applicant gets nothing; an administrator gets it.
            Assert.Null(Pdf("GetFichaInscricaoPdf/" + id, _host.Proponente().Token));
            Has(Pdf("GetFichaInscricaoPdf/" + id, _host.Admin()), titulo);

            // A sparse draft: the placeholders stand for what is missing.
            var rascunho = Dados.Unico("Rascunho ");
            // A minimal draft goes through Salve, and its id is then found in the applicant's list
            // by its unique title.
            _host.Call(HttpMethod.Post, "api/fichainscricao/Salve", token, new { Titulo = rascunho, Edital = new { c.Id }, Modalidade = new { Id = c.Modalidade }, Modulo = new { Id = c.Modulo },
                ProponenteProprietarioIntelectualProjeto = true, Segmentos = new[] { new { Id = c.Segmento } }, SegmentoPrincipal = new { Id = c.Segmento } });
            var idRascunho = (int)_host.Call(HttpMethod.Get, "api/fichainscricao", token).Single(x => (string)x["Titulo"] == rascunho)["Id"];
            text = Pdf("GetFichaInscricaoPdf/" + idRascunho, token, rascunho + ".pdf");
            // Empty sections still print their headings, with placeholders for missing files and
            // values; no goals were sent, so "Espetáculo" is absent.
            Has(text, rascunho, "Nome: Fulano " + usuario, "[NÃO ENVIADO]", "[NÃO INFORMADO]", "PRINCIPAIS METAS A ATINGIR", "PLANILHA ORÇAMENTÁRIA", "ANEXOS");
            Assert.DoesNotContain("Espetáculo", text);
        }

        [Fact]
        public void TabPdfShowsTheHeaderAndOnlyThatTab()
        {
            var c = _host.Edital(1);
            var (_, token) = _host.Proponente();
            var id = _host.FichaFinalizada(c, token);

            // A known tab name prints the project header plus that one section.
            var text = Pdf($"GetFichaInscricaoPdfAba/{id}/orcamento", token);
            Has(text, "DADOS DE IDENTIFICAÇÃO DO PROJETO", "PLANILHA ORÇAMENTÁRIA", "Cenário");
            Assert.DoesNotContain("PRINCIPAIS METAS", text);
            Assert.DoesNotContain("ANEXOS", text);

            text = Pdf($"GetFichaInscricaoPdfAba/{id}/Metas", token);
            Has(text, "PRINCIPAIS METAS A ATINGIR", "Espetáculo");
            Assert.DoesNotContain("PLANILHA ORÇAMENTÁRIA", text);

            // An unknown tab name prints only the identification header, with none of the tab
            // sections.
            text = Pdf($"GetFichaInscricaoPdfAba/{id}/outra", token);
            Has(text, "DADOS DE IDENTIFICAÇÃO DO PROJETO", "Valor do prêmio");
            foreach (var secao in new[] { "PROPRIETÁRIO INTELECTUAL", "PRINCIPAIS METAS", "FICHA TÉCNICA", "DIVULGAÇÃO", "PLANILHA", "ANEXOS" })
                Assert.DoesNotContain(secao, text);

            // A company whose director, not the company, is a public servant.
            var empresa = ProponenteTests.PessoaJuridica(Dados.Unico("empresa"));
            // Only the director is flagged, so the line checked below reflects the director's
            // answer.
            empresa["Dirigente"]["FuncionarioPublico"] = true;
            // The company registers without a token and then signs in with the password "senha".
            _host.Call(HttpMethod.Post, "api/proponente", null, empresa);
            token = _host.Login((string)empresa["Usuario"], "senha");
            text = Pdf($"GetFichaInscricaoPdfAba/{_host.FichaFinalizada(c, token)}/outra", token);
            Has(text, "Pessoa Jurídica", "Dirigente é funcionário público do estado de Solsalor?: SIM");
        }

        [Fact]
        public void EligibilityPdfFollowsTheDecisionTheAppealAndTheAnswer()
        {
            var c = _host.Edital(1);
            var (_, token) = _host.Proponente();
            var id = _host.FichaFinalizada(c, token);
            var titulo = (string)_host.Call(HttpMethod.Get, "api/fichainscricao/" + id, token)["Titulo"];
            // Before any eligibility decision, even the administrator gets no eligibility PDF.
            Assert.Null(Pdf("GetHabilitacaoPDF/" + id, _host.Admin()));

            var habilitador = _host.Habilite(c, id, false);
            var text = Pdf("GetHabilitacaoPDF/" + id, habilitador.Token, "Habilitação " + titulo + ".pdf");
            Has(text, titulo, "HABILITAÇÃO", "inabilitado", "- MOTIVO", "Documentação", "- RECURSO", "- RESPOSTA DE RECURSO");
            // Exactly two placeholders remain: one for the appeal and one for the answer, neither
            // given yet.
            Assert.Equal(2, Regex.Matches(text, @"\[NÃO INFORMADO\]").Count);
            // A merit evaluator is refused the eligibility PDF.
            Assert.Null(Pdf("GetHabilitacaoPDF/" + id, _host.Avaliador("parecerista").Token));

            _host.MudeFase(c, 3);
            // Each step is taken only after the call moves to its phase: the applicant's appeal
            // first, then the evaluator's answer.
            _host.Call(HttpMethod.Put, "api/fichainscricao/HabilitacaoRecurso", token, new { Id = id, Recurso = "Documentos enviados" });
            _host.MudeFase(c, 4);
            _host.Call(HttpMethod.Put, "api/fichainscricao/HabilitacaoRespostaRecurso", habilitador.Token, new { Id = id, Habilitado = true, Resposta = "Recurso aceito" });
            text = Pdf("GetHabilitacaoPDF/" + id, token);
            Has(text, "habilitado", "Documentação", "Documentos enviados", "Recurso aceito");
            // "inabilitado" contains "habilitado", so the check that "inabilitado" is absent is
            // what shows that the decision changed.
            Assert.DoesNotContain("inabilitado", text);
            Assert.DoesNotContain("[NÃO INFORMADO]", text);
        }

        [Fact]
        public void EvaluationPdfShowsEachCriterionAndTheFinalGrade()
        {
            var c = _host.Edital(1);
            var (usuario, token) = _host.Proponente();
            var id = _host.FichaFinalizada(c, token);
            _host.Habilite(c, id, true);
            _host.MudeFase(c, 5);
            var parecerista = _host.Avaliador("parecerista");
            // Once the form is assigned to this evaluator, the evaluation PDF still stays null
            // until an evaluation exists.
            _host.Atribua("parecerista", parecerista.Id, new[] { id }, new int[0]);
            Assert.Null(Pdf("GetAvaliacaoPDF/" + id, parecerista.Token));

            _host.Avalie(c, id, parecerista.Token, 1);
            var text = Pdf("GetAvaliacaoPDF/" + id, parecerista.Token);
            // The criterion scores 8 with weight 1, so the final grade is 8; that reaches the
            // minimum of 7, so the form is Classificado.
            Has(text, "Nome: Fulano " + usuario, "AVALIAÇÃO", "Mérito - [PESO 1]", "Mérito cultural", "Bom [8]", "Pontuação do Critério: 8",
                "Justificativa da Avaliação", "Justificativa", "Nota Final: 8", "Média para aprovação: 7", "Classificado");
            // "Não Classificado" contains "Classificado", so its absence is what shows the
            // positive result.
            Assert.DoesNotContain("Não Classificado", text);
            Has(Pdf("GetAvaliacaoPDF/" + id, token), "Nota Final: 8");
            // The applicant may read the evaluation, but an eligibility evaluator may not.
            Assert.Null(Pdf("GetAvaliacaoPDF/" + id, _host.Avaliador("habilitador").Token));
        }
    }
}
