/*
 * Serves the HTTP API for Alteracao records under api/alteracao, with the standard create, read,
 * update and delete flow coming from the generic EntityNHController base. Listing is limited to
 * the signed-in user: the user name is matched to a Proponente, and that Proponente's id selects
 * the documents. Create and update strip null entries from FichasVinculadas before the base
 * controller maps and saves the model. The approval endpoints load a record, set Avaliado and
 * Aceito, copy the refusal reason and save it. Downloads return the stored Conteudo bytes under
 * NomeCompleto() once the caller passes the applicant-or-staff check.
 */
namespace FENSATOR.Controllers.PosAprovacao
{
    using FENSATOR.DataAccess.PosAprovacao;
    using FENSATOR.Entities;
    using FENSATOR.Entities.PosAprovacao;
    using FENSATOR.Models;
    using FENSATOR.Models.Inscricao;
    using FENSATOR.Models.PosAprovacao;
    using FENSATOR.Utilities;
    using FrameworkWebApi.Controllers;
    using FrameworkWebApi.DataAccess;
    using FrameworkWebApi.DataAccess.NH;
    using FrameworkWebApi.Entities;
    using FrameworkWebApi.Utilities;
    using FrameworkWebApi.Utilities.Builders;
    using FrameworkWebApi.Utilities.Files;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using File = FrameworkWebApi.Entities.File;

    [FrameworkWebApi.Filters.CustomExceptionFilter]
    [RoutePrefix("api/alteracao")]
    public class AlteracaoController : EntityNHController<Alteracao, AlteracaoModel>
    {
        public AlteracaoController(IEntityRepository<Alteracao> repository, EntityValidator<Alteracao> validator) : base(repository, validator)
        {
        }

        [Route("Download/{id:int}", Name = "AlteracaoDownload")]
        [HttpPost]
        public FileResult Download(int id)
        {
            // An unknown id gives null, which the check below turns into a null result. For staff,
            // only FirstUserRole is compared, and the match is exact. A user whose first role is
            // "funcionariofac" may download any record, while an applicant needs at least one
            // linked form whose Proponente.Usuario equals their user name.
            var alteracao = _repository
                .FirstOrDefault(x => x.Id == id);

            // Only the applicant of a linked form and the staff who review it may download it.
            if (alteracao == null || !(alteracao.FichasVinculadas.Any(x => x.Proponente.Usuario == UserHelpper.UserName) || new[] { "administrador", "funcionariofac" }.Contains(UserHelpper.FirstUserRole)))
                return null;

            var fileDownload = FluentBuilder<FileDownload>.Build
                .ByteArray(alteracao.Conteudo)
                .ConvertToBase64()
                .FileName(alteracao.NomeCompleto());

            return new FileResult(
                alteracao.Conteudo,
                alteracao.NomeCompleto());
        }

        public override IEnumerable<AlteracaoModel> Get()
        {
            // The Proponente lookup shares the injected repository's session instead of opening a
            // separate one.
            var repo = new EntityRepositoryBase<Proponente>(_repository.Session);
            var user = repo.FirstOrDefault(x => x.Usuario == UserHelpper.UserName);

            // A user with no applicant record has no submissions.
            if (user == null)
                return new List<AlteracaoModel>();


            var rep = new AlteracaoRepository();

            var documentos = rep.GetDocumentos(user.Id);

            // Linha is numbered from 1 in the order GetDocumentos returns the documents, not by
            // id. For three documents, Linha becomes 1, 2 and 3.
            var cont = 1;
            foreach (var documento in documentos)
            {
                documento.Linha = cont;
                cont++;
            }

            return documentos;
        }

        public override AlteracaoModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody] AlteracaoModel entityModel)
        {
            // The null entries are first copied into a separate list, so FichasVinculadas is not
            // changed while Where is still enumerating it. For example, [a, null, b, null] becomes
            // [a, b] before the base controller maps it.
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }

            return base.Post(entityModel);
        }

        public override void Put([FromBody] AlteracaoModel entityModel)
        {

            // Applies the same null cleanup as Post, so the base update only sees real linked
            // forms.
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }


            base.Put(entityModel);
        }

        [Route("GetTipos", Name = "GetTipos")]
        public IEnumerable<TipoAlteracaoModel> GetTipos()
        {
            // The type list comes from a newly constructed AlteracaoRepository rather than the
            // injected repository.
            var repo = new AlteracaoRepository();
            return repo.GetTipos();
        }
        #region Aprovacao
        [Route("GetAlteracoesAprovacao/{id:int}", Name = "GetAlteracoesAprovacao")]
        [HttpGet]
        public IEnumerable<AlteracaoModel> GetAlteracoesAprovacao(int id)
        {
            // Returns whatever AlteracaoRepository selects for this id. Route parameter
            // constraints reject ids that are not integers before this method runs.
            var repo = new AlteracaoRepository();
            return repo.GetAlteracoesAprovacao(id);
        }

        /// <summary>
        /// This action has no verb attribute and its name has no verb prefix, so Web API exposes it
        /// over POST.
        /// </summary>
        [Route("Aceite/", Name = "AceiteAlteracao")]
        public void Aceite(AlteracaoModel entityModel)
        {
            // A client can send the literal text "null" for an absent reason. It is turned into a
            // real null, so that word is never stored as the reason.
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            var repo = new AlteracaoRepository();

            // Only Id and MotivoRecusa are read from the posted model, and every other field keeps
            // its stored value.
            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = true;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }

        /// <summary>
        /// Mirrors Aceite except that Aceito becomes false. Both actions set Avaliado, so a record
        /// counts as evaluated whichever way it was decided.
        /// </summary>
        [Route("Recuse/", Name = "RecuseAlteracao")]
        public void Recuse(AlteracaoModel entityModel)
        {
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            var repo = new AlteracaoRepository();

            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = false;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }
        #endregion
        /// <summary>
        /// Delete and the mapping and processing hooks below pass straight through to the base
        /// controller. Any behaviour specific to Alteracao would be added in them.
        /// </summary>
        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override Alteracao MapPost(AlteracaoModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(AlteracaoModel entityModel, Alteracao entity)
        {
            base.MapPut(entityModel, entity);
        }

        protected override void ProcessAfterDelete(Alteracao entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(Alteracao entity)
        {
            base.ProcessDelete(entity);
        }

        protected override void ProcessPost(Alteracao entity, AlteracaoModel entityModel)
        {
            base.ProcessPost(entity, entityModel);
        }

        protected override void ProcessPut(Alteracao entity, AlteracaoModel entityModel)
        {
            base.ProcessPut(entity, entityModel);
        }
    }
}
