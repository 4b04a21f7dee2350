/*
 * Maps a Modalidade and its owned modules to fensator.modalidade.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;


namespace FENSATOR.DataAccess.Mappings
{
    public class ModalidadeMap : EntityMap<Modalidade>
    {
        public ModalidadeMap()
        {
            Schema("fensator");
            Table("modalidade");
            Map(x => x.Descricao, "descricao");
            // The modulo rows carry id_modalidade. AllDeleteOrphan deletes a module removed from
            // Modulos, and deletes every module when the modality is deleted.
            HasMany(x => x.Modulos).KeyColumn("id_modalidade").Cascade.AllDeleteOrphan();
        }
    }
}
