/*
 * Maps FormularioTrimestral to fensator.formulario_trimestral on top of FileMap. It stores review
 * flags, a refusal reason, a request and a title, and links the entity many-to-many to forms.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;


namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class FormularioTrimestralMap : FileMap<FormularioTrimestral>
    {
        public FormularioTrimestralMap()
        {
            Schema("fensator");
            Table("formulario_trimestral");
            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            Map(x => x.Solicitacao, "solicitacao");
            Map(x => x.Titulo, "titulo");
            // The join table's second column, id_formulario_trimestral_inscricao, holds the linked
            // form's id. With Cascade.None, the forms must already exist.
            HasManyToMany(x => x.FichasVinculadas).Schema("fensator").Table("formulario_trimestral_ficha")
                .ParentKeyColumn("id_formulario_trimestral")
                .ChildKeyColumn("id_formulario_trimestral_inscricao").Cascade.None();
        }
    }
}
