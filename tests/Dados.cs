using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>A call created by <see cref="Dados.Edital"/>: its ids, its year and the model read back.</summary>
    public class Chamada
    {
        public int Id, Ano, Modalidade, Modulo, Segmento, Natureza;
        public JObject Modelo;
    }

    /// <summary>
    /// Shared builders, all through the running program: calls in a chosen phase, applicants and
    /// staff logged in, complete proposal forms and their way through the selection.
    /// </summary>
    public static class Dados
    {
        static readonly Random Sorte = new Random();
        static readonly int[][] Papeis = { new[] { 2 }, new[] { 3 }, new[] { 2 }, new[] { 3 }, new[] { 4, 5 }, new[] { 2 }, new[] { 4, 5 } };

        public static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 10);

        public static string Admin(this Host host) => host.Login(Host.Admin, Host.AdminPassword);

        /// <summary>Sends a request that must be refused as invalid (400): its messages.</summary>
        public static string[] Erros(this Host host, HttpMethod method, string path, string token, object body)
        {
            var resposta = host.Send(method, path, token, body);
            var texto = resposta.Content.ReadAsStringAsync().Result;
            Assert.True(resposta.StatusCode == HttpStatusCode.BadRequest, $"{method} {path}: {(int)resposta.StatusCode} {texto}");
            return JArray.Parse(texto).Values<string>().ToArray();
        }

        /// <summary>The forms of a worklist answer (GetEditaisFichas and the like), by id.</summary>
        public static Dictionary<int, JToken> Fichas(JToken lista) =>
            lista["FichasInscricaoAcoes"].ToDictionary(x => (int)x["FichaInscricao"]["Id"], x => x["Acoes"]);

        /// <summary>A CPF (11 digits) or CNPJ (14) with right check digits.</summary>
        public static string Documento(int tamanho)
        {
            var pesos = tamanho == 11 ? new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 } : new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            var d = Enumerable.Range(0, tamanho - 2).Select(_ => Sorte.Next(10)).ToList();
            while (d.Count < tamanho)
            {
                var resto = d.Select((x, i) => x * pesos[pesos.Length - d.Count + i]).Sum() % 11;
                d.Add(resto < 2 ? 0 : 11 - resto);
            }
            return string.Concat(d);
        }

        /// <summary>A PDF file model; its bytes are "%PDF " + name.</summary>
        public static JObject Arquivo(string nome) =>
            JObject.FromObject(new { Nome = nome, Extensao = "pdf", Tamanho = 0.01m, Conteudo = Encoding.UTF8.GetBytes("%PDF " + nome) });

        static object Fases(int fase) => Enumerable.Range(1, 7).Select(t => new
        {
            Descricao = "Fase " + t, DataInicio = Dia((t - fase) * 10 - 4), DataFim = Dia((t - fase) * 10 + 4),
            Tipo = new { Id = t }, Roles = Papeis[t - 1].Select(r => new { Id = r })
        });

        /// <summary>Today plus some days, as the models write dates.</summary>
        public static string Dia(int dias) => DateTime.Today.AddDays(dias).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// A call of the year whose seven phases follow each other ten days apart, phase fase (1..7)
        /// current today (0: all ahead, 8: all over); one modality with one module worth 1000, one
        /// criterion of weight 1, scores "Regular" 5 and "Bom" 8, pass mark 7, two forms per
        /// applicant; and a segment and a nature of the year for its forms.
        /// </summary>
        public static Chamada Edital(this Host host, int fase)
        {
            var adm = host.Admin();
            var id = (int)host.Call(HttpMethod.Post, "api/edital", adm, new
            {
                Descricao = Unico("Edital "), MediaParaAprovacao = 7, QtdDeProjetosDoProponentePorEdital = 2, QtdDeProjetosDoProponentePorModalidade = 2,
                Fases = Fases(fase),
                Modalidades = new[] { new { Descricao = "Modalidade", Modulos = new[] { new { Descricao = "Módulo", Valor = 1000, QtdDeProjetosAprovados = 1 } } } },
                CriteriosAvaliacao = new[] { new { Nome = "Mérito", Descricao = "Mérito cultural", Peso = 1 } },
                PontuacoesAvaliacao = new[] { new { Nome = "Regular", Valor = 5 }, new { Nome = "Bom", Valor = 8 } }
            });
            var modelo = (JObject)host.Call(HttpMethod.Get, "api/edital/" + id, adm);
            var referencia = modelo["Referencia"];
            return new Chamada
            {
                Id = id, Modelo = modelo, Ano = (int)referencia["Year"],
                Modalidade = (int)modelo["Modalidades"][0]["Id"], Modulo = (int)modelo["Modalidades"][0]["Modulos"][0]["Id"],
                Segmento = (int)host.Call(HttpMethod.Post, "api/segmento", adm, new { Descricao = Unico("Segmento "), Referencia = referencia, SegmentoProprioFicha = false }),
                Natureza = (int)host.Call(HttpMethod.Post, "api/natureza", adm, new { Descricao = Unico("Natureza "), Referencia = referencia, Formacao = false })
            };
        }

        /// <summary>Moves the call's phases so that phase fase is current today (PUT api/edital).</summary>
        public static void MudeFase(this Host host, Chamada chamada, int fase)
        {
            chamada.Modelo["Fases"] = JToken.FromObject(Fases(fase));
            var adm = host.Admin();
            host.Call(HttpMethod.Put, "api/edital", adm, chamada.Modelo);
            chamada.Modelo = (JObject)host.Call(HttpMethod.Get, "api/edital/" + chamada.Id, adm);
        }

        /// <summary>A natural person's sign-up (POST api/proponente) for the given user name, password "senha".</summary>
        public static JObject PessoaFisica(string usuario) => JObject.FromObject(new
        {
            Tipo = 0, Usuario = usuario, Senha = "senha", Nome = "Fulano " + usuario, Cpf = Documento(11),
            RG = "1234567", OrgaoExpedidor = "SSP", DataEmissao = "01/01/2000", Profissao = "Ator", CargoFuncao = "Ator",
            DataNascimento = "01/01/1980", Sexo = "Masculino", Telefone = "6233334444", Celular = "62999998888", Email = usuario + "@teste.br",
            Endereco = new { Cep = "74000000", Logradouro = "Rua 1", Complemento = "Casa", Numero = "10", Bairro = "Centro", Municipio = "Goiânia", UF = "GO", Tipo = 0 },
            Atuacao = new { Id = 3 }, Escolaridade = new { Id = 4 }, EscolaridadeSituacao = new { Id = 1 }, FuncionarioPublico = false,
            Declaracao = Arquivo("declaracao")
        });

        /// <summary>Signs up a natural-person applicant (with their login user, role Proponente) and logs in.</summary>
        public static (string Usuario, string Token) Proponente(this Host host)
        {
            var usuario = Unico("prop");
            host.Call(HttpMethod.Post, "api/proponente", null, PessoaFisica(usuario));
            return (usuario, host.Login(usuario, "senha"));
        }

        /// <summary>Creates a habilitador, parecerista or conselheiro (api/{papel}) and logs in.</summary>
        public static (int Id, string Usuario, string Token) Avaliador(this Host host, string papel)
        {
            var usuario = Unico(papel.Substring(0, 4));
            var id = (int)host.Call(HttpMethod.Post, "api/" + papel, host.Admin(), new
            {
                NomeCompleto = "Nome " + usuario, Cpf = Documento(11), Email = usuario + "@teste.br", Telefone = "6233330000",
                DataNascimento = "01/01/1970", DataDeNascimento = "01/01/1970", Usuario = usuario, Senha = "senha", Status = 1
            });
            return (id, usuario, host.Login(usuario, "senha"));
        }

        /// <summary>Assigns forms to a parecerista or conselheiro: to evaluate and to answer appeals (PUT api/{papel}).</summary>
        public static void Atribua(this Host host, string papel, int id, int[] avaliacao, int[] recurso)
        {
            var adm = host.Admin();
            var modelo = host.Call(HttpMethod.Get, $"api/{papel}/{id}", adm);
            modelo["FichasInscricaoAvaliacao"] = JToken.FromObject(avaliacao.Select(x => new { Id = x }));
            modelo["FichasInscricaoRespostaRecurso"] = JToken.FromObject(recurso.Select(x => new { Id = x }));
            host.Call(HttpMethod.Put, "api/" + papel, adm, modelo);
        }

        /// <summary>A complete proposal form for the call: every part its finalization asks for.</summary>
        public static JObject Ficha(Chamada c)
        {
            string Mes(int mes) => new DateTime(c.Ano, mes, 1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            return JObject.FromObject(new
            {
                Titulo = Unico("Projeto "), Edital = new { c.Id }, Modalidade = new { Id = c.Modalidade }, Modulo = new { Id = c.Modulo },
                ProponenteProprietarioIntelectualProjeto = true,
                Segmentos = new[] { new { Id = c.Segmento } }, SegmentoPrincipal = new { Id = c.Segmento },
                Naturezas = new[] { new { Id = c.Natureza } }, NaturezaPrincipal = new { Id = c.Natureza },
                DataInicio = Mes(2), DataFim = Mes(6), PlanoGerenciamento = "Plano", RecursoSolicitadoFundo = 1000, PercentualSolicitadoFundo = 100,
                PrincipaisMetasProjeto = new[] { new { AtividadeProduto = "Espetáculo", Quantidade = 2, DataInicio = Mes(2), DataFim = Mes(6), MunicipioRealizacao = "Goiânia", UfRealizacao = "GO", EspacoCulturalRealizacao = "Teatro" } },
                AtividadesEstrategiasDeAcao = new[] { new { Tipo = new { Id = 2 }, DescricaoAtividade = "Ensaios", DataInicio = Mes(2), DataFim = Mes(6) } },
                FichaTecnicaEquipe = new[] { new { Nome = "Ana", Funcao = "Direção", Curriculo = Arquivo("curriculo"), CartaAceite = Arquivo("carta") } },
                QuadroResumoPecasDivulgacaoInsercaoCreditoFca = new[] { new { Descricao = "Cartaz", TamanhoDuracao = "A3", PosicaoLogomarcaFraseApoioFca = "Rodapé" } },
                PlanoDivulgacao = new { PecaDivulgacao = "Cartaz", LocalDivulgacao = "Cidade", PeriodoExposicao = "Um mês", PublicoAlvo = "Geral" },
                PlanilhaOrcamentaria = new[] { new { Tipo = new { Id = 2 }, Descricao = "Cenário", Quantidade = 1, Unidade = "un", QuantidadeUnidade = 1, ValorUnitario = 1000, Total = 1000 } },
                Anexo = Arquivo("anexo")
            });
        }

        /// <summary>Creates and finalizes a complete form in one step (POST api/fichainscricao; the call in inscription): its id.</summary>
        public static int FichaFinalizada(this Host host, Chamada c, string token) =>
            (int)host.Call(HttpMethod.Post, "api/fichainscricao", token, Ficha(c));

        /// <summary>Moves the call to Habilitação, where a new habilitador decides the form; returns the habilitador.</summary>
        public static (int Id, string Usuario, string Token) Habilite(this Host host, Chamada c, int ficha, bool habilitado)
        {
            host.MudeFase(c, 2);
            var habilitador = host.Avaliador("habilitador");
            host.Call(HttpMethod.Put, "api/fichainscricao/Habilitacao", habilitador.Token, new { Id = ficha, Habilitado = habilitado, Motivo = "Documentação" });
            return habilitador;
        }

        /// <summary>
        /// The evaluator scores every criterion of the form with the call's score "Regular" (0) or
        /// "Bom" (1); with a reply, it answers the applicant's appeal so.
        /// </summary>
        public static void Avalie(this Host host, Chamada c, int ficha, string token, int pontuacao, string resposta = null)
        {
            var avaliacao = host.Call(HttpMethod.Get, "api/fichainscricao/GetFichaInscricaoParaAvaliacao/" + ficha, token)["Avaliacao"];
            avaliacao["IdFichaInscricao"] = ficha;
            avaliacao["RespostaRecurso"] = resposta;
            foreach (var criterio in avaliacao["CriteriosAvaliacao"])
            {
                criterio["Pontuacao"] = c.Modelo["PontuacoesAvaliacao"][pontuacao];
                criterio["Justificativa"] = "Justificativa";
            }
            host.Call(HttpMethod.Put, "api/fichainscricao/" + (resposta == null ? "AvaliarFichaInscricao" : "RepostaRecursoAvalicao"), token, avaliacao);
        }

        /// <summary>
        /// Takes a finalized form of the call through eligibility, evaluation by a new parecerista
        /// (score "Bom", classified), the call's end and the administrator's approval.
        /// </summary>
        public static void Aprove(this Host host, Chamada c, int ficha)
        {
            host.Habilite(c, ficha, true);
            host.MudeFase(c, 5);
            var parecerista = host.Avaliador("parecerista");
            host.Atribua("parecerista", parecerista.Id, new[] { ficha }, new int[0]);
            host.Avalie(c, ficha, parecerista.Token, 1);
            host.MudeFase(c, 8);
            host.Call(HttpMethod.Put, $"api/fichainscricao/ClassificarFicha/{ficha}/1", host.Admin());
        }
    }
}
