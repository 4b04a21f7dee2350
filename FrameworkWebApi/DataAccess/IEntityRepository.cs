using System.Collections.Generic;
using System.Linq;
using NHibernate;

namespace FrameworkWebApi.DataAccess
{
    /// <summary>
    /// A queryable store of one entity type, as the controllers and validators receive it.
    /// </summary>
    public interface IEntityRepository<T> : IQueryable<T>
    {
        ISession Session { get; }
        IList<T> Get();
        T Get(int id);
        void Save(T entity);
        void Update(T entity);
        void Delete(T entity);
    }
}
