/*
 * Serves the HTTP API for PrestacaoContas records under api/prestacaoContas, relying on the
 * generic EntityNHController base for standard persistence. The signed-in user name is resolved to
 * a Proponente, whose id selects the documents listed and numbered for that user. On save, null
 * linked forms are removed, and an update also calls ExcluirAssociativa before the base controller
 * writes the changes. The approval endpoints set Avaliado and Aceito and store the refusal reason.
 * Downloads hand back Conteudo under NomeCompleto() when the caller is a linked applicant or holds
 * an allowed first role.
 */
namespace FENSATOR.Controllers.PosAprovacao
{
    using FENSATOR.DataAccess.PosAprovacao;
    using FENSATOR.Entities;
    using FENSATOR.Entities.PosAprovacao;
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
    [RoutePrefix("api/prestacaoContas")]
    public class PrestacaoContasController : EntityNHController<PrestacaoContas, PrestacaoContasModel>
    {
        public PrestacaoContasController(IEntityRepository<PrestacaoContas> repository, EntityValidator<PrestacaoContas> validator) : base(repository, validator)
        {
        }

        [Route("Download/{id:int}", Name = "PrestacaoContasDownload")]
        [HttpPost]
        public FileResult Download(int id)
        {
            // A null result from the lookup is answered with a null download by the check below.
            // Only the first role counts, and it must equal one of the two names exactly.
            // Otherwise the caller must be the Proponente user of at least one linked form.
            var prestacaoconta = _repository
                .FirstOrDefault(x => x.Id == id);

            // Only the applicant of a linked form and the staff who review it may download it.
            if (prestacaoconta == null || !(prestacaoconta.FichasVinculadas.Any(x => x.Proponente.Usuario == UserHelpper.UserName) || new[] { "administrador", "funcionariofac" }.Contains(UserHelpper.FirstUserRole)))
                return null;

            var fileDownload = FluentBuilder<FileDownload>.Build
                .ByteArray(prestacaoconta.Conteudo)
                .ConvertToBase64()
                .FileName(prestacaoconta.NomeCompleto());

            return new FileResult(
                prestacaoconta.Conteudo,
                prestacaoconta.NomeCompleto());
        }

        public override IEnumerable<PrestacaoContasModel> Get()
        {
            // Reuses the injected repository's session for the Proponente query.
            var repo = new EntityRepositoryBase<Proponente>(_repository.Session);
            var user = repo.FirstOrDefault(x => x.Usuario == UserHelpper.UserName);

            // A user with no applicant record has no submissions.
            if (user == null)
                return new List<PrestacaoContasModel>();


            var rep = new PrestacaoContasRepository();

            var documentos = rep.GetDocumentos(user.Id);

            // Linha follows the repository's order, starting at 1, so for three documents it runs
            // 1, 2, 3 regardless of their ids.
            var cont = 1;
            foreach (var documento in documentos)
            {
                documento.Linha = cont;
                cont++;
            }

            return documentos;
        }

        public override PrestacaoContasModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody] PrestacaoContasModel entityModel)
        {
            // The nulls are listed separately first and then removed one by one, so the collection
            // is not changed during enumeration. For example, [a, null] becomes [a].
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }

            return base.Post(entityModel);
        }

        public override void Put([FromBody] PrestacaoContasModel entityModel)
        {

            // Applies the same null cleanup as Post before the update path continues.
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }
            var rep = new PrestacaoContasRepository();
            // Called with the model's id ahead of base.Put, so this repository step always
            // precedes the base update.
            rep.ExcluirAssociativa(entityModel.Id);

            base.Put(entityModel);
        }

        #region Aprovacao
        /// <summary>
        /// Clients reach this action by its route, which differs from the C# method name.
        /// </summary>
        [Route("GetPrestacaoContasAprovacao/{id:int}", Name = "GetPrestacaoContasAprovacao")]
        [HttpGet]
        public IEnumerable<PrestacaoContasModel> GetAlteracoesAprovacao(int id)
        {
            var repo = new PrestacaoContasRepository();
            return repo.GetAlteracoesAprovacao(id);
        }

        /// <summary>
        /// This action has no verb attribute and its name has no verb prefix, so Web API accepts it
        /// over POST.
        /// </summary>
        [Route("Aceite/", Name = "AceitePrestacaoContas")]
        public void Aceite(PrestacaoContasModel entityModel)
        {
            // Turns a literal "null" reason from the client into a real null.
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            var repo = new PrestacaoContasRepository();

            // Loads the stored entity and changes only the evaluation flags and the reason. The
            // rest of the posted model is ignored.
            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = true;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }

        /// <summary>
        /// Identical to Aceite apart from Aceito being false. Avaliado is set in both cases.
        /// </summary>
        [Route("Recuse/", Name = "RecusePrestacaoContas")]
        public void Recuse(PrestacaoContasModel entityModel)
        {
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            var repo = new PrestacaoContasRepository();

            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = false;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }
        #endregion
        /// <summary>
        /// Delete and the mapping and processing hooks that follow only forward to the base
        /// controller.
        /// </summary>
        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override PrestacaoContas MapPost(PrestacaoContasModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(PrestacaoContasModel entityModel, PrestacaoContas entity)
        {
            base.MapPut(entityModel, entity);
        }

        protected override void ProcessAfterDelete(PrestacaoContas entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(PrestacaoContas entity)
        {
            base.ProcessDelete(entity);
        }

        protected override void ProcessPost(PrestacaoContas entity, PrestacaoContasModel entityModel)
        {
            base.ProcessPost(entity, entityModel);
        }

        protected override void ProcessPut(PrestacaoContas entity, PrestacaoContasModel entityModel)
        {
            base.ProcessPut(entity, entityModel);
        }
    }
}
