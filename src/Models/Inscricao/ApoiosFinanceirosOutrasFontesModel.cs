/*
 * Plain Model subtype with five properties; Ano and ValorUnitario are non-nullable and read 0 when
 * never set.
 */
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;

namespace FENSATOR.Models.Inscricao
{
    public class ApoiosFinanceirosOutrasFontesModel : Model
    {
        public int Ano { get; set; }
        public string Mecanismo { get; set; }
        public string NumeroProjeto { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// A decimal keeps base-10 amounts exact, avoiding binary floating-point rounding.
        /// </summary>
        public decimal ValorUnitario { get; set; }
    }
}
