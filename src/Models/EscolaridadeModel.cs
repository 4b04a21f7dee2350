/*
 * Model subtype whose only added member is a Descricao string, null until set.
 */
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Models
{
    #region Models

    public class EscolaridadeModel : Model
    {
        public string Descricao { get; set; }
    }

    #endregion

}
