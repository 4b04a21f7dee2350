/*
 * Model subtype with a Descricao, an integer count and a decimal Valor, both numbers zero by
 * default.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    #region Models

    public class ModuloModel : Model
    {

        public string Descricao { get; set; }

        public int QtdDeProjetosAprovados { get; set; }

        public decimal Valor { get; set; }
    }

    #endregion

}
