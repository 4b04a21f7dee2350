/*
 * Builds the named CSS and JavaScript bundles that the MVC views render by virtual path.
 * RegisterBundles is called once from Startup.Configuration with the global BundleTable.Bundles.
 * It switches bundling optimization off, sets the HTML tag templates used to emit each style or
 * script reference, then adds one style bundle and six script bundles. The order of paths in each
 * Include call is the order the files are listed in that bundle.
 */
using System.Web;
using System.Web.Optimization;

namespace FENSATOR
{
    /// <summary>
    /// Static holder for bundle registration. It has no state of its own and writes only to the
    /// collection passed in and to the static BundleTable, Styles and Scripts settings.
    /// </summary>
    public class BundleConfig
    {
        /// <summary>
        /// Each bundle's virtual path, such as "~/bundles/app", is the key a view passes to
        /// Styles.Render or Scripts.Render. Registering two bundles under the same path would
        /// collide, so new bundles need new paths.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            #region Treinamento

            BundleTable.EnableOptimizations = true;
            // The later assignment is the one in effect, so optimization is off. With optimization
            // off, Styles.Render and Scripts.Render emit one tag per included file instead of one
            // tag for a combined, minified bundle.
            BundleTable.EnableOptimizations = false;

            // {0} is replaced with the URL of each rendered stylesheet. With optimization off,
            // that means one link tag per file in the bundle.
            Styles.DefaultTagFormat = @"<link href=""{0}"" type=""text/css"" rel=""stylesheet""/>";
            // Same template idea for scripts: {0} becomes each script URL, giving one script
            // element per file while optimization is off.
            Scripts.DefaultTagFormat = @"<script src=""{0}"" type=""text/javascript""></script>";

            #region CSS

            // Library stylesheets are listed before the application stylesheets under ~/App. Where
            // rules of equal specificity clash, the later file in the rendered output takes
            // precedence.
            bundles.Add(new StyleBundle("~/Content/css")
                .Include(
                    "~/Content/bootstrap.css",
                    "~/Content/angular-block-ui.css",
                    "~/Content/toastr.css",
                    "~/Content/angular-notification-icons/angular-notification-icons.min.css",
                    // App Content
                    "~/App/Content/app.css",
                    "~/App/content/login.css",
                    "~/App/content/proponente.css",
                    "~/App/content/habilitacao.css",
                    "~/App/content/avaliacao.css",
                    "~/App/content/inscricao.css",
                     "~/App/content/inscricao-listagem.css",
                     "~/App/content/documentacao.css"
                    ));

            #endregion

            #region JS

            // Use the development version of Modernizr to develop with and learn from. Then, when you're
            // ready for production, use the build tool at http://modernizr.com to pick only the tests you need.

