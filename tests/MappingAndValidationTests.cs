/*
 * Runs without the web host. The constructor, which xUnit calls before each test, sets up
 * AutoMapper's static Mapper with both profiles. The tests then check the configuration, check
 * that mapping an EditalModel onto a loaded Edital merges its phases in place, and check the
 * messages that several validators give. Errors turns a validator call into its message list,
 * empty when it passes, so assertions compare whole lists in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using FENSATOR.DataAccess;
using FENSATOR.Entities;
using FENSATOR.Entities.Enums;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Entities.Validators;
using FENSATOR.Entities.Validators.PosAprovacao;
using FENSATOR.Mappers;
using FENSATOR.Models;
using FrameworkWebApi.Mappers;
using FrameworkWebApi.Validations;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>The AutoMapper profiles as Startup sets them up, and the validators' rules.</summary>
    public class MappingAndValidationTests
    {
        public MappingAndValidationTests()
        {
            // xUnit builds a new instance per test, so the static configuration is set up again
            // before every test.
            AutoMapperConfig.Initialize<ModelToEntityMappingsProfile, EntityToModelMappingsProfile>();
        }

        [Fact]
        public void ProfilesAreValid()
        {
            // Throws, listing the members, when any destination member is left unmapped.
            Mapper.Configuration.AssertConfigurationIsValid();
        }

        [Fact]
        public void PostedPhasesMergeIntoTheLoadedCollection()
        {
            var edital = new Edital { Id = 1, Descricao = "Edital" };
            edital.Fases.Add(new Fase { Id = 10, Descricao = "Inscrição" });
            edital.Fases.Add(new Fase { Id = 11, Descricao = "Habilitação" });
            var fases = edital.Fases;
            var kept = edital.Fases[0];

            // The posted model renames phase 10, adds a phase without an Id and omits phase 11.
            Mapper.Map(new EditalModel { Id = 1, Descricao = "Edital", Fases = new List<FaseModel> { new FaseModel { Id = 10, Descricao = "Inscrições" }, new FaseModel { Descricao = "Avaliação" } } }, edital);

            // The same list object and the same phase 10 object remain, updated in place; phase 11
            // is dropped, and the new phase follows phase 10.
            Assert.Same(fases, edital.Fases);
            Assert.Same(kept, edital.Fases.Single(x => x.Id == 10));
            Assert.Equal(new[] { "Inscrições", "Avaliação" }, edital.Fases.Select(x => x.Descricao));
        }

        static IList<string> Errors(Action validate)
        {
            // Only ValidationException is turned into messages; any other exception propagates and
            // fails the test.
            try { validate(); return new string[0]; }
            catch (ValidationException e) { return e.Errors; }
        }

        [Fact]
        public void EditalValidatorRefusesOverlappingPhases()
        {
            // Each phase gets a type and one role, so that only the period rule can fail.
            Fase Phase(string descricao, int inicio, int fim) => new Fase { Descricao = descricao, DataInicio = DateTime.Today.AddDays(inicio), DataFim = DateTime.Today.AddDays(fim), Tipo = new TipoFase { Descricao = "Inscrição" }, Roles = { new Role() } };
            var edital = new Edital { Descricao = "Edital", Referencia = new FrameworkWebApi.Entities.Reference(), MediaParaAprovacao = 7, QtdDeProjetosDoProponentePorEdital = 1, QtdDeProjetosDoProponentePorModalidade = 1 };
            edital.Fases.Add(Phase("Inscrição", 0, 5));
            // The phases run from day 0 to day 5 and from day 5 to day 9, sharing day 5, so
            // touching ends count as an overlap; starting the second on day 6 clears it.
            edital.Fases.Add(Phase("Habilitação", 5, 9));
            edital.Modalidades.Add(new Modalidade { Descricao = "Música", Modulos = { new Modulo { Descricao = "I", QtdDeProjetosAprovados = 1, Valor = 10 } } });
            edital.CriteriosAvaliacao.Add(new CriterioAvaliacao { Nome = "Mérito", Descricao = "Mérito", Peso = 1 });
            edital.PontuacoesAvaliacao.Add(new PontuacaoAvaliacao { Nome = "Bom", Valor = 5 });

            Assert.Equal(new[] { "Algum período das fases do edital está sobreposto." }, Errors(() => new EditalValidator().ValidatePost(edital, null)));
            edital.Fases[1].DataInicio = DateTime.Today.AddDays(6);
            Assert.Empty(Errors(() => new EditalValidator().ValidatePost(edital, null)));
        }

        [Fact]
        public void ProponenteValidatorChecksCpfCnpjAndEmail()
        {
            // The two CPFs differ only in their last check digit, so the pair pins the check-digit
            // rule; "sem-arroba" has no "@".
            var pessoa = new Proponente { Tipo = TipoPessoa.FISICA, Cpf = "529.982.247-24", Email = "sem-arroba" };
            var errors = Errors(() => new ProponenteValidator().ValidatePost(pessoa, new ProponenteRepository()));
            Assert.Contains("O CPF do proponente está inválido.", errors);
            Assert.Contains("O email do proponente está inválido.", errors);

            pessoa.Cpf = "529.982.247-25";
            pessoa.Email = "pessoa@exemplo.br";
            errors = Errors(() => new ProponenteValidator().ValidatePost(pessoa, new ProponenteRepository()));
            Assert.DoesNotContain("O CPF do proponente está inválido.", errors);
            Assert.DoesNotContain("O email do proponente está inválido.", errors);

            // As with the CPF, the CNPJs differ only in the last digit: 82 is refused and 81
            // passes.
            var empresa = new Proponente { Tipo = TipoPessoa.JURIDICA, Cnpj = "11.222.333/0001-82" };
            Assert.Contains("O CNPJ do proponente está inválido.", Errors(() => new ProponenteValidator().ValidatePost(empresa, new ProponenteRepository())));
            empresa.Cnpj = "11.222.333/0001-81";
            Assert.DoesNotContain("O CNPJ do proponente está inválido.", Errors(() => new ProponenteValidator().ValidatePost(empresa, new ProponenteRepository())));
        }

        [Fact]
        public void PostApprovalFileMustBeAPdfWithinItsSize()
        {
            var alteracao = new Alteracao { Extensao = "docx", Tamanho = 21, Solicitacao = "Mudar a data" };
            // Size 21 and type docx each fail, in that order; size 20 and upper-case "PDF" pass,
            // so the limit is inclusive and the extension check ignores case.
            Assert.Equal(new[] { "O tamanho máximo do documento é de 20MB", "O documento precisa ser do tipo PDF" }, Errors(() => new AlteracaoValidator().ValidatePost(alteracao, null)));
            alteracao.Extensao = "PDF";
            alteracao.Tamanho = 20;
            Assert.Empty(Errors(() => new AlteracaoValidator().ValidatePost(alteracao, null)));
        }
    }
}
