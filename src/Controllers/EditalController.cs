/*
 * Exposes create, read, update and delete endpoints for Edital records under api/edital, plus
 * lookup endpoints, on top of the generic EntityNHController base. The listing endpoints keep only
 * editais whose Referencia year equals UserHelpper.ReferenceYear, and they map entities to models
 * with AutoMapper. On creation, MapPost attaches the Reference row for that same year, so new
 * records show up in the same year's lists. Other endpoints read phase types and follow-up action
 * types, and report whether any FichaInscricao points at a given edital.
 */
using FENSATOR.Entities;
using FENSATOR.Models;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.Entities;
using System.Web.Http;
using System.Linq;
using FrameworkWebApi.Filters;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using AutoMapper;
using FENSATOR.DataAccess;
using System.Net.Http;
using FENSATOR.Utilities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/edital")]
    public class EditalController : EntityNHController<FENSATOR.Entities.Edital, FENSATOR.Models.EditalModel>
    {
        public EditalController(IEntityRepository<Edital> repository, EntityValidator<FENSATOR.Entities.Edital> validator)
            : base(repository, validator)
        {

        }
        /// <summary>
        /// Post, Put, Delete and Get(id) hand off to the base unchanged; creation differs from the
        /// base only through the MapPost override below.
        /// </summary>
        public override HttpResponseMessage Post([FromBody] EditalModel editalModel)
        {
            return base.Post(editalModel);
            
        }

        public override void Put([FromBody] EditalModel editalModel)
        {
            base.Put(editalModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        public override EditalModel Get(int id)
        {
            return base.Get(id);
        }

        public override IEnumerable<EditalModel> Get()
        {
            // Unlike the base Get, this returns only the editais of the current reference year,
            // not every row in the table.
            var result = _repository.Where(x => x.Referencia.Year == UserHelpper.ReferenceYear);

            return Mapper.Map<IEnumerable<EditalModel>>(result);
        }

        [Route("GetEditaisEmInscricao", Name = "GetEditaisEmInscricao")]
        public IEnumerable<EditalModel> GetEditaisEmInscricao()
        {
            // An edital counts as open for registration when at least one phase of the Inscricao
            // type starts on or before today and ends on or after yesterday. For example, a phase
            // ending on the 10th still matches on the 11th, because 10 >= 11 - 1. The phase type
            // is matched by its Descricao text, and DataInicio and DataFim are read through
            // .Value.
            var result = _repository.Where(x => x.Referencia.Year == UserHelpper.ReferenceYear
                                             && x.Fases.Any(fase => fase.DataInicio.Value.Date <= DateTime.Now.Date 
                                                                 && fase.DataFim.Value.Date >= DateTime.Now.AddDays(-1).Date 
                                                                 && fase.Tipo.Descricao == FENSATOR.Entities.Enums.TipoFaseEnum.Inscricao.Descricao));

            return Mapper.Map<IEnumerable<EditalModel>>(result);
        }

        [Route("GetEditais", Name = "GetEditais")]
        public IEnumerable<EditalSimplesModel> GetEditais()
        {
            var result = _repository.Where(x => x.Referencia.Year == UserHelpper.ReferenceYear);

            // The ordering by Descricao is applied in memory to the mapped models, after the query
            // has run.
            return Mapper.Map<IEnumerable<EditalSimplesModel>>(result).OrderBy(x => x.Descricao);
        }

        [Route("GetTiposFase", Name = "GetTiposFase")]
        public IList<TipoFaseModel> GetTiposFase()
        {
            // This repository is built here rather than injected, and its rows are returned
            // unfiltered and unsorted.
            var result = new FrameworkWebApi.DataAccess.NH.EntityRepository<TipoFase>();

            return Mapper.Map<IList<TipoFaseModel>>(result.ToList());
        }
        
        [Route("GetTiposAcoesPosteriores", Name = "GetTiposAcoesPosteriores")]
        public IList<Models.PosAprovacao.TipoAcoesPosterioresModel> GetTiposAcoesPosteriores()
        {
            var result = new FrameworkWebApi.DataAccess.NH.EntityRepository<Entities.PosAprovacao.TipoAcoesPosteriores>();

            return Mapper.Map<IList<Models.PosAprovacao.TipoAcoesPosterioresModel>>(result.ToList());
        }

        [Route("GetEditalPossuiFichaVinculada/{id:int}", Name = "GetEditalPossuiFichaVinculada")]
        public bool GetEditalPossuiFichaVinculada(int id)
        {
            // This repository reuses the controller repository's Session, so the ficha query runs
            // in the same NHibernate session.
            var fichaRepository = new FrameworkWebApi.DataAccess.NH.EntityRepository<FichaInscricao>(_repository.Session);

            // The result is true when at least one FichaInscricao references this edital id, and
            // false for an id that no ficha uses.
            return fichaRepository.Any(x => x.Edital.Id == id);
        }

        protected override Edital MapPost(EditalModel entityModel)
        {
            Edital edital = base.MapPost(entityModel);

            var result = new EntityRepositoryBase<Reference>();
            // FirstOrDefault leaves Referencia null when no Reference row exists for the current
            // reference year.
            var reference = result.Where(x => x.Year == UserHelpper.ReferenceYear).FirstOrDefault();

            edital.Referencia = reference;

            return edital;
        }
    }
}
