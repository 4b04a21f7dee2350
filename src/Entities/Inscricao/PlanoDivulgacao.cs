/*
 * One row of a publicity plan: the piece, where it is shown, for how long and to which audience,
 * all as free text.
 */
namespace FENSATOR.Entities.Inscricao
{
    public class PlanoDivulgacao : FrameworkWebApi.Entities.Entity
    {
        public virtual string PecaDivulgacao { get; set; }

        public virtual string LocalDivulgacao { get; set; }

        public virtual string PeriodoExposicao { get; set; }

        public virtual string PublicoAlvo { get; set; }
    }
}
