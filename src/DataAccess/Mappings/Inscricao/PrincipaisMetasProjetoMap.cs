/*
 * Maps one row of the form's PrincipaisMetasProjeto list, holding quantity, period, place and
 * audience estimate; the parent saves it and deletes it when it is dropped from the collection.
 */
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Entities.Inscricao;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class PrincipaisMetasProjetoMap : EntityMap<PrincipaisMetasProjeto>
    {
        public PrincipaisMetasProjetoMap()
        {
            Schema("fensator");
            Table("principais_metas_projeto");
            Map(x => x.AtividadeProduto, "atividade_produto");
            Map(x => x.Quantidade, "quantidade");
            // Start and end dates are independent columns, and this map does not require the start
            // to come before the end.
            Map(x => x.DataInicio, "data_inicio");
            Map(x => x.DataFim, "data_fim");
            Map(x => x.MunicipioRealizacao, "municipio_realizacao");
            Map(x => x.UfRealizacao, "uf_realizacao");
            Map(x => x.EspacoCulturalRealizacao, "espaco_cultural_realizacao");
            Map(x => x.EstimativaPublico, "estimativa_publico");
        }
    }
}
