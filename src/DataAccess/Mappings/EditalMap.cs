/*
 * Maps Edital onto fensator.edital: a Referencia link, its descriptive and quota columns, and five
 * child collections that the edital owns.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;

namespace FENSATOR.DataAccess.Mappings
{
    public class EditalMap : EntityNHMap<Edital>
    {
        public EditalMap()
        {
            
                Schema("fensator");
            Table("edital");

            // Because of Cascade.None, saving an Edital only writes id_referencia, so the
            // Referencia must already be persisted.
            References(x => x.Referencia, "id_referencia").Cascade.None();

            Map(x => x.Descricao, "descricao");
            Map(x => x.MediaParaAprovacao, "media_para_aprovacao");
            Map(x => x.QtdDeProjetosDoInterior, "qtd_de_projetos_do_interior");
            Map(x => x.QtdDeProjetosDoProponentePorEdital, "qtd_de_projetos_do_proponente_por_edital");
            Map(x => x.QtdDeProjetosDoProponentePorModalidade, "qtd_de_projetos_do_proponente_por_modalidade");

            // Each collection here is keyed by id_edital in the child table and uses
            // AllDeleteOrphan. Saving or deleting an Edital therefore cascades to its children,
            // and removing a child from a collection deletes that child's row.
            HasMany(x => x.Fases)
                .KeyColumn("id_edital")
                .Cascade.AllDeleteOrphan();

            HasMany(x => x.Modalidades)
                .KeyColumn("id_edital")
                .Cascade.AllDeleteOrphan();

            HasMany(x => x.CriteriosAvaliacao).KeyColumn("id_edital").Cascade.AllDeleteOrphan();

            HasMany(x => x.PontuacoesAvaliacao).KeyColumn("id_edital").Cascade.AllDeleteOrphan();

            HasMany(x => x.AcoesPosteriores).KeyColumn("id_edital").Cascade.AllDeleteOrphan();
            
        }
    }
}
