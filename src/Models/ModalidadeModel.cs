/*
 * Model subtype with a Descricao and a list of ModuloModel entries that is null until assigned.
 */
using FrameworkWebApi.Models;
using System.Collections.Generic;

namespace FENSATOR.Models
{

    #region Models

    public class ModalidadeModel : Model
    {

        public string Descricao { get; set; }

        public IList<ModuloModel> Modulos { get; set; }

    }

    #endregion
}
