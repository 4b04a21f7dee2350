/*
 * Slimmer edital shape holding only reference, description and modalities, without phases,
 * criteria, limits or status.
 */
using FrameworkWebApi.Models;
using System.Collections.Generic;
using System.Web;

namespace FENSATOR.Models
{
    public class EditalSimplesModel : Model
    {
        public ReferenceModel Referencia { get; set; }

        public string Descricao { get; set; }
        
        public IList<ModalidadeModel> Modalidades { get; set; }
    }
}
