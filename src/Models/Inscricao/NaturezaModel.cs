/*
 * Data model for one Natureza entry with a description, a Formacao flag and a ReferenceModel.
 */
namespace FENSATOR.Models.Inscricao
{
    public class NaturezaModel : FrameworkWebApi.Models.Model
    {        
        public string Descricao { get; set; }
        public bool Formacao { get; set; }
        public FrameworkWebApi.Models.ReferenceModel Referencia { get; set; }
    }
}
