/*
 * Serves Natureza records under api/natureza: the inherited CRUD actions plus
 * GetNaturezasPorReferencia. That action opens its own NaturezaRepository in a using block instead
 * of the injected one, calls CustomGetNaturezas and maps the result to NaturezaModel. Every
 * override in the class only forwards to EntityNHController, so all other requests behave as they
 * do in the base class.
 */
using FENSATOR.DataAccess;
using AutoMapper;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.Filters;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using FrameworkWebApi.Utilities;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/natureza")]
    public class NaturezaController : EntityNHController<Natureza, NaturezaModel>
    {
        public NaturezaController(IEntityRepository<Natureza> repository, EntityValidator<Natureza> validator) : base(repository, validator)
        {
        }

        [Route("GetNaturezasPorReferencia", Name = "GetNaturezasPorReferencia")]
        public IEnumerable<NaturezaModel> GetNaturezasPorReferencia()
        {

            // Mapper.Map runs before the block ends, so the entities are converted while the
            // repository is still undisposed.
            using (var repository = new NaturezaRepository())
            {
                var natureza = repository.CustomGetNaturezas();

                return Mapper.Map<IList<NaturezaModel>>(natureza);
            }
        }

        /// <summary>
        /// Each override from here to the end of the class simply returns or invokes the matching
        /// base member.
        /// </summary>
        public override IEnumerable<NaturezaModel> Get()
        {
            return base.Get();
        }

        public override NaturezaModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody]NaturezaModel entityModel)
        {
            return base.Post(entityModel);
        }

        public override void Put([FromBody]NaturezaModel entityModel)
        {
            base.Put(entityModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override Natureza MapPost(NaturezaModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(NaturezaModel entityModel, Natureza entity)
        {
            base.MapPut(entityModel, entity);
        }

        protected override void ProcessAfterDelete(Natureza entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(Natureza entity)
        {
            base.ProcessDelete(entity);
        }

        protected override void ProcessPost(Natureza entity, NaturezaModel entityModel)
        {
            base.ProcessPost(entity, entityModel);
        }

        protected override void ProcessPut(Natureza entity, NaturezaModel entityModel)
        {
            base.ProcessPut(entity, entityModel);
        }

        
    }
}
