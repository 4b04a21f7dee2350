/*
 * Exercises the post-approval endpoints against the shared host for change requests, quarterly
 * reports and accountability. Cenario builds one scenario and caches it in a static field, so
 * every test in the class, and each of the three Theory cases, works on the same call, forms and
 * tokens. Janelas replaces the call's post-approval windows and re-reads the call. The worklist
 * test closes some windows and then restores Abertas, so the windows are open again for any test
 * that runs after it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>Post-approval: change requests, quarterly reports and accountability, and the windows the call opens.</summary>
    [Collection("host")]
    public class PosAprovacaoTests
    {
        readonly Host _host;
        public PosAprovacaoTests(Host host) { _host = host; }

        /// <summary>
        /// Token belongs to the applicant whose two forms are approved, and Outro to the applicant
        /// with only an unapproved form. Fichas keeps creation order and is compared with ascending
        /// ids, so the first form created must get the lower id.
        /// </summary>
        class Aprovados { public Chamada Chamada; public string Token, Outro, Staff; public int[] Fichas; }
        /// <summary>
        /// xUnit creates a new class instance per test, so the cache has to be static to build the
        /// scenario only once.
        /// </summary>
        static Aprovados _dados;
        /// <summary>
        /// Each entry is a type id and start and end offsets in days from today. Only types 3, 5
        /// and 6 cover today: (1, -5, -1) ended yesterday and (7, 1, 5) starts tomorrow.
        /// </summary>
        static readonly (int Tipo, int Inicio, int Fim)[] Abertas = { (1, -5, -1), (3, -5, 0), (5, -5, 5), (6, -5, 5), (7, 1, 5) };

        /// <summary>
        /// Once: a call with two approved forms of one applicant, a finalized but unapproved form of
        /// another, its windows for changes, quarterly reports and accountability open, and a staff user.
        /// </summary>
        Aprovados Cenario()
        {
            // Later calls reuse the cached scenario, including whatever windows the last Janelas
            // call left.
            if (_dados != null) return _dados;
            var c = _host.Edital(1);
            var p = _host.Proponente();
            var outro = _host.Proponente();
            var fichas = new[] { _host.FichaFinalizada(c, p.Token), _host.FichaFinalizada(c, p.Token) };
            // The other applicant's form is finalized but never approved, so that applicant must
            // see empty lists, null downloads and null permissions.
            _host.FichaFinalizada(c, outro.Token);
            foreach (var f in fichas) _host.Aprove(c, f);
            // The windows are set after approval.
            Janelas(c, Abertas);
            var staff = Dados.Unico("func");
            // The administrator creates the staff account with Status 1, and its user name is
            // logged in right after.
            _host.Call(HttpMethod.Post, "api/funcionario", _host.Admin(), new { Nome = "Func " + staff, Cpf = Dados.Documento(11), Email = staff + "@teste.br", Telefone = "6233330000", Usuario = staff, Senha = "senha", Status = 1 });
            return _dados = new Aprovados { Chamada = c, Token = p.Token, Outro = outro.Token, Staff = _host.Login(staff, "senha"), Fichas = fichas };
        }

        /// <summary>The administrator sets the call's post-approval windows (days from today).</summary>
        void Janelas(Chamada c, params (int Tipo, int Inicio, int Fim)[] janelas)
        {
            // An offset of -5 gives the date five days before today, written as day/month/year.
            string Dia(int d) => DateTime.Today.AddDays(d).ToString("dd/MM/yyyy");
            // The whole AcoesPosteriores list is replaced, so a window left out of the arguments
            // is dropped, not kept.
            c.Modelo["AcoesPosteriores"] = JToken.FromObject(janelas.Select(j => new { Tipo = new { Id = j.Tipo }, DataInicio = Dia(j.Inicio), DataFim = Dia(j.Fim) }));
            _host.Call(HttpMethod.Put, "api/edital", _host.Admin(), c.Modelo);
            // The call is re-read after the PUT so the next PUT sends the server's current model.
            c.Modelo = (JObject)_host.Call(HttpMethod.Get, "api/edital/" + c.Id, _host.Admin());
        }

        /// <summary>
        /// The download assertions expect the stored file to be named titulo plus ".pdf", with
        /// content "%PDF " followed by titulo. Type id 1 is always sent, and each listed form id
        /// becomes a linked form.
        /// </summary>
        static JObject Envio(string titulo, string solicitacao, params int[] fichas)
        {
            var envio = Dados.Arquivo(titulo);
            envio["Titulo"] = titulo;
            envio["Solicitacao"] = solicitacao;
            envio["Tipo"] = JObject.FromObject(new { Id = 1 });
            envio["FichasVinculadas"] = JArray.FromObject(fichas.Select(x => new { Id = x }));
            return envio;
        }

        /// <summary>
        /// The same send, review and count flow runs for each route. doFormulario lists one form's
        /// documents, and visaoGeral gives the per-form counts for staff.
        /// </summary>
        [Theory]
        [InlineData("alteracao", "GetAlteracoesAprovacao", "GetDisponiveisParaAnaliseAlteracao")]
        [InlineData("formularioTrimestral", "GetFormularioTrimestralAprovacao", "GetDisponiveisParaAnaliseFormularioTrimestral")]
        [InlineData("prestacaoContas", "GetPrestacaoContasAprovacao", "GetDisponiveisParaAnalisePrestacaoContas")]
        public void ApplicantSendsStaffAcceptsAndRefuses(string rota, string doFormulario, string visaoGeral)
        {
            var d = Cenario();
            var api = "api/" + rota;
            var escolhidas = _host.Call(HttpMethod.Get, "api/fichainscricao/GetDisponiveisParaEnvioDocumentacao", d.Token).Select(x => (int)x["Codigo"]);
            // Only the two approved forms are offered for sending; the other applicant's form is
            // not.
            Assert.Equal(d.Fichas, escolhidas.OrderBy(x => x));

            var ruim = Envio(Dados.Unico("x"), "");
            ruim["Extensao"] = "docx";
            ruim["Tamanho"] = 21;
            ruim["Tipo"]["Id"] = 0;
            // The body breaks four rules at once (empty request, docx, size 21 against the 20MB
            // limit, type id 0). The message list must match exactly and in this order, so type id
            // 0 adds no message of its own.
            var recusado = _host.Send(HttpMethod.Post, api, d.Token, ruim);
            Assert.Equal(HttpStatusCode.BadRequest, recusado.StatusCode);
            Assert.Equal(new[] { "O tamanho máximo do documento é de 20MB", "A solicitação é obrigatória", "O documento precisa ser do tipo PDF" },
                JArray.Parse(recusado.Content.ReadAsStringAsync().Result).Select(x => (string)x));

            var nome = Dados.Unico("envio");
            // Document a is linked to both forms, and b only to the first.
            var a = (int)_host.Call(HttpMethod.Post, api, d.Token, Envio(nome, "Pedido A", d.Fichas));
            var b = (int)_host.Call(HttpMethod.Post, api, d.Token, Envio(Dados.Unico("envio"), "Pedido B", d.Fichas[0]));

            var meus = _host.Call(HttpMethod.Get, api, d.Token);
            Assert.Equal(new[] { a, b }, meus.Select(x => (int)x["Id"]).OrderBy(x => x));
            // Linha numbers the returned rows 1 and 2 in list order.
            Assert.Equal(new[] { 1, 2 }, meus.Select(x => (int)x["Linha"]));
            Assert.Empty(_host.Call(HttpMethod.Get, api, d.Outro));
            // A download by someone who is not the sender returns a JSON null, not an error
            // status.
            Assert.Equal(JTokenType.Null, _host.Call(HttpMethod.Post, $"{api}/Download/{a}", d.Outro).Type);

            var arquivo = _host.Call(HttpMethod.Post, $"{api}/Download/{a}", d.Token);
            Assert.Equal(nome + ".pdf", (string)arquivo["FileName"]);
            Assert.Equal("%PDF " + nome, Encoding.UTF8.GetString(Convert.FromBase64String((string)arquivo["Content"])));

            // The accept carries the text "null" as refusal reason, yet the reason reads back as
            // null afterwards.
            _host.Call(HttpMethod.Post, api + "/Aceite", d.Staff, new { Id = a, MotivoRecusa = "null" });
            _host.Call(HttpMethod.Post, api + "/Recuse", d.Staff, new { Id = b, MotivoRecusa = "Falta o orçamento" });

            // Rows are sorted by id so that a's values come first in every comparison below.
            var primeira = _host.Call(HttpMethod.Get, $"{api}/{doFormulario}/{d.Fichas[0]}", d.Staff).OrderBy(x => (int)x["Id"]).ToList();
            Assert.Equal(new[] { a, b }, primeira.Select(x => (int)x["Id"]));
            Assert.Equal(new[] { "Pedido A", "Pedido B" }, primeira.Select(x => (string)x["Solicitacao"]));
            Assert.Equal(new[] { true, true }, primeira.Select(x => (bool)x["Avaliado"]));
            Assert.Equal(new[] { true, false }, primeira.Select(x => (bool)x["Aceito"]));
            Assert.Equal(new[] { null, "Falta o orçamento" }, primeira.Select(x => (string)x["MotivoRecusa"]));
            // The second form lists only a, because b was linked to the first form alone.
            Assert.Equal(new[] { a }, _host.Call(HttpMethod.Get, $"{api}/{doFormulario}/{d.Fichas[1]}", d.Staff).Select(x => (int)x["Id"]));

            var visao = _host.Call(HttpMethod.Get, "api/fichainscricao/" + visaoGeral, d.Staff).Where(x => d.Fichas.Contains((int)x["Codigo"])).OrderBy(x => (int)x["Codigo"]).ToList();
            // The first form has 2 documents (a accepted, b refused) and the second has 1 (a
            // accepted), which gives 1/1 and 1/0 for approved and refused.
            Assert.Equal(new[] { 2, 1 }, visao.Select(x => (int)x["Documentos"]));
            Assert.Equal(new[] { 1, 1 }, visao.Select(x => (int)x["Aprovados"]));
            Assert.Equal(new[] { 1, 0 }, visao.Select(x => (int)x["Reprovados"]));
            Assert.All(visao, x => Assert.Equal(d.Chamada.Id, (int)x["CodigoEdital"]));
        }

        [Fact]
        public void WorklistShowsPostApprovalPermissionsOnlyInsideTheWindows()
        {
            var d = Cenario();
            // Reads the permissions block from the applicant's worklist, which is JSON null when
            // nothing is open.
            JToken Permissoes(string token) => _host.Call(HttpMethod.Get, "api/fichainscricao/GetEditaisFichas", token)["PermissoesAcoesPosAprovacao"];

            // Type 3 ends yesterday and type 6 starts tomorrow, so no window covers today and the
            // block is null.
            Janelas(d.Chamada, (3, -5, -1), (6, 1, 5));
            Assert.Equal(JTokenType.Null, Permissoes(d.Token).Type);

            Janelas(d.Chamada, Abertas);
            var abertas = Permissoes(d.Token);
            // With Abertas restored, exactly three flags are true, in the order the properties are
            // returned.
            Assert.Equal(new[] { "AlteracaoProjeto", "RelatorioMensal", "PrestacaoContas" }, ((JObject)abertas).Properties().Where(x => (bool)x.Value).Select(x => x.Name));
            // The applicant without an approved form still gets null while the windows are open.
            Assert.Equal(JTokenType.Null, Permissoes(d.Outro).Type);
        }
    }
}
