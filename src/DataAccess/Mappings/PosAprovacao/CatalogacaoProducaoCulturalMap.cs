/*
 * Maps CatalogacaoProducaoCultural to catalogacao_producao_cultural on top of the FileMap columns.
 * It adds Avaliado, Aceito, MotivoRecusa and Titulo, and a many-to-many link to FichaInscricao.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class CatalogacaoProducaoCulturalMap : FileMap<CatalogacaoProducaoCultural>
    {
        public CatalogacaoProducaoCulturalMap()
        {
            Schema("fensator");
            Table("catalogacao_producao_cultural");

            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            Map(x => x.Titulo, "titulo");

            // Links are stored in catalogacao_producao_cultural_ficha. With Cascade.None, the
            // FichaInscricao rows themselves are not saved or deleted along with the catalog
            // entry.
            HasManyToMany<FichaInscricao>(x => x.FichasVinculadas)
                .Schema("fensator")
                .Table("catalogacao_producao_cultural_ficha")
                .ParentKeyColumn("id_catalogacao_producao_cultural")
                .ChildKeyColumn("id_ficha_inscricao").Cascade.None();
        }
    }
}
