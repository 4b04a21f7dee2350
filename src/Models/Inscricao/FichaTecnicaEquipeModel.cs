/*
 * Data model for one team member: name, role, and separate curriculum and acceptance-letter
 * sub-models.
 */
namespace FENSATOR.Models.Inscricao
{
    public class FichaTecnicaEquipeModel : FrameworkWebApi.Models.Model
    {
        public string Nome { get; set; }
        public string Funcao { get; set; }
        public FichaTecnicaEquipeCurriculoModel Curriculo { get; set; }
        public FichaTecnicaEquipeCartaAceiteModel CartaAceite { get; set; }
    }
}
