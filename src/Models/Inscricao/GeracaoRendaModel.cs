/*
 * Data model for direct and indirect job counts, stored as strings rather than numbers.
 */
namespace FENSATOR.Models.Inscricao
{
    public class GeracaoRendaModel : FrameworkWebApi.Models.Model
    {
        public string QuantidadeEmpregadosDiretos { get; set; }
        public string QuantidadeEmpregadosIndiretos { get; set; }
    }
}
