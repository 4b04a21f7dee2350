/*
 * Loads the configuration rows for the current user's reference year and maps them into a
 * ReferenciaConfigModel. Each flag comes from one named parameter through ObterValorBooleano, and
 * the segment limit is parsed from its own parameter.
 */
using FrameworkWebApi.DataAccess.NH;
using System.Collections.Generic;
using FENSATOR.Models.ReferenciaConfiguracoes;
using System.Linq;
using FENSATOR.Entities;

namespace FENSATOR.Utilities
{
    public static class UtilReferenciaConfiguracoes
    {
        public static ReferenciaConfigModel ObterConfiguracoes()
        {
            using (var repository = new EntityRepository<ReferenciaConfiguracoes>())
            {
                // Rows are filtered by year only, so every configuration row of that reference
                // year is loaded once and then searched in memory per parameter.
                var lst = repository.Where(x => x.Referencia.Year == UserHelpper.ReferenceYear).ToList();
                // With no rows for the year, a default model is returned without reading any
                // parameter.
                if (lst.Count <= 0)
                    return new ReferenciaConfigModel();
                // Only the first row with this parameter counts.
                var qtd = lst.Where(x => x.Parametro==ReferenciaConfigConstants.SEGMENTO_QUANTIDADE_MAXIMA).Select(x => x.Valor).FirstOrDefault();
                return new ReferenciaConfigModel
                {
                    DetalharRecursosUtilizados = ObterValorBooleano(lst, ReferenciaConfigConstants.DETALHAR_RECURSO_OUTRAS_FONTES),
                    Segmento = new ReferenciaConfigSegmentoModel
                    {
                        UsarSegmentoPrincipal = ObterValorBooleano(lst, ReferenciaConfigConstants.SEGMENTO_PRINCIPAL),
                        QuantidadeMaximaSegmentos = int.TryParse(qtd, out var quantidadeMaxima) ? quantidadeMaxima : 1
                    },
                    TextoLivre = new ReferenciaConfigTextoLivre
                    {
                        UsarResumoProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.RESUMO_PROJETO),
                        UsarDescricaoProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.DESCRICAO_PROJETO),
                        UsarObjetivoProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.OBJETIVO_PROJETO),
                        UsarJustificativaProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.JUSTIFICATIVA_PROJETO),
                        UsarObservacoesAdicionais = ObterValorBooleano(lst, ReferenciaConfigConstants.OBSERVACOES_ADICIONAIS),
                        UsarPlanoGerenciamentoProposta = ObterValorBooleano(lst, ReferenciaConfigConstants.PLANO_GERENCIAMENTO_PROPOSTA),
                        UsarAcessibilidadeProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.ACESSIBILIDADE_PROJETO),
                        UsarDemocratizacaoProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.DEMOCRATIZACAO_PROJETO),
                        UsarDesdobramentoProjeto = ObterValorBooleano(lst, ReferenciaConfigConstants.DESDOBRAMENTO_PROJETO)
                    }
                };
            }
        }
        /// <summary>
        /// Takes the value of the first row matching the parameter and returns true only when it
        /// equals VALUE_TRUE. A parameter with no row compares null against that constant.
        /// </summary>
        internal static bool ObterValorBooleano(IList<ReferenciaConfiguracoes> lst, string parametro)=> lst.Where(x => x.Parametro == parametro).Select(x => x.Valor).FirstOrDefault() == ReferenciaConfigConstants.VALUE_TRUE;
    }
}
