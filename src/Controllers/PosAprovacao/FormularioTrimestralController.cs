/*
 * Serves the HTTP API for FormularioTrimestral records under api/formularioTrimestral, with
 * standard persistence coming from the generic EntityNHController base. The list endpoint resolves
 * the signed-in user to a Proponente and numbers that applicant's documents in the Linha field.
 * Post and Put remove null entries from FichasVinculadas, and Put also calls the repository's
 * ExcluirAssociativa for the record before the base update. The approval endpoints mark a record
 * as evaluated, accepted or refused, and record the reason. Downloads return Conteudo named by
 * NomeCompleto() to linked applicants or staff roles.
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
    [RoutePrefix("api/formularioTrimestral")]
    public class FormularioTrimestralController : EntityNHController<FormularioTrimestral, FormularioTrimestralModel>
    {
        public FormularioTrimestralController(IEntityRepository<FormularioTrimestral> repository, EntityValidator<FormularioTrimestral> validator) : base(repository, validator)
        {
        }

        [Route("Download/{id:int}", Name = "FormularioTrimestralDownload")]
        [HttpPost]
        public FileResult Download(int id)
        {
            // A missing record gives null, which the access check below answers with a null
            // result. Staff access depends only on FirstUserRole, and the comparison is exact. An
            // applicant qualifies when any linked form's Proponente.Usuario equals the current
            // user name.
            var formulariotrimestral = _repository
                .FirstOrDefault(x => x.Id == id);

            // Only the applicant of a linked form and the staff who review it may download it.
            if (formulariotrimestral == null || !(formulariotrimestral.FichasVinculadas.Any(x => x.Proponente.Usuario == UserHelpper.UserName) || new[] { "administrador", "funcionariofac" }.Contains(UserHelpper.FirstUserRole)))
                return null;

            var fileDownload = FluentBuilder<FileDownload>.Build
                .ByteArray(formulariotrimestral.Conteudo)
                .ConvertToBase64()
                .FileName(formulariotrimestral.NomeCompleto());

            return new FileResult(
                formulariotrimestral.Conteudo,
                formulariotrimestral.NomeCompleto());
        }

        public override IEnumerable<FormularioTrimestralModel> Get()
        {
            // The applicant lookup runs on the injected repository's session.
            var repo = new EntityRepositoryBase<Proponente>(_repository.Session);
            var user = repo.FirstOrDefault(x => x.Usuario == UserHelpper.UserName);

            // A user with no applicant record has no submissions.
            if (user == null)
                return new List<FormularioTrimestralModel>();


            var rep = new FormularioTrimestralRepository();

            var documentos = rep.GetDocumentos(user.Id);

            // Rows are numbered 1, 2, 3 and onward in the order the repository returns them. A
            // list of two documents gets Linha 1 and 2, whatever their ids are.
            var cont = 1;
            foreach (var documento in documentos)
            {
                documento.Linha = cont;
                cont++;
            }

            return documentos;
        }

        public override FormularioTrimestralModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody] FormularioTrimestralModel entityModel)
        {
            // The nulls are collected into their own list before removal, so FichasVinculadas is
            // not modified while it is being enumerated. For example, [null, a] ends as [a].
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }

            return base.Post(entityModel);
        }

        public override void Put([FromBody] FormularioTrimestralModel entityModel)
        {

            // Null linked forms are stripped here too, before anything reaches the repository or
            // the base controller.
            var itensParaRemover = entityModel.FichasVinculadas.Where(x => x == null).ToList();
            foreach (var item in itensParaRemover)
            {
                entityModel.FichasVinculadas.Remove(item);
            }
            var rep = new FormularioTrimestralRepository();
            // ExcluirAssociativa runs with the model's id before base.Put, so its effect on the
            // stored record happens ahead of the update.
            rep.ExcluirAssociativa(entityModel.Id);

            base.Put(entityModel);
        }

        #region Aprovacao
        /// <summary>
        /// The route name, not the C# method name, is what clients call. The route constraint
        /// limits id to integers.
        /// </summary>
        [Route("GetFormularioTrimestralAprovacao/{id:int}", Name = "GetFormularioTrimestralAprovacao")]
        [HttpGet]
        public IEnumerable<FormularioTrimestralModel> GetAlteracoesAprovacao(int id)
        {
            // This action uses a separately constructed FormularioTrimestralRepository, not the
            // injected _repository.
            var repo = new FormularioTrimestralRepository();
            return repo.GetAlteracoesAprovacao(id);
        }

        /// <summary>
        /// There is no verb attribute and no verb prefix in the name, so Web API serves this action
        /// over POST.
        /// </summary>
        [Route("Aceite/", Name = "AceiteFormularioTrimestral")]
        public void Aceite(FormularioTrimestralModel entityModel)
        {
            // Treats the string "null" sent by a client as no reason at all.
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            var repo = new FormularioTrimestralRepository();

            // The stored record is loaded and then changed. From the posted model, only Id and
            // MotivoRecusa are used.
            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = true;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }

        /// <summary>
        /// Same flow as Aceite, but it sets Aceito to false. Avaliado is true after either
        /// decision.
        /// </summary>
        [Route("Recuse/", Name = "RecuseFormularioTrimestral")]
        public void Recuse(FormularioTrimestralModel entityModel)
        {
            if (entityModel.MotivoRecusa == "null")
            {
                entityModel.MotivoRecusa = null;
            }

            // Like Aceite, this action works through its own repository instance.
            var repo = new FormularioTrimestralRepository();

            var entity = repo.Get(entityModel.Id);
            entity.Avaliado = true;
            entity.Aceito = false;
            entity.MotivoRecusa = entityModel.MotivoRecusa;

            repo.Save(entity);

        }
        #endregion
        /// <summary>
        /// Delete and the overrides below add nothing of their own and forward to the base
        /// implementation.
        /// </summary>
        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override FormularioTrimestral MapPost(FormularioTrimestralModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(FormularioTrimestralModel entityModel, FormularioTrimestral entity)
        {
            base.MapPut(entityModel, entity);
        }

        protected override void ProcessAfterDelete(FormularioTrimestral entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(FormularioTrimestral entity)
        {
            base.ProcessDelete(entity);
        }

        protected override void ProcessPost(FormularioTrimestral entity, FormularioTrimestralModel entityModel)
        {
            base.ProcessPost(entity, entityModel);
        }

        protected override void ProcessPut(FormularioTrimestral entity, FormularioTrimestralModel entityModel)
        {
            base.ProcessPut(entity, entityModel);
        }
    }
}
