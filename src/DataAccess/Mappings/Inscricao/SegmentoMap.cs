using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using FENSATOR.Entities.Inscricao;
using FluentNHibernate;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Maps segments to fensator.segmento, with an optional reference to another row.
    /// </summary>
    public class SegmentoMap : EntityNHMap<Segmento>
    {
        public SegmentoMap()
        {
            Schema("fensator");
            Table("segmento");

            // Cascade.None means saving a segment never saves or updates the referenced entity.
            References(x => x.Referencia).Column("id_referencia").Cascade.None();

            Map(x => x.Descricao).Column("descricao");
            Map(x => x.SegmentoProprioFicha).Column("segmento_proprio_ficha");
        }
    }
}
