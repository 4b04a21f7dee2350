/*
 * OWIN startup for the site, selected by the OwinStartup assembly attribute. Configuration creates
 * one HttpConfiguration and fills it through the inherited Register, then registers the MVC areas,
 * filters, routes and bundles. It then adds the OWIN middleware in order: JWT bearer
 * authentication, then CORS, then Web API. Because of that order, JWT validation and the extra
 * "app" claim are applied before CORS and Web API handle a request. Afterwards it sets up and
 * validates AutoMapper, then configures dependency injection and Swagger on the same config object
 * that Web API was started with. The four appSettings fields are read when Startup is constructed
 * and are used only by ConfigureOAuth.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Reflection;

using Owin;
using SimpleInjector;

using Swashbuckle.Application;
using Swashbuckle.Swagger;

using System.Web.Http.Description;

using Microsoft.Owin;

using Microsoft.Owin.Security.Jwt;
using Microsoft.Owin.Security.OAuth;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Mappers;

using FENSATOR.DataAccess;
using FENSATOR.DataAccess.PosAprovacao;
using FENSATOR.Mappers;
using FENSATOR.Entities;
using FENSATOR.Entities.Validators;
using FrameworkWebApi.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.App_Start;
using FENSATOR.Entities.Validators.PosAprovacao;

[assembly: OwinStartup(typeof(FENSATOR.Startup))]

namespace FENSATOR
{
    /// <summary>
    /// Inherits Register from WebApiConfig, which Configuration calls first to set up the Web API
    /// configuration.
    /// </summary>
    public class Startup : WebApiConfig
    {
        /// <summary>
        /// Tokens must carry this issuer to match the key provider built in ConfigureOAuth.
        /// </summary>
        string _issuer = System.Configuration.ConfigurationManager.AppSettings["ISSUER"];
        /// <summary>
        /// The single audience that accepted tokens must name.
        /// </summary>
        string _audience = System.Configuration.ConfigurationManager.AppSettings["AUDIENCE"];
        /// <summary>
        /// The SYMMETRIC_SECRET_KEY setting is base64url text. Its decoded bytes are the symmetric
        /// key used to verify token signatures, so the setting must use the URL-safe alphabet.
        /// </summary>
        byte[] _symmetricSecretKey = Microsoft.Owin.Security.DataHandler.Encoder.TextEncodings.Base64Url.Decode(System.Configuration.ConfigurationManager.AppSettings["SYMMETRIC_SECRET_KEY"]);
        /// <summary>
        /// This value is copied into an "app" claim on every validated identity.
        /// </summary>
        string _application = System.Configuration.ConfigurationManager.AppSettings["APPLICATION"];

        /// <summary>
        /// Passes SwaggerConfig.Register two callbacks: one for the API description settings and
        /// one for the UI settings.
        /// </summary>
        public void RegisterSwagger(HttpConfiguration config)
        {
            // This is the assembly that holds SwaggerConfig, and the embedded stylesheet at 245 is
            // read from it.
            Assembly thisAssembly = typeof(SwaggerConfig).Assembly;

            SwaggerConfig.Register(config,
                configDocs =>
                {
                    configDocs.RootUrl(req => req.RequestUri.GetLeftPart(UriPartial.Authority) + req.GetRequestContext().VirtualPathRoot.TrimEnd('/'));
                    configDocs.SingleApiVersion("1", "PROGRAMA DE INCENTIVO EXEMPLO - FENSATOR")
                        .Description("Sistema para execução dos editais do FENSATOR.");

                    // XML documentation files are loaded from the bin folder under the application
                    // base directory. Both must be produced by the build for their comments to
                    // appear.
                    configDocs.IncludeXmlComments(string.Format(@"{0}\bin\WebApiSwaggerFramework.XML", AppDomain.CurrentDomain.BaseDirectory));
                    configDocs.IncludeXmlComments(string.Format(@"{0}\bin\WebApiSwagger.XML", AppDomain.CurrentDomain.BaseDirectory));

                    // Esse método serve para resolver os problemas de conflitos de mais de um método por rota.
                    // Exemplo de rota - /v1/users
                    // GET - /v1/users - Search Users
                    // POST - /v1/users - Create Users
                    configDocs.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());
                },
            configUi =>
            {
                // The resource name must match the manifest name of the embedded CSS exactly,
                // including folders joined by dots.
                configUi.InjectStylesheet(thisAssembly, "FrameworkWebApi.App_Data.SwaggerUi.theme-flattop.css");
                // No method names are passed, so the UI lists no HTTP method for which it offers
                // to submit requests.
                configUi.SupportedSubmitMethods();
            });
        }

        /// <summary>
        /// Runs once when the OWIN host starts. The order of app.Use calls sets the middleware
        /// order for every request.
        /// </summary>
        public void Configuration(IAppBuilder app)
        {
            var config = new HttpConfiguration();
            // Register must run before config is handed to UseWebApi below.
            Register(config);

            // MVC
            System.Web.Mvc.AreaRegistration.RegisterAllAreas();
            FilterConfig.RegisterGlobalFilters(System.Web.Mvc.GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
            // Bundles are registered into the global table on each startup, which turns
            // optimization off (see BundleConfig).
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
            // Autenticação JWT
            ConfigureOAuth(app);
            // Allows every origin, header and method. It is registered after authentication, so
            // token validation runs before it.
            app.UseCors(Microsoft.Owin.Cors.CorsOptions.AllowAll);
            // Web API runs last in the pipeline. The same config object is still changed
            // afterwards by ConfigureDependencyInjection and RegisterSwagger.
            app.UseWebApi(config);

            // MVC - AutoMapper
            AutoMapperConfig.Initialize<ModelToEntityMappingsProfile, EntityToModelMappingsProfile>();
            // Throws at startup if any mapping in the two profiles leaves a destination member
            // unmapped, so the application will not start with an incomplete mapping.
            AutoMapper.Mapper.Configuration.AssertConfigurationIsValid();

            this.ConfigureDependencyInjection(config);

            // Configure Swagger
            RegisterSwagger(config);
        }

        /// <summary>
        /// Adds JWT bearer middleware that checks audience, issuer and signature, then adds an
        /// "app" claim to each validated identity.
        /// </summary>
        public void ConfigureOAuth(IAppBuilder app)
        {
            JwtBearerAuthenticationOptions jwtBearerOptions = new JwtBearerAuthenticationOptions();
            // In Active mode, the middleware authenticates every request that carries a bearer
            // token, without waiting for a challenge.
            jwtBearerOptions.AuthenticationMode = Microsoft.Owin.Security.AuthenticationMode.Active;
            // A token whose audience is anything other than _audience is rejected.
            jwtBearerOptions.AllowedAudiences = new string[] { _audience };
            // A token is accepted only if its issuer equals _issuer and its signature verifies
            // with the decoded symmetric key.
            jwtBearerOptions.IssuerSecurityKeyProviders = new IIssuerSecurityKeyProvider[]
            {
                new SymmetricKeyIssuerSecurityKeyProvider(_issuer, _symmetricSecretKey)
            };
            jwtBearerOptions.Provider = new Microsoft.Owin.Security.OAuth.OAuthBearerAuthenticationProvider()
            {
                OnValidateIdentity = context =>
                {
                    // Runs after each token is validated. The "app" claim is taken from
                    // configuration, not from the token, so every authenticated request gets the
                    // same value.
                    context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("app", _application));
                    // No asynchronous work is done, so an already completed task is returned.
                    return System.Threading.Tasks.Task.FromResult<object>(null);
                }
            };

            app.UseJwtBearerAuthentication(jwtBearerOptions);
        }

        /// <summary>
        /// Registers a repository and a validator for each entity inside a callback given to
        /// SimpleInjectorConfig.Initialize. Lifestyle.Scoped gives one instance per active scope,
        /// shared by everything resolved within it.
        /// </summary>
        public void ConfigureDependencyInjection(HttpConfiguration config)
        {
            // Simple Injector
            SimpleInjectorConfig.Initialize(config, (container) =>
            {
                #region Edital

                // Edital uses the generic EntityNHRepository, while entities such as Proponente
                // get a dedicated repository class.
                container.Register<IEntityRepository<Edital>, EntityNHRepository<Edital>>(Lifestyle.Scoped);
                container.Register<EntityValidator<Edital>, EditalValidator>(Lifestyle.Scoped);
                
                #endregion

                #region Proponente

                container.Register<IEntityRepository<Proponente>, ProponenteRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Proponente>, ProponenteValidator>(Lifestyle.Scoped);

                #endregion

                #region Habilitador

                container.Register<IEntityRepository<Habilitador>, EntityNHRepository<Habilitador>>(Lifestyle.Scoped);
                container.Register<EntityValidator<Habilitador>, HabilitadorValidator>(Lifestyle.Scoped);

                #endregion

                #region Parecerista

                container.Register<IEntityRepository<Parecerista>, PareceristaRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Parecerista>, PareceristaValidator>(Lifestyle.Scoped);

                #endregion

                #region Conselheiro

                container.Register<IEntityRepository<Conselheiro>, ConselheiroRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Conselheiro>, ConselheiroValidator>(Lifestyle.Scoped);
                #endregion

                #region Inscricao
                container.Register<IEntityRepository<FichaInscricao>, FichaInscricaoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FichaInscricao>, FichaInscricaoValidator>(Lifestyle.Scoped);
                #endregion

                #region Documentação

                // Post-approval entities are written with their full namespace, such as
                // FENSATOR.Entities.PosAprovacao.
                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.Documentacao>, DocumentacaoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.Documentacao>, DocumentacaoValidator>(Lifestyle.Scoped);

                #endregion

                #region ReferenciaConfiguracoes

                // Like Edital, ReferenciaConfiguracoes relies on the generic NHibernate
                // repository.
                container.Register<IEntityRepository<ReferenciaConfiguracoes>, EntityNHRepository<ReferenciaConfiguracoes>>(Lifestyle.Scoped);
                container.Register<EntityValidator<ReferenciaConfiguracoes>, ReferenciaConfiguracoesValidator>(Lifestyle.Scoped);
                
                #endregion

                #region Entidades Genéricas

                container.Register<IEntityRepository<Segmento>, SegmentoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Segmento>, SegmentoValidator>(Lifestyle.Scoped);


                container.Register<IEntityRepository<Natureza>, NaturezaRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Natureza>, NaturezaValidator>(Lifestyle.Scoped);


                container.Register<IEntityRepository<TipoDocumento>, TipoDocumentoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<TipoDocumento>, TipoDocumentoValidator>(Lifestyle.Scoped);


                // Entities.Funcionario resolves relative to the FENSATOR namespace.
                container.Register<IEntityRepository<Entities.Funcionario>, FuncionarioRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<Entities.Funcionario>, FuncionarioValidator>(Lifestyle.Scoped);
                #endregion

                #region Logo
                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.Logo>, LogoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.Logo>, LogoValidator>(Lifestyle.Scoped);

                #endregion

                #region Alteração
                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.Alteracao>, AlteracaoRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.Alteracao>, AlteracaoValidator>(Lifestyle.Scoped);

                #endregion

                #region FormularioTrimestral

                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.FormularioTrimestral>, FormularioTrimestralRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.FormularioTrimestral>, FormularioTrimestralValidator>(Lifestyle.Scoped);

                #endregion

                #region CatalogacaoProducaoCultural

                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.CatalogacaoProducaoCultural>, CatalogacaoProducaoCulturalRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.CatalogacaoProducaoCultural>, CatalogacaoProducaoCulturalValidator>(Lifestyle.Scoped);

                #endregion

                #region PrestacaoContas
                // Same repository and validator pair as the other post-approval entities. Adding
                // an entity means registering both, or resolving its validator or repository will
                // fail.
                container.Register<IEntityRepository<FENSATOR.Entities.PosAprovacao.PrestacaoContas>, PrestacaoContasRepository>(Lifestyle.Scoped);
                container.Register<EntityValidator<FENSATOR.Entities.PosAprovacao.PrestacaoContas>, PrestacaoContasValidator>(Lifestyle.Scoped);

                #endregion
            });
        }
    }
}
