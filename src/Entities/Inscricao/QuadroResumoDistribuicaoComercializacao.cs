
/*
 * One line of the distribution and sales summary: counts given away, counts for sale at full and
 * half price, unit value and estimated revenue. Nothing here ties Total or the revenues to the
 * counts; they are stored as entered.
 */
namespace FENSATOR.Entities.Inscricao
{
    public class QuadroResumoDistribuicaoComercializacao : FrameworkWebApi.Entities.Entity
    {
        public virtual string Descricao { get; set; }
        public virtual int Total { get; set; }
        public virtual int QuantidadeDistribuidaGratuitaSeduce { get; set; }
        public virtual int QuantidadeDistribuidaGratuitaOutros { get; set; }
        public virtual int QuantidadeDisponivelVendaNormal { get; set; }
        public virtual int QuantidadeDisponivelVendaMeia { get; set; }

        public virtual decimal ValorUnitario { get; set; }

        public virtual decimal ReceitaEstimadaVendaNormal { get; set; }

        public virtual decimal ReceitaEstimadaVendaMeia { get; set; }

    }
}
