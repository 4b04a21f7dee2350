using System;
using System.Web.Http;
using Swashbuckle.Application;

namespace FrameworkWebApi.App_Start
{
    /// <summary>
    /// API docs and UI; this assembly embeds the UI stylesheet FrameworkWebApi.App_Data.SwaggerUi.theme-flattop.css.
    /// </summary>
    public static class SwaggerConfig
    {
        public static void Register(HttpConfiguration config, Action<SwaggerDocsConfig> docs, Action<SwaggerUiConfig> ui)
        {
            config.EnableSwagger(docs).EnableSwaggerUi(ui);
        }
    }
}
