/*
 * Handles applicant records (Proponente) under api/proponente. It covers create, update and delete
 * with a linked login account, lookup of the logged-in applicant, download of uploaded
 * declarations, and lists of options. Before the base maps a model, PrepareModel clears every
 * field that does not fit the person type, the occupation or the yes/no answers, so leftover form
 * data is not stored. After the base saves, PrepareEntidade stamps audit fields on any attached
 * declaration, and AccountController creates or updates the account with the Proponente role. On
 * delete, the account is removed in ProcessAfterDelete.
 */
using AutoMapper;
using FENSATOR.DataAccess;
using FENSATOR.Entities;
using FENSATOR.Entities.Enums;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Utilities.Files;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System;
using FENSATOR.Utilities;
using FrameworkWebApi.Filters;
using FrameworkWebApi.Models;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.Utilities;
using FrameworkWebApi.Utilities.Builders;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/proponente")]
    public class ProponenteController : EntityNHController<FENSATOR.Entities.Proponente, FENSATOR.Models.ProponenteModel>
    {
        public ProponenteController(IEntityRepository<Proponente> repository, EntityValidator<FENSATOR.Entities.Proponente> validator)
            : base(repository, validator)
        {
            
        }

        
        /// <summary>
        /// Put and Delete only call the base; the changes to how updates behave live in MapPut and
        /// ProcessPut.
        /// </summary>
        public override void Put([FromBody] ProponenteModel proponenteModel)
        {
            base.Put(proponenteModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        [Route("GetProponenteLogado", Name = "GetProponenteLogado")]
        public ProponenteModel GetProponenteLogado()
        {
            // The user name comes from the request context. A repository built here, not
            // _repository, looks up the Proponente whose Usuario matches, and null is mapped when
            // none does.
            string usuario = GetUserFromContext();
            var ProponenteResult = new EntityRepositoryBase<Proponente>();
            var proponente = ProponenteResult.Where(x => x.Usuario == usuario).FirstOrDefault();
            return Mapper.Map<ProponenteModel>(proponente);
        }

        [Route("GetDeclaracaoProponente/{id:int}", Name = "GetDeclaracaoProponente")]
        [HttpPost]
        public FileResult GetDeclaracaoProponente(int id)
        {
            // The declaration row is read first; its owner is then found separately through
            // _repository in the check below.
            var DeclaracaoProponenteResult = new EntityRepositoryBase<DeclaracaoProponente>()
                                     .Where(x => x.Id == id)
                                     .FirstOrDefault();

            // The method returns null in three cases: the declaration id does not exist, no
            // Proponente has this declaration, or the caller may not download it.
            // PodeBaixarDeclaracao returns false for a null owner.
            if (DeclaracaoProponenteResult == null || !PodeBaixarDeclaracao(_repository.FirstOrDefault(x => x.Declaracao.Id == id)))
                return null;

            // The FileResult is built from the stored Conteudo bytes, named by the declaration's
            // NomeCompleto(), and passed through the builder's ConvertToBase64 step.
            return FluentBuilder<FileDownload>.Build.ByteArray(DeclaracaoProponenteResult.Conteudo)
                         .FileName(DeclaracaoProponenteResult.NomeCompleto()).ConvertToBase64();
        }

        [Route("GetDeclaracaoDirigente/{id:int}", Name = "GetDeclaracaoDirigente")]
        [HttpPost]
        public FileResult GetDeclaracaoDirigente(int id)
        {
            var DeclaracaoDirigenteResult = new EntityRepositoryBase<DeclaracaoDirigente>()
                                     .Where(x => x.Id == id)
                                     .FirstOrDefault();

            // This works like GetDeclaracaoProponente, except that the owner is found through its
            // Dirigente's declaration rather than the applicant's own.
            if (DeclaracaoDirigenteResult == null || !PodeBaixarDeclaracao(_repository.FirstOrDefault(x => x.Dirigente.Declaracao.Id == id)))
                return null;

            return FluentBuilder<FileDownload>.Build.ByteArray(DeclaracaoDirigenteResult.Conteudo)
                                        .FileName(DeclaracaoDirigenteResult.NomeCompleto()).ConvertToBase64();
        }

        /// <summary>
        /// An applicant's declarations go only to the applicant and to the staff and evaluators
        /// who review the forms.
        /// </summary>
        private static bool PodeBaixarDeclaracao(Proponente proponente)
        {
            // Access is granted to the owner, matched by Usuario against the logged-in user name,
            // or to a user whose first role is one of the listed names. Only the first role is
            // checked, and Contains compares the strings exactly, including letter case.
            return proponente != null && (proponente.Usuario == UserHelpper.UserName
                || new[] { "administrador", "funcionariofac", "habilitador", "parecerista", "conselheiro" }.Contains(UserHelpper.FirstUserRole));
        }

        [Route("GetEscolaridades", Name = "GetEscolaridades")]
        public IList<Escolaridade> GetEscolaridades()
        {

            // The option lists are returned as entity types, and AutoMapper maps each type to
            // itself.
            var EscolaridadeResult = new EntityRepositoryBase<Escolaridade>();

            return Mapper.Map<IList<Escolaridade>>(EscolaridadeResult.ToList());
        }

        [Route("GetEscolaridadeSituacoes", Name = "GetEscolaridadeSituacoes")]
        public IList<EscolaridadeSituacao> GetEscolaridadeSituacoes()
        {

            var EscolaridadeSituacaoResult = new EntityRepositoryBase<EscolaridadeSituacao>();

            return Mapper.Map<IList<EscolaridadeSituacao>>(EscolaridadeSituacaoResult.ToList());
        }

        [Route("GetAtuacoes", Name = "GetAtuacoes")]
        public IList<Atuacao> GetAtuacoes()
        {

            var AtuacaoResult = new EntityRepositoryBase<Atuacao>();

            return Mapper.Map<IList<Atuacao>>(AtuacaoResult.ToList());
        }

        protected override FENSATOR.Entities.Proponente MapPost(FENSATOR.Models.ProponenteModel proponenteModel)
        {
            // Cleaning runs before the base mapping, so every field PrepareModel sets to null
            // reaches the new entity as null.
            PrepareModel(proponenteModel);
            return base.MapPost(proponenteModel);
        }

        protected override void MapPut(FENSATOR.Models.ProponenteModel proponenteModel, FENSATOR.Entities.Proponente proponente)
        {
            // Cleaning comes before base.MapPut for the same reason, so an update also drops
            // fields that no longer apply.
            PrepareModel(proponenteModel);

            base.MapPut(proponenteModel, proponente);
        }

        protected override void ProcessPost(FENSATOR.Entities.Proponente entity, FENSATOR.Models.ProponenteModel entityModel)
        {
            base.ProcessPost(entity, entityModel);

            // Audit stamps are applied after the base step, on the entity that was already mapped,
            // and before the account is created.
            PrepareEntidade(entity);

            // The account name comes from Nome here, while the other controllers use NomeCompleto.
            var userBaseModel = new UserBaseModel()
            {
                UserName = entity.Usuario,
                Password = entityModel.Senha,
                Name = entity.Nome,
                Identification = entity.Email,
                Roles = new List<string>() { "Proponente" }
            };

            using var accountController = new AccountController();

            accountController.Post(userBaseModel);
        }

        protected override void ProcessPut(FENSATOR.Entities.Proponente proponente, FENSATOR.Models.ProponenteModel proponenteModel)
        {
            base.ProcessPut(proponente, proponenteModel);

            PrepareEntidade(proponente);
            // Unlike the reviewer controllers, this update carries no Status, only user name, name
            // and e-mail.
            UserPutModel userPut = new UserPutModel { UserName = proponente.Usuario, Name = proponente.Nome, Identification = proponente.Email };

            using AccountController accountController = new AccountController();
            accountController.Put(userPut);
        }

        protected override void ProcessAfterDelete(FENSATOR.Entities.Proponente entity)
        {
            base.ProcessAfterDelete(entity);

            using AccountController accountController = new AccountController();
            // The account is removed in the after-delete hook, once the base has deleted the
            // entity.
            accountController.Delete(entity.Usuario);
        }

        private void PrepareModel(FENSATOR.Models.ProponenteModel proponenteModel)
        {
            // The two types are compared through their ToString names. The FISICA branch clears
            // the company fields, and every other Tipo value goes to the else branch, which clears
            // the individual fields.
            if (proponenteModel.Tipo.ToString() == FENSATOR.Entities.Enums.TipoPessoa.FISICA.ToString())
            {
                proponenteModel.Dirigente = null;
                proponenteModel.Cnpj = null;
                proponenteModel.CpfResponsavelEmpresa = null;
                proponenteModel.FinsLucrativos = null;
                proponenteModel.NomeDiretorEmpresa = null;
                proponenteModel.NomeResponsavelEmpresa = null;
                proponenteModel.RgResponsavelEmpresa = null;
                proponenteModel.Site = null;

                if (proponenteModel.Atuacao != null)
                {
                    // Occupation rule: NaoTrabalha or Outra keeps AtuacaoArea but clears
                    // AtuacaoFuncao. Estudante keeps both. Any other occupation clears both. For
                    // example, an Outra applicant who sent both fields keeps only the area.
                    if (proponenteModel.Atuacao.Id == AtuacaoEnum.NaoTrabalha || proponenteModel.Atuacao.Id == AtuacaoEnum.Outra)
                    {
                        proponenteModel.AtuacaoFuncao = null;
                    }
                    else if (proponenteModel.Atuacao.Id != AtuacaoEnum.Estudante)
                    {
                        proponenteModel.AtuacaoArea = null;
                        proponenteModel.AtuacaoFuncao = null;
                    }
                }
                
                // The declaration is touched only for public servants. When FuncionarioPublico is
                // false, Declaracao is left exactly as it was received.
                if (proponenteModel.FuncionarioPublico)
                {
                    if (proponenteModel.Declaracao != null)
                    {
                        // A declaration with an Id above zero is already stored, so only its id
                        // reference is kept and the name, extension, size and content are blanked.
                        // An Id of zero or less means a new upload, and the whole declaration is
                        // dropped.
                        if (proponenteModel.Declaracao.Id > 0)
                        {
                            proponenteModel.Declaracao.Nome = null;
                            proponenteModel.Declaracao.Extensao = null;
                            proponenteModel.Declaracao.Tamanho = 0;
                            proponenteModel.Declaracao.Conteudo = null;
                        }
                        else
                        {
                            proponenteModel.Declaracao = null;
                        }
                    }
                }

                // Project lists are cleared when the matching yes/no answer is false.
                if (!proponenteModel.PossuiProjetosAprovados)
                {
                    proponenteModel.ProjetosParticipantes = null;
                }

                if (!proponenteModel.ParticipaOutrosProjetos)
                {
                    proponenteModel.OutrosProjetosParticipantes = null;
                }
            }
            else
            {
                // For the non-FISICA type, personal fields such as Cpf, schooling, profession and
                // the applicant's own occupation area and role are cleared. From here on, the same
                // rules apply to the Dirigente instead.
                proponenteModel.Cpf = null;
                proponenteModel.Escolaridade = null;
                proponenteModel.EscolaridadeSituacao = null;
                proponenteModel.Profissao = null;
                proponenteModel.DataEmissao = null;
                proponenteModel.AtuacaoArea = null;
                proponenteModel.AtuacaoFuncao = null;
                

                // This is the same occupation rule as for the applicant, applied to the Dirigente.
                // Each check on the Dirigente guards against a null Dirigente and a null Atuacao.
                if (proponenteModel.Dirigente != null && proponenteModel.Dirigente.Atuacao != null)
                {
                    if (proponenteModel.Dirigente.Atuacao.Id == AtuacaoEnum.NaoTrabalha || proponenteModel.Dirigente.Atuacao.Id == AtuacaoEnum.Outra)
                    {
                        proponenteModel.Dirigente.AtuacaoFuncao = null;
                    }
                    else if (proponenteModel.Dirigente.Atuacao.Id != AtuacaoEnum.Estudante)
                    {
                        proponenteModel.Dirigente.AtuacaoArea = null;
                        proponenteModel.Dirigente.AtuacaoFuncao = null;
                    }
                }

                 // This is the same declaration rule as for the applicant: a stored declaration
                 // keeps only its id, and a new one is dropped, but only when the Dirigente is a
                 // public servant.
                 if (proponenteModel.Dirigente != null && proponenteModel.Dirigente.FuncionarioPublico)
                {
                    if (proponenteModel.Dirigente.Declaracao != null)
                    {
                        if (proponenteModel.Dirigente.Declaracao.Id > 0)
                        {
                            proponenteModel.Dirigente.Declaracao.Nome = null;
                            proponenteModel.Dirigente.Declaracao.Extensao = null;
                            proponenteModel.Dirigente.Declaracao.Tamanho = 0;
                            proponenteModel.Dirigente.Declaracao.Conteudo = null;
                        }
                        else
                        {
                            proponenteModel.Dirigente.Declaracao = null;
                        }
                    }
                }

                // The Dirigente's project lists are cleared when the matching answer is false,
                // again only when a Dirigente is present.
                if (proponenteModel.Dirigente != null && !proponenteModel.Dirigente.PossuiProjetosAprovados)
                {
                    proponenteModel.Dirigente.ProjetosParticipantes = null;
                }

                if (proponenteModel.Dirigente != null && !proponenteModel.Dirigente.ParticipaOutrosProjetos)
                {
                    proponenteModel.Dirigente.OutrosProjetosParticipantes = null;
                }
            }
        }

        private void PrepareEntidade(FENSATOR.Entities.Proponente proponente)
        {
            // The audit user is the logged-in user name. When that is null or empty, the
            // applicant's own Usuario is used instead.
            string usuario = UserHelpper.UserName;
            
            if (string.IsNullOrEmpty(usuario))
            {
                usuario = proponente.Usuario;
            }

            if(proponente.Declaracao != null)
            {
                // Both DataDeCriacao and DataDaUltimaAlteracao are set to the current time on
                // every post and every put, so an update also resets the creation date.
                proponente.Declaracao.DataDeCriacao = DateTime.Now;
                proponente.Declaracao.DataDaUltimaAlteracao = DateTime.Now;
                proponente.Declaracao.UsuarioDaUltimaAlteracao = usuario;
            }

            if (proponente.Dirigente != null)
            {
                // The Dirigente's declaration gets the same stamps, and this check is reached only
                // when a Dirigente is present.
                if (proponente.Dirigente.Declaracao != null)
                {
                    proponente.Dirigente.Declaracao.DataDeCriacao = DateTime.Now;
                    proponente.Dirigente.Declaracao.DataDaUltimaAlteracao = DateTime.Now;
                    proponente.Dirigente.Declaracao.UsuarioDaUltimaAlteracao = usuario;
                }
            }
        }
    }
}
