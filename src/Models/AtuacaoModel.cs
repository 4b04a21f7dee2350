/*
 * Carries one free-text description for an area-of-activity record.
 */
using System.Web;

namespace FENSATOR.Models
{
    using FrameworkWebApi.Models;

    public class AtuacaoModel : Model
    {
        public string Descricao { get; set; }
    }
}
