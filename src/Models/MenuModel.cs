using System;
using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A menu entry, with the type-safe enumeration fields plus a target URL.
    /// </summary>
    public class MenuModel : TypeSafeEnumModel
    {
        /// <summary>
        /// Mostra a url que o menu redireciona do cliente ou uma aplicacao externa.
        /// No caso do sistema FENSATOR é mostrado apenas o sufixo. e no caso da youtube
        /// é mostrado a url completa Ou podendo concatenar os dois. ou podendo ser
        /// null isso implica que o menu não tem url.
        /// Obs: Essa url tem que ser a full uri pois é usado o System.Uri do C#
        /// </summary>
        public string UrlSufix { get; set; }
    }
}
