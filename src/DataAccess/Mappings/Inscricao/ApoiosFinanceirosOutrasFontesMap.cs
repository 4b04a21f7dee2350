/*
 * Maps the ApoiosFinanceirosOutrasFontes entity to the apoios_financeiros_outras_fontes table in
 * the fensator schema. The constructor's fluent calls give an explicit column name for each of its
 * five properties.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class ApoiosFinanceirosOutrasFontesMap : EntityMap<ApoiosFinanceirosOutrasFontes>
    {
        public ApoiosFinanceirosOutrasFontesMap()
        {
            Schema("fensator");
            Table("apoios_financeiros_outras_fontes");

            Map(x => x.Ano, "ano");
            Map(x => x.Mecanismo, "mecanismo");
            Map(x => x.NumeroProjeto, "numero_projeto");
            Map(x => x.Situacao, "situacao");
            Map(x => x.ValorUnitario, "valor_unitario");
        }
    }
}
