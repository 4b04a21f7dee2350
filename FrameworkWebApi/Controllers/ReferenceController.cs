/*
 * Serves the reference years through a repository that opens its own NHibernate session per
 * controller and closes it on Dispose. Post and Put both end in Write. Write runs in one
 * transaction: when the written year is Ativo, it marks every other Ativo year Inativo, then
 * saves. The deactivated years are loaded in that same session, so their changes are written at
 * commit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FrameworkWebApi.Controllers
{
    /// <summary>
    /// The reference years: list, read, create and update. Only one year is Ativo at a time.
    /// </summary>
    public class ReferenceController<TEntity, TModel> : ApiController
        where TEntity : Reference
        where TModel : ReferenceModel
    {
        readonly EntityRepositoryBase<TEntity> _repository = new EntityRepositoryBase<TEntity>();

        public IEnumerable<TModel> Get()
        {
            return Mapper.Map<IList<TModel>>(_repository.OrderBy(x => x.Year).ToList());
        }

        public TModel Get(int id)
        {
            return Mapper.Map<TModel>(_repository.Session.Get<TEntity>(id));
        }

        public HttpResponseMessage Post([FromBody] TModel model)
        {
            var entity = Mapper.Map<TEntity>(model);
            Write(entity);
            return Request.CreateResponse(HttpStatusCode.Created, entity.Id);
        }

        public void Put([FromBody] TModel model)
        {
            // Only Year and Status are copied onto the loaded year, so the model cannot change
            // anything else.
            var entity = _repository.Session.Get<TEntity>(model.Id);
            if (entity == null) throw new HttpResponseException(HttpStatusCode.NotFound);
            entity.Year = model.Year;
            entity.Status = model.Status;
            Write(entity);
        }

        void Write(TEntity entity)
        {
            var session = _repository.Session;
            using (var tx = session.BeginTransaction())
            {
                if (entity.Status == Status.Ativo)
                    foreach (var other in _repository.Where(x => x.Status == Status.Ativo && x.Id != entity.Id).ToList())
                        other.Status = Status.Inativo;
                session.SaveOrUpdate(entity);
                tx.Commit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _repository.Dispose();
            base.Dispose(disposing);
        }
    }
}
