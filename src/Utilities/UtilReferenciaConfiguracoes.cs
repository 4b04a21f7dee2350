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
                var lst = repository.Where(x => x.Referencia.Year == UserHelpper.ReferenceYear).ToList();
                if (lst.Count <= 0)
                    return new ReferenciaConfigModel();
                var qtd = lst.Where(x => x.Parametro=="segmento_quantidade_maxima").Select(x => x.Valor).FirstOrDefault();
                    var ret = new ReferenciaConfigModel
                    {
                        DetalharRecursosUtilizados = ObterValorBooleano(lst, "detalhar_apoios_financeiros_outras_fontes"),
                        Segmento = new ReferenciaConfigSegmentoModel
                        {
                            UsarSegmentoPrincipal = ObterValorBooleano(lst, "segmento_principal"),
                            QuantidadeMaximaSegmentos = int.TryParse(qtd, out var qtdZ) ? qtdZ : 1
                        },
                        TextoLivre = new ReferenciaConfigTextoLivre
                        {
                            UsarResumoProjeto = ObterValorBooleano(lst, "resumo_projeto"),
                            UsarDescricaoProjeto = ObterValorBooleano(lst, "descricao_projeto"),
                            UsarObjetivoProjeto = ObterValorBooleano(lst, "objetivo_projeto"),
                            UsarJustificativaProjeto = ObterValorBooleano(lst, "justificativa_projeto"),
                            UsarObservacoesAdicionais = ObterValorBooleano(lst, "observacoes_adicionais"),
                            UsarPlanoGerenciamentoProposta = ObterValorBooleano(lst, "plano_gerenciamento_proposta"),
                            UsarAcessibilidadeProjeto = ObterValorBooleano(lst, "acessibilidade_projeto"),
                            UsarDemocratizacaoProjeto = ObterValorBooleano(lst, "democratizacao_projeto"),
                            UsarDesdobramentoProjeto = ObterValorBooleano(lst, "desdobramento_projeto")
                        }
                    };
                return ret;
            }
        }
        internal static bool ObterValorBooleano(IList<ReferenciaConfiguracoes> lst, string identify)=> lst.Where(x => x.Parametro == identify).Select(x => x.Valor).FirstOrDefault() == "true";
    }
}
