/*
 * Model subtype holding a Descricao and a Url, both stored as plain strings.
 */
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoLinkModel : Model
    {
        public string Descricao { get; set; }
        public string Url { get; set; }
    }
}
