/*
 * Data model for one Segmento entry with a description, a ReferenceModel and a
 * SegmentoProprioFicha flag.
 */
namespace FENSATOR.Models.Inscricao
{
    public class SegmentoModel : FrameworkWebApi.Models.Model
    {
        public string Descricao { get; set; }
        public FrameworkWebApi.Models.ReferenceModel Referencia { get; set; }
        public bool SegmentoProprioFicha { get; set; }
    }
}
