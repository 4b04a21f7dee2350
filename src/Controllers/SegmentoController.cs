/*
 * Serves Segmento records under api/segmento, adding GetSegmentosPorReferencia to the inherited
 * CRUD actions. That action creates its own SegmentoRepository, calls CustomGetSegmentos and maps
 * the result to SegmentoModel before the repository is disposed. The remaining overrides forward
 * to EntityNHController unchanged. This class overrides none of the Process hooks, so the base
 * versions run.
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

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/segmento")]
    public class SegmentoController : EntityNHController<Segmento, SegmentoModel>
    {
        public SegmentoController(IEntityRepository<Segmento> repository, EntityValidator<Segmento> validator) : base(repository, validator)
        {
        }

        [Route("GetSegmentosPorReferencia", Name = "GetSegmentosPorReferencia")]
        public IEnumerable<SegmentoModel> GetSegmentosPorReferencia()
        {
            // The injected repository is not used here. A new SegmentoRepository is opened and
            // disposed on each call.
            using (var repository = new SegmentoRepository())
            {
                var segmentos = repository.CustomGetSegmentos();

                return Mapper.Map<IList<SegmentoModel>>(segmentos);
            }
        }

        /// <summary>
        /// From here to the end of the class, each override only calls its base member.
        /// </summary>
        public override IEnumerable<SegmentoModel> Get()
        {
            return base.Get();
        }

        public override SegmentoModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody]SegmentoModel entityModel)
        {
            return base.Post(entityModel);
        }

        public override void Put([FromBody]SegmentoModel entityModel)
        {
            base.Put(entityModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override Segmento MapPost(SegmentoModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(SegmentoModel entityModel, Segmento entity)
        {
            base.MapPut(entityModel, entity);
        }
    }
}