            // Use the bundle for add JS
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include("~/Scripts/jquery-{version}.js"));
            // The trailing * matches every file whose name starts with jquery.validate, so a
            // single entry picks up the plugin and its companion files. The {version} placeholder
            // in the line above matches the version number in the jQuery file name, so upgrading
            // that package needs no edit here.
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include("~/Scripts/jquery.validate*"));
            // The wildcard takes whichever modernizr-* files are present in ~/Scripts, so the file
            // name can change with the package without editing this line.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include("~/Scripts/modernizr-*"));
            // Only the already minified Bootstrap script is included. Editing the unminified copy
            // therefore has no effect on pages.
            bundles.Add(new ScriptBundle("~/bundles/bootstrap").Include("~/Scripts/bootstrap.min.js"));
            // angular.min.js comes first because the locale file and the route, animate, touch and
            // messages modules all need the angular global to exist when they run.
            bundles.Add(new ScriptBundle("~/bundles/angular").Include(
                "~/Scripts/angular.min.js"
                , "~/Scripts/i18n/angular-locale_pt-br.js"
                , "~/Scripts/angular-route.min.js"
                , "~/Scripts/angular-animate.min.js"
                , "~/Scripts/angular-touch.min.js"
                , "~/Scripts/angular-messages.min.js"
            ));
            // These third-party Angular add-ons, plus toastr and moment, register modules or rely
            // on angular. On a page, this bundle needs to be rendered after the angular bundle.
            bundles.Add(new ScriptBundle("~/bundles/angularthirdy").Include(
                  "~/Scripts/angular-ui/ui-bootstrap-tpls.min.js"
                  , "~/Scripts/toastr.min.js"
                  , "~/Scripts/angular-block-ui.min.js"
                  , "~/Scripts/angular-jwt.min.js"
                  , "~/Scripts/smart-table.min.js"
                  , "~/Scripts/angular-uuid2.min.js"
                  , "~/Scripts/angular-confirm.min.js"
                  , "~/Scripts/moment-with-locales.min.js"
                  , "~/Scripts/angular-moment.min.js"
                  , "~/Scripts/angular-notification-icons/angular-notification-icons.min.js"
            ));
            // The numeral pt-br locale file follows numeral.min.js because it registers a locale
            // on the numeral object that the previous file defines.
            bundles.Add(new ScriptBundle("~/bundles/general").Include(
                "~/Scripts/jquery.mask.min.js"
                , "~/Scripts/FileSaver.min.js"
                , "~/Scripts/Blob.js"
                , "~/Scripts/numeral/numeral.min.js"
                , "~/Scripts/numeral/locales/pt-br.min.js"
            ));
            // Application scripts are grouped as core helpers, the Angular module and its
            // configuration, then services, directives and controllers. A new file belongs in the
            // matching group of this list.
            bundles.Add(new ScriptBundle("~/bundles/app").Include(
                  // App Core
                  "~/App/scripts/app-core.js"
                , "~/App/scripts/app-ui.js"
                  // App Angular Module
                , "~/App/scripts/app.js"
                , "~/App/scripts/app-config.js"
                  // Services
                , "~/App/scripts/services/api-service.js"
                , "~/App/scripts/services/account-service.js"
                , "~/App/scripts/services/notificacao-service.js"
                , "~/App/scripts/services/utilitarios-service.js"
                , "~/App/scripts/services/session-service.js"
                , "~/App/scripts/services/entidade-service.js"
                , "~/App/scripts/services/edital-service.js"
                , "~/App/scripts/services/proponente-service.js"
                , "~/App/scripts/services/inscricao-service.js"
                , "~/App/scripts/services/referencia-config-service.js"
                , "~/App/scripts/services/PosAprovacao/documentacao-service.js" 
                , "~/App/scripts/services/segmento-service.js" 
                , "~/App/scripts/services/natureza-service.js" 
                , "~/App/scripts/services/tipoDocumento-service.js" 
                , "~/App/scripts/services/funcionario-service.js" 
                , "~/App/scripts/services/PosAprovacao/aprovacaoLogo-service.js" 
                , "~/App/scripts/services/PosAprovacao/alteracao-service.js" 
                , "~/App/scripts/services/PosAprovacao/formulario-trimestral-service.js" 
                , "~/App/scripts/services/PosAprovacao/aprovacaoCatalogacao-service.js" 
                , "~/App/scripts/services/PosAprovacao/prestacao-contas-service.js" 
                  // Directives
                , "~/App/scripts/directives/show-errors-directive.js"
                , "~/App/scripts/directives/grid-edit-directive.js"
                , "~/App/scripts/directives/field-match-directive.js"
                , "~/App/scripts/directives/mask-directive.js"
                , "~/App/scripts/directives/file-upload-directive.js"
                  // Controllers 
                , "~/App/scripts/controllers/root-controller.js"
                , "~/App/scripts/controllers/login-controller.js"
                , "~/App/scripts/controllers/redefinir-senha-controller.js"
                , "~/App/scripts/controllers/home-controller.js"
                , "~/App/scripts/controllers/edital-controller.js"
                , "~/App/scripts/controllers/habilitador-controller.js"
                , "~/App/scripts/controllers/parecerista-controller.js"
                , "~/App/scripts/controllers/proponente-controller.js"
                , "~/App/scripts/controllers/conselheiro-controller.js"
                , "~/App/scripts/controllers/avaliacao-controller.js"
                , "~/App/scripts/controllers/habilitacao-controller.js"
                , "~/App/scripts/controllers/inscricao-listagem-controller.js"
                , "~/App/scripts/controllers/inscricao-controller.js"
                , "~/App/scripts/controllers/classificacao-controller.js"
                , "~/App/scripts/controllers/PosAprovacao/documentacao-controller.js"
                , "~/App/scripts/controllers/segmento-controller.js"
                , "~/App/scripts/controllers/natureza-controller.js"
                , "~/App/scripts/controllers/tipoDocumento-controller.js"
                , "~/App/scripts/controllers/funcionario-controller.js"
                , "~/App/scripts/controllers/PosAprovacao/aprovacaoLogo-controller.js"
                , "~/App/scripts/controllers/funcionario-controller.js"
                , "~/App/scripts/controllers/PosAprovacao/alteracao-controller.js"
                , "~/App/scripts/controllers/PosAprovacao/formulario-trimestral-controller.js" 
                , "~/App/scripts/controllers/PosAprovacao/aprovacaoCatalogacao-controller.js"
                , "~/App/scripts/controllers/PosAprovacao/prestacao-contas-controller.js"
                ));

            #endregion

            #endregion
        }
    }
}
