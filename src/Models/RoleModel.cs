/*
 * Model subtype with a Descricao; FaseModel holds a list of these.
 */
using System.Web;

using FrameworkWebApi.Models;

namespace FENSATOR.Models

{
    public class RoleModel : Model
    {

        public string Descricao { get; set; }

    }

}
