/*
 * Serves TipoDocumento records under api/tipodocumento through the generic EntityNHController.
 * Every public action, mapping hook and Process hook is overridden only to call its base member.
 * As a result, requests, mapping and the post, put and delete steps all behave as they do in the
 * base class. No custom query or extra route is added, and unlike the Conselheiro and Funcionario
 * controllers, no account call is made.
 */
using FENSATOR.DataAccess;
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Models;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Filters;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/tipodocumento")]
    public class TipodocumentoController : EntityNHController<TipoDocumento, TipoDocumentoModel>
    {
        /// <summary>
        /// The repository and validator are handed straight to the base constructor. The base
        /// exposes the repository as _repository, which other controllers here rely on.
        /// </summary>
        public TipodocumentoController(IEntityRepository<TipoDocumento> repository, EntityValidator<TipoDocumento> validator) : base(repository, validator)
        {
        }

        public override IEnumerable<TipoDocumentoModel> Get()
        {
            return base.Get();
        }

        public override TipoDocumentoModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody]TipoDocumentoModel entityModel)
        {
            return base.Post(entityModel);
        }

        public override void Put([FromBody]TipoDocumentoModel entityModel)
        {
            base.Put(entityModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override TipoDocumento MapPost(TipoDocumentoModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(TipoDocumentoModel entityModel, TipoDocumento entity)
        {
            base.MapPut(entityModel, entity);
        }

        /// <summary>
        /// The four Process overrides below add no steps before or after their base calls.
        /// </summary>
        protected override void ProcessAfterDelete(TipoDocumento entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(TipoDocumento entity)
        {
            base.ProcessDelete(entity);
        }

        protected override void ProcessPost(TipoDocumento entity, TipoDocumentoModel entityModel)
        {
            base.ProcessPost(entity, entityModel);
        }

        protected override void ProcessPut(TipoDocumento entity, TipoDocumentoModel entityModel)
        {
            base.ProcessPut(entity, entityModel);
        }
        
        
    }
}
