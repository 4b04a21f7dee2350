/*
 * Maps ReferenciaConfiguracoes onto fensator.referencia_configuracoes, with Parametro, Valor,
 * Habilitado, ParametroSegmento and ParametroNatureza as plain columns beside a Referencia link.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;

namespace FENSATOR.DataAccess.Mappings
{
    public class ReferenciaConfiguracoesMap: EntityNHMap<ReferenciaConfiguracoes>
    {
        public ReferenciaConfiguracoesMap()
        {
            Schema("fensator");
            Table("referencia_configuracoes");

            // Because of Cascade.None, the Referencia must already exist; only its key is written
            // to id_referencia.
            References(x => x.Referencia, "id_referencia").Cascade.None();

            Map(x => x.Parametro, "parametro");
            Map(x => x.Valor, "valor");
            Map(x => x.Habilitado, "habilitado");
            Map(x => x.ParametroSegmento, "parametro_segmento");
            Map(x => x.ParametroNatureza, "parametro_natureza");
        }
    }
}
