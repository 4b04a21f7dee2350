/*
 * Builds the single NHibernate session factory for PostgreSQL on first use and opens sessions from
 * it; every repository constructed without a session gets its session here.
 */
using System;
using System.Configuration;
using System.Reflection;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Dialect;

namespace FrameworkWebApi.DataAccess.NH
{
    /// <summary>
    /// The NHibernate session factory, built once from the settings: connection string "Fensator",
    /// driver NHIBERNATE_DRIVER and the maps of the assembly MAPPING_ASSEMBLY.
    /// </summary>
    public static class SessionFactory
    {
        /// <summary>
        /// Lazy runs Build once even under concurrent first calls, and an exception thrown by Build
        /// is cached and rethrown on every later access.
        /// </summary>
        private static readonly Lazy<ISessionFactory> _factory = new Lazy<ISessionFactory>(Build);

        public static ISessionFactory Instance => _factory.Value;

        public static ISession OpenSession() => Instance.OpenSession();

        private static ISessionFactory Build()
        {
            var settings = ConfigurationManager.AppSettings;
            // The PostgreSQL 8.3 dialect is set over the 8.2 base configuration.
            return Fluently.Configure()
                .Database(PostgreSQLConfiguration.PostgreSQL82
                    .Dialect<PostgreSQL83Dialect>()
                    .Driver(settings["NHIBERNATE_DRIVER"])
                    .ConnectionString(c => c.FromConnectionStringWithKey("Fensator")))
                .Mappings(m => m.FluentMappings.AddFromAssembly(Assembly.Load(settings["MAPPING_ASSEMBLY"])))
                .BuildSessionFactory();
        }
    }
}
