/*
 * Data model for one invited participant: name, role, and separate curriculum and
 * acceptance-letter sub-models.
 */
namespace FENSATOR.Models.Inscricao
{
    public class FichaTecnicaConvidadosModel : FrameworkWebApi.Models.Model
    {
        public string Nome { get; set; }
        public string Funcao { get; set; }
        public FichaTecnicaConvidadoCurriculoModel Curriculo { get; set; }
        public FichaTecnicaConvidadoCartaAceiteModel CartaAceite { get; set; }
    }
}
