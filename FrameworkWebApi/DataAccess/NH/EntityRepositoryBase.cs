using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FrameworkWebApi.Entities;
using NHibernate;

namespace FrameworkWebApi.DataAccess.NH
{
    /// <summary>
    /// A LINQ-queryable store of one entity type over an NHibernate session: its own session,
    /// closed on Dispose, or one given by the caller, left open.
    /// </summary>
    public class EntityRepositoryBase<T> : IQueryable<T>, IDisposable where T : Entity
    {
        private readonly bool _ownSession;
        private IQueryable<T> _query;

        public EntityRepositoryBase() : this(SessionFactory.OpenSession())
        {
            _ownSession = true;
        }

        public EntityRepositoryBase(ISession session)
        {
            Session = session;
        }

        public ISession Session { get; }

        private IQueryable<T> Query => _query ?? (_query = Session.Query<T>());

        // Explicit, so that "Expression" in subclasses still names System.Linq.Expressions.Expression.
        Type IQueryable.ElementType => typeof(T);

        Expression IQueryable.Expression => Query.Expression;

        IQueryProvider IQueryable.Provider => Query.Provider;

        public IEnumerator<T> GetEnumerator() => Query.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            if (_ownSession && Session.IsOpen)
                Session.Close();
        }
    }

    /// <summary>
    /// A queryable store of an entity type without audit fields.
    /// </summary>
    public class EntityRepository<T> : EntityRepositoryBase<T> where T : Entity
    {
        public EntityRepository() { }

        public EntityRepository(ISession session) : base(session) { }
    }
}
