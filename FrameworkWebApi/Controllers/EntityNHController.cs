/*
 * Gives each entity type REST actions to list, read, create, update and delete, passing a request
 * model through AutoMapper to the entity, then the validator, then the repository. Subclasses
 * supply the repository and validator through the constructor and change behaviour only through
 * the virtual Map and Process hooks, which run in a fixed order: map, validate, process, write. A
 * missing body answers 400, an unknown Id answers 404, and failed validation throws before any
 * hook or write runs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using AutoMapper;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;
using FrameworkWebApi.Security;

namespace FrameworkWebApi.Controllers
{
    /// <summary>
    /// CRUD of one entity type through its repository and validator, mapped to and from its model.
    /// </summary>
    public abstract class EntityNHController<TEntity, TModel> : ApiController
        where TEntity : EntityNH
        where TModel : Model
    {
        /// <summary>
        /// Protected so the Process hooks of subclasses can query and write through the same
        /// repository and validator.
        /// </summary>
        protected IEntityRepository<TEntity> _repository;
        protected EntityValidator<TEntity> _validator;

        protected EntityNHController(IEntityRepository<TEntity> repository, EntityValidator<TEntity> validator)
        {
            _repository = repository;
            _validator = validator;
        }

        public virtual IEnumerable<TModel> Get()
        {
            return Mapper.Map<IList<TModel>>(_repository.Get());
        }

        public virtual TModel Get(int id)
        {
            return Mapper.Map<TModel>(_repository.Get(id));
        }

        /// <summary>
        /// Validates before the Process hook, so refused data reaches no login user.
        /// </summary>
        public virtual HttpResponseMessage Post([FromBody] TModel entityModel)
        {
            VerifyEmptyContract(() => entityModel == null);
            var entity = MapPost(entityModel);
            _validator.ValidatePost(entity, _repository);
            ProcessPost(entity, entityModel);
            _repository.Save(entity);
            // Save assigns the identity key, so the Id read here is the generated one and the 201
            // body carries it.
            return Request.CreateResponse(HttpStatusCode.Created, ((Entity)entity).Id);
        }

        public virtual void Put([FromBody] TModel entityModel)
        {
            VerifyEmptyContract(() => entityModel == null);
            // Load answers 404 for an Id with no stored row before any model value is copied.
            var entity = Load(entityModel.Id);
            // Copies the model onto the loaded instance in place, so the Update that follows
            // writes that same entity.
            MapPut(entityModel, entity);
            _validator.ValidatePut(entity, _repository);
            ProcessPut(entity, entityModel);
            _repository.Update(entity);
        }

        /// <summary>
        /// Loads the entity, then ProcessDelete (whose base deletes it), then ProcessAfterDelete.
        /// </summary>
        public virtual void Delete(int id)
        {
            var entity = Load(id);
            ProcessDelete(entity);
            ProcessAfterDelete(entity);
        }

        protected virtual TEntity MapPost(TModel entityModel)
        {
            return Mapper.Map<TEntity>(entityModel);
        }

        protected virtual void MapPut(TModel entityModel, TEntity entity)
        {
            Mapper.Map(entityModel, entity);
        }

        protected virtual void ProcessPost(TEntity entity, TModel entityModel) { }

        protected virtual void ProcessPut(TEntity entity, TModel entityModel) { }

        /// <summary>
        /// An override that skips the base call leaves the row in the database, yet
        /// ProcessAfterDelete still runs.
        /// </summary>
        protected virtual void ProcessDelete(TEntity entity)
        {
            _repository.Delete(entity);
        }

        protected virtual void ProcessAfterDelete(TEntity entity) { }

        /// <summary>
        /// Answers 400 when the request carried no body.
        /// </summary>
        protected void VerifyEmptyContract(Func<bool> isEmpty)
        {
            if (isEmpty())
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = new ObjectContent<string[]>(new[] { "A requisição não tem conteúdo." }, new JsonMediaTypeFormatter())
                });
        }

        protected string GetUserFromContext()
        {
            // Null when the context carries no data, that is, when nobody is logged in.
            return Context.Current.Data?.UserName;
        }

        TEntity Load(int id)
        {
            var entity = _repository.Get(id);
            if (entity == null) throw new HttpResponseException(HttpStatusCode.NotFound);
            return entity;
        }
    }
}
