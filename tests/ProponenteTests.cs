/*
 * Signs applicants up through an anonymous POST to api/proponente, then logs in, reads and updates
 * the logged-in profile, and downloads the stored declarations. Each download is checked twice:
 * the owner gets file name and content, and another applicant gets a JSON null. The sign-up test
 * checks each refusal message and that a refused sign-up creates no login. PessoaJuridica is
 * internal static so it can be reused outside this class.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>Applicants sign up, keep their profile and download their declarations.</summary>
    [Collection("host")]
    public class ProponenteTests
    {
        readonly Host _host;
        public ProponenteTests(Host host) { _host = host; }

        internal static JObject PessoaJuridica(string usuario)
        {
            // The director is built from natural-person data. Account fields are removed, and RG
            // is replaced by the property Rg.
            var dirigente = Dados.PessoaFisica(Dados.Unico("dirigente"));
            foreach (var campo in new[] { "Tipo", "Usuario", "Senha", "RG" }) dirigente.Remove(campo);
            dirigente["Rg"] = "7654321";
            dirigente["Nome"] = "Diretora";
            return JObject.FromObject(new
            {
                Tipo = 1, Usuario = usuario, Senha = "senha", Nome = "Companhia " + usuario, Cnpj = Dados.Documento(14), FinsLucrativos = false,
                NomeResponsavelEmpresa = "Responsável", RgResponsavelEmpresa = "998877", CpfResponsavelEmpresa = Dados.Documento(11),
                NomeDiretorEmpresa = "Diretora", Telefone = "6232221111", Email = usuario + "@teste.br", DataNascimento = "01/01/1990", Dirigente = dirigente
            });
        }

        /// <summary>
        /// Joins file name and decoded content with a space; for example "nova.pdf %PDF nova".
        /// </summary>
        static string Texto(JToken arquivo) => (string)arquivo["FileName"] + " " + Encoding.UTF8.GetString(Convert.FromBase64String((string)arquivo["Content"]));

        JToken Perfil(string token) => _host.Call(HttpMethod.Get, "api/proponente/GetProponenteLogado", token);

        [Fact]
        public void LegalPersonSignsUpEditsTheProfileAndDownloadsTheDirectorsDeclaration()
        {
            var usuario = Dados.Unico("empresa");
            // Sign-up needs no token, and the response body is the new applicant id.
            var id = (int)_host.Call(HttpMethod.Post, "api/proponente", null, PessoaJuridica(usuario));
            var token = _host.Login(usuario, "senha");
            Assert.Contains("Proponente", _host.Call(HttpMethod.Get, "api/appaccount/GetMenu", token).Select(x => (string)x["Id"]));

            var perfil = Perfil(token);
            Assert.Equal(id, (int)perfil["Id"]);
            Assert.Equal("Diretora", (string)perfil["Dirigente"]["Nome"]);
            perfil["Nome"] = "Companhia Renomeada";
            perfil["Dirigente"]["Endereco"]["Logradouro"] = "Avenida 2";
            // Only the name "nova" is sent, and the download expects "nova.pdf", so the extension
            // comes back with the file. The byte array becomes a Json.NET bytes token, which is
            // written as base64.
            perfil["Dirigente"]["Declaracao"]["Nome"] = "nova";
            perfil["Dirigente"]["Declaracao"]["Conteudo"] = Encoding.UTF8.GetBytes("%PDF nova");
            // The whole profile read back is sent with the edits in place.
            _host.Call(HttpMethod.Put, "api/proponente", token, perfil);

            perfil = Perfil(token);
            Assert.Equal("Avenida 2", (string)perfil["Dirigente"]["Endereco"]["Logradouro"]);
            Assert.Equal("nova.pdf %PDF nova", Texto(_host.Call(HttpMethod.Post, "api/proponente/GetDeclaracaoDirigente/" + perfil["Dirigente"]["Declaracao"]["Id"], token)));
            Assert.Equal(JTokenType.Null, _host.Call(HttpMethod.Post, "api/proponente/GetDeclaracaoDirigente/" + perfil["Dirigente"]["Declaracao"]["Id"], _host.Proponente().Token).Type);
            // The sign-in service is queried without a token to check that the renamed company
            // reached the user record.
            using (var client = new HttpClient())
                Assert.Equal("Companhia Renomeada", (string)JObject.Parse(client.GetStringAsync(Host.SignIn + "users/" + usuario).Result)["Name"]);
        }

        [Fact]
        public void SignUpRefusesBadCpfCnpjOrATakenCpfAndTheApplicantMayRetry()
        {
            // Breaks a document number by changing its last digit: a final 4 becomes 5, and a
            // final 9 wraps to 0, so the check digit no longer matches.
            string Errado(string numero) => numero.Substring(0, numero.Length - 1) + (numero.Last() == '9' ? '0' : (char)(numero.Last() + 1));
            var usuario = Dados.Unico("prop");
            var pessoa = Dados.PessoaFisica(usuario);
            var cpf = (string)pessoa["Cpf"];
            pessoa["Cpf"] = Errado(cpf);
            Assert.Equal(new[] { "O CPF do proponente está inválido." }, _host.Erros(HttpMethod.Post, "api/proponente", null, pessoa));
            // A refused sign-up must not leave a login behind.
            Assert.Null(_host.Login(usuario, "senha"));

            // The same data with the correct CPF is accepted, so a refusal does not block a retry.
            pessoa["Cpf"] = cpf;
            _host.Call(HttpMethod.Post, "api/proponente", null, pessoa);
            var token = _host.Login(usuario, "senha");
            var declaracao = "api/proponente/GetDeclaracaoProponente/" + Perfil(token)["Declaracao"]["Id"];
            // A natural person gets a default declaration named declaracao.pdf.
            Assert.Equal("declaracao.pdf %PDF declaracao", Texto(_host.Call(HttpMethod.Post, declaracao, token)));
            Assert.Equal(JTokenType.Null, _host.Call(HttpMethod.Post, declaracao, _host.Proponente().Token).Type);

            var outra = Dados.PessoaFisica(Dados.Unico("prop"));
            outra["Cpf"] = cpf;
            // A second person with an already used CPF is refused, even with a different user
            // name.
            Assert.Equal(new[] { "Proponente já cadastrado." }, _host.Erros(HttpMethod.Post, "api/proponente", null, outra));
            var empresa = PessoaJuridica(Dados.Unico("empresa"));
            empresa["Cnpj"] = Errado((string)empresa["Cnpj"]);
            Assert.Equal(new[] { "O CNPJ do proponente está inválido." }, _host.Erros(HttpMethod.Post, "api/proponente", null, empresa));

            // Lists left at id 0: the required messages, not a failure.
            empresa = PessoaJuridica(Dados.Unico("empresa"));
            // Contains is used because the three zeroed lists may add other required messages
            // besides the schooling one.
            foreach (var campo in new[] { "Atuacao", "Escolaridade", "EscolaridadeSituacao" }) empresa["Dirigente"][campo] = JObject.FromObject(new { Id = 0 });
            Assert.Contains("A escolaridade do dirigente é obrigatória.", _host.Erros(HttpMethod.Post, "api/proponente", null, empresa));
            pessoa = Dados.PessoaFisica(Dados.Unico("prop"));
            foreach (var campo in new[] { "Atuacao", "Escolaridade", "EscolaridadeSituacao" }) pessoa[campo] = JObject.FromObject(new { Id = 0 });
            Assert.Contains("A escolaridade do proponente é obrigatória.", _host.Erros(HttpMethod.Post, "api/proponente", null, pessoa));
        }
    }
}
