/*
 * Maps PrestacaoContas to fensator.prestacao_contas on top of FileMap. It uses the same column set
 * as FormularioTrimestralMap and its own join table for linked forms.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;


namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class PrestacaoContasMap : FileMap<PrestacaoContas>
    {
        public PrestacaoContasMap()
        {
            Schema("fensator");
            Table("prestacao_contas");
            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            Map(x => x.Solicitacao, "solicitacao");
            Map(x => x.Titulo, "titulo");
            // id_prestacao_contas_inscricao holds the linked form's id. Cascade.None writes only
            // join rows, so the forms must already be persisted.
            HasManyToMany(x => x.FichasVinculadas).Schema("fensator").Table("prestacao_contas_ficha")
                .ParentKeyColumn("id_prestacao_contas")
                .ChildKeyColumn("id_prestacao_contas_inscricao").Cascade.None();
          }
    }
}
