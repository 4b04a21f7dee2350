/*
 * Persists the central application-form entity: plain columns hold its text, dates, amounts and
 * flags, and the cascade setting on each association decides which related rows a save or delete
 * of the form also writes. References marked None and the two many-to-many sets are only linked by
 * key. References marked All follow the form through every operation. The one-to-many lists also
 * delete any row dropped from their collection. Records linked with None must therefore already be
 * persisted before the form is saved.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
	/// <summary>
	/// Maps an application form to fensator.ficha_inscricao, linking lookup records it only points to
	/// and the owned sub-forms and lists that are saved and deleted with it.
	/// </summary>
	public class FichaInscricaoMap : EntityNHMap<FichaInscricao>
	{
		public FichaInscricaoMap()
		{
			Schema("fensator");
			Table("ficha_inscricao");

			Map(x => x.Titulo, "titulo");

			// Length(int.MaxValue) lifts the string length limit for long free-text answers, and
			// every narrative field below repeats it; a new long-text property needs the same call
			// or it gets the default string length.
			Map(x => x.ResumoProjeto, "resumo_projeto").Length(int.MaxValue);
			Map(x => x.DescricaoProjeto, "descricao_projeto").Length(int.MaxValue);
			Map(x => x.ObjetivoProjeto, "objetivo_projeto").Length(int.MaxValue);
			Map(x => x.JustificativaProjeto, "justificativa_projeto").Length(int.MaxValue);

			// Property and column names differ here (plano_gerenciamento_proposta), so a rename on
			// either side must keep this pair in step; the same holds for
			// NomeProprietarioIntelectualProjeto below.
			Map(x => x.PlanoGerenciamento, "plano_gerenciamento_proposta").Length(int.MaxValue);
			Map(x => x.ObservacoesAdicionais, "observacoes_adicionais").Length(int.MaxValue);

			Map(x => x.DataInicio, "data_inicio");
			Map(x => x.DataFim, "data_fim");

			// Each amount has its own percentage column; nothing in this map links an amount to
			// its percentage or the fund figure to the other-sources figure.
			Map(x => x.RecursoSolicitadoFundo, "recurso_solicitado_fundo");
			Map(x => x.PercentualSolicitadoFundo, "percentual_solicitado_fundo");

			Map(x => x.RecursosOutrasFontes, "recursos_outras_fontes");
			Map(x => x.PercentualOutrasFontes, "percentual_outras_fontes");

			Map(x => x.Situacao, "situacao");
			Map(x => x.Usuario, "usuario");

			Map(x => x.InformacoesAdicionaisPublico, "informacoes_adicionais_publico").Length(int.MaxValue);

			// FichaFinalizada and DataFinalizacao are separate columns, and the map does not keep
			// them consistent with each other.
			Map(x => x.FichaFinalizada, "ficha_finalizada");
			Map(x => x.DataFinalizacao, "data_finalizacao");

			Map(x => x.ProponenteProprietarioIntelectualProjeto, "proponente_proprietario_intelectual_projeto");
			Map(x => x.NomeProprietarioIntelectualProjeto, "nome_proprietario_intelectual");
			Map(x => x.ProprietarioIntelecutalFuncionarioPublico, "proprietario_intelectual_funcionario_publico");
			Map(x => x.ProprietarioIntelectualParticipaOutrosProjetos, "proprietario_intelectual_participa_outros_projetos");
			Map(x => x.ProprietarioIntelectualProjetosParticipantes, "projetos_participantes_proprietario_intelectual").Length(int.MaxValue);

			Map(x => x.LocalVendaDistribuicaoProdutosProduzidos, "local_venda_distribuicao_produtos_produzidos").Length(int.MaxValue);

			Map(x => x.Aprovado, "aprovado");

			Map(x => x.SegmentoUnicoFicha, "segmento_unico_ficha");

			Map(x => x.AcessibilidadeProjeto, "acessibilidade_projeto").Length(int.MaxValue);
			Map(x => x.DemocratizacaoProjeto, "democratizacao_projeto").Length(int.MaxValue);
			Map(x => x.DesdobramentoProjeto, "desdobramento_projeto").Length(int.MaxValue);


			// With Cascade.None, saving the form writes only these seven foreign keys; the
			// referenced rows must already exist, and deleting the form leaves them in place.
			References(x => x.Modulo, "id_modulo").Cascade.None();
			References(x => x.Proponente, "id_proponente").Cascade.None();
			References(x => x.Habilitador, "id_habilitador").Cascade.None();
			References(x => x.SegmentoPrincipal, "id_segmento_principal").Cascade.None();
			References(x => x.NaturezaPrincipal, "id_natureza_principal").Cascade.None();
			References(x => x.Modalidade, "id_modalidade").Cascade.None();
			References(x => x.Edital, "id_edital").Cascade.None();
			// From here the references cascade all operations: on save each sub-record is saved
			// before the form so its key can fill the id_ column, and deleting the form deletes
			// them too, so one of these rows must not be shared by two forms.
			References(x => x.Habilitacao, "id_ficha_inscricao_habilitacao").Cascade.All();
			References(x => x.GeracaoRenda, "id_geracao_renda").Cascade.All();
			References(x => x.PlanoDivulgacao, "id_plano_divulgacao").Cascade.All();
			References(x => x.FormularioProjetoFormacao, "id_formulario_projeto_formacao").Cascade.All();
			References(x => x.Avaliacao, "id_ficha_inscricao_avaliacao").Cascade.All();
			References(x => x.DetalhamentoPrevisaoRecursosOutrasFontes, "id_detalhamento_previsao_recursos_outras_fontes").Cascade.All();
			References(x => x.Anexo, "id_anexo_ficha_inscricao").Cascade.All();
			References(x => x.DeclaracaoProprietarioIntelectual, "id_declaracao_proprietario_intelectual").Cascade.All();

			// NHibernate rewrites rows in segmento_ficha and natureza_ficha as these sets change,
			// but Cascade.None leaves the segment and nature rows themselves untouched, so they
			// must already exist.
			HasManyToMany(x => x.Segmentos).Schema("fensator").Table("segmento_ficha").ParentKeyColumn("id_ficha_inscricao").ChildKeyColumn("id_segmento").Cascade.None();
			HasManyToMany(x => x.Naturezas).Schema("fensator").Table("natureza_ficha").ParentKeyColumn("id_ficha_inscricao").ChildKeyColumn("id_natureza").Cascade.None();

			// AllDeleteOrphan saves and deletes children with the form, and an item removed from
			// the collection has its row deleted rather than left detached. Each list keys its own
			// child table by id_ficha_inscricao, which the child maps shown here do not map, so
			// that key is written from this side.
			HasMany(x => x.PrincipaisMetasProjeto).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.AtividadesEstrategiasDeAcao).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.QuadroResumoDistribuicaoComercializacao).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.FichaTecnicaEquipe).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.FichaTecnicaConvidados).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.ApoiosFinanceirosOutrasFontes).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.PlanilhaOrcamentaria).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.EstimativaReceita).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
			HasMany(x => x.Links).KeyColumn("id_ficha_inscricao").Cascade.AllDeleteOrphan();
		}
	}
}
