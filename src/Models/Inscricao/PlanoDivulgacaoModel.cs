/*
 * Data model for a publicity plan: piece, place, exposure period and target audience, all free
 * text.
 */
namespace FENSATOR.Models.Inscricao
{
    public class PlanoDivulgacaoModel : FrameworkWebApi.Models.Model
    {
        public string PecaDivulgacao { get; set; }
        public string LocalDivulgacao { get; set; }
        public string PeriodoExposicao { get; set; }
        public string PublicoAlvo { get; set; }
    }
}
