/*
 * Maps Alteracao to the alteracao table on top of the FileMap columns. It adds Avaliado, Aceito,
 * MotivoRecusa, Solicitacao and Titulo, a TipoAlteracao reference, and a many-to-many link to
 * FichaInscricao.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class AlteracaoMap : FileMap<Alteracao>
    {
        public AlteracaoMap()
        {
            Schema("fensator");
            Table("alteracao");

            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            Map(x => x.Solicitacao, "solicitacao");
            Map(x => x.Titulo, "titulo");
            References<TipoAlteracao>(x => x.Tipo, "id_tipo").Cascade.None();

            // The alteracao_ficha join table pairs id_alteracao with id_alteracao_inscricao.
            // Cascade.None means only join rows change when the set is edited, and linked
            // FichaInscricao rows are never saved or deleted with it.
            HasManyToMany<FichaInscricao>(x => x.FichasVinculadas)
                .Schema("fensator")
                .Table("alteracao_ficha")
                .ParentKeyColumn("id_alteracao")
                .ChildKeyColumn("id_alteracao_inscricao").Cascade.None();
        }
    }
}
