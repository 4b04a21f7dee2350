/*
 * Maps Documentacao to documentacao on top of the FileMap columns. It adds Avaliado, Aceito and
 * MotivoRecusa, a TipoDocumento reference, and links to FichaInscricao through the
 * documentacao_ficha join table.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class DocumentacaoMap : FileMap<Documentacao>
    {
        public DocumentacaoMap()
        {
            Schema("fensator");
            Table("documentacao");

            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            // Cascade.None here and on the link set keeps the type and the linked forms from being
            // saved or deleted with the document.
            References<TipoDocumento>(x => x.Tipo, "id_tipo").Cascade.None();

            HasManyToMany<FichaInscricao>(x => x.FichasVinculadas)
                .Schema("fensator")
                .Table("documentacao_ficha")
                .ParentKeyColumn("id_documentacao")
                .ChildKeyColumn("id_ficha_inscricao").Cascade.None();
        }
    }
}
