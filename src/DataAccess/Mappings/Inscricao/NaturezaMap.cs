using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Maps fensator."Natureza"; the capitalised table name must match the database's case rules.
    /// </summary>
    public class NaturezaMap : EntityNHMap<Natureza>
    {
        public NaturezaMap()
        {
            Schema("fensator");
            Table("Natureza");

            // Referencia points to a shared record, so Cascade.None leaves it untouched when a
            // nature is saved.
            References(x => x.Referencia, "id_referencia").Cascade.None();
            Map(x => x.Descricao, "descricao");
            Map(x => x.Formacao, "formacao");
        }
    }
}
