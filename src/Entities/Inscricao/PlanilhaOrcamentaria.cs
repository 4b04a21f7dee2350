
/*
 * One line of a budget sheet, with type, description, quantities, unit, unit value and total.
 * Total is stored as given; nothing here computes it from the other values.
 */
namespace FENSATOR.Entities.Inscricao
{
    public class PlanilhaOrcamentaria : FrameworkWebApi.Entities.Entity
    {
        public virtual TipoLancamentoPlanilhaOrcamentaria Tipo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual decimal Quantidade { get; set; }

        public virtual string Unidade { get; set; }

        public virtual decimal QuantidadeUnidade { get; set; }

        public virtual decimal ValorUnitario { get; set; }

        public virtual decimal Total { get; set; }
    }
}
