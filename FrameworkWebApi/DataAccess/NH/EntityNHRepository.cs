using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Security;

namespace FrameworkWebApi.DataAccess.NH
{
    /// <summary>
    /// The repository of an entity with audit fields: reads, and writes each in its own committed
    /// transaction, stamping the dates and the user.
    /// </summary>
    public class EntityNHRepository<T> : EntityRepositoryBase<T>, IEntityRepository<T> where T : EntityNH
    {
        public virtual IList<T> Get() => this.ToList();

        /// <summary>
        /// The entities that meet the condition, projected through SpecificFields when given.
        /// </summary>
        public IList<T> Get(Expression<Func<T, bool>> condition)
        {
            var query = this.Where(condition);
            var fields = SpecificFields();
            return (fields == null ? query : query.Select(fields)).ToList();
        }

        public T Get(int id) => Session.Get<T>(id);

        public void Save(T entity) => Write(entity);

        public void Update(T entity) => Write(entity);

        public void Delete(T entity)
        {
            using (var tx = Session.BeginTransaction())
            {
                Session.Delete(entity);
                tx.Commit();
            }
        }

        /// <summary>
        /// The fields Get(condition) loads; null loads whole entities.
        /// </summary>
        protected virtual Expression<Func<T, T>> SpecificFields() => null;

        /// <summary>
        /// The user for the audit fields when nobody is logged in.
        /// </summary>
        protected virtual string GetUserFromCustom(T entity) => null;

        /// <summary>
        /// The logged-in user's name, else the given fallback.
        /// </summary>
        protected string GetUserFromContext(string x = null) => Context.Current.Data?.UserName ?? x;

        // New entities are inserted whole; known ones are merged, so a graph loaded in another
        // session, or holding copies of loaded children, is written too.
        private void Write(T entity)
        {
            var now = DateTime.Now;
            if (entity.Id == 0 || entity.DataDeCriacao == default(DateTime))
                entity.DataDeCriacao = now;
            entity.DataDaUltimaAlteracao = now;
            entity.UsuarioDaUltimaAlteracao = GetUserFromContext(GetUserFromCustom(entity));
            using (var tx = Session.BeginTransaction())
            {
                if (entity.Id == 0)
                    Session.Save(entity);
                else
                    Session.Merge(entity);
                tx.Commit();
            }
        }
    }
}
