using FENSATOR.Entities;
using FENSATOR.Entities.Enums;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models;
using FENSATOR.Models.Inscricao;
using FENSATOR.Models.ReferenciaConfiguracoes;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using System;
using System.Linq;

namespace FENSATOR.Entities.Validators
{
    /// <summary>
    /// Validadtor de ficha de inscrição
    /// </summary>
    public class FichaInscricaoValidator : FrameworkWebApi.Entities.EntityValidator<FENSATOR.Entities.Inscricao.FichaInscricao>
    {
        private const String TAMANHO_MAXIMO_CAMPO_IDENTIFICADO = "O campo {0} tem o tamanho máximo permitido de: {1} caracteres.";
        private const String CAMPO_OBRIGATORIO_IDENTIFICADO = "O campo {0} é obrigatório.";

        private Int32[] ReferenciasPermitidas;
        private String usuarioLogado;
        private ReferenciaConfigModel configuracoes;

        /// <summary>
        /// Validações comuns ao inserir e editar ficha de inscrição
        /// </summary>
        protected override void CommonValidations(FrameworkWebApi.DataAccess.IEntityRepository<FENSATOR.Entities.Inscricao.FichaInscricao> repository)
        {
            #region Pré validações

            //Carregando configurações
            CarregarConfiguracoes();
            //Carregando usuario logado
            this.usuarioLogado = UserHelpper.UserName;

            #endregion

            //Validações de ficha de inscrição
            this.ValidarDadosIniciaisFichaInscricao(true);
            this.ValidarFichaInscricao(true);
            this.ValidarSegmentoFichaInscricao(true);
            this.ValidarNaturezaFichaInscricao(true);
            this.ValidarPrincipaisMetasProjeto(true);
            this.ValidarAtividadesEstrategicasAcao(true);
            this.ValidarQuadroResumoDistribuicaoComercializacao(true);
            this.ValidarFichaTecnicaEquipe(true);
            this.ValidarFichaTecnicaConvidados(true);
            this.ValidarQuadroResumoPecasDivulgacaoInsercaoCreditoFca(true);
            this.ValidarApoiosFinanceirosOutrasFontes(true);
            this.ValidarGeracaoRenda(true);
            this.ValidarPlanilhaOrcamentaria(true);
            this.ValidarPlanoDivulgacao(true);
            this.ValidarAvaliacaoFicha(true);
            this.ValidarSomaTotalAnexosFichaTecnica(true);
            this.ValideAnexo(true);
            this.ValideTamanhoDeArquivosAnexados();
        }

        /// <summary>
        /// Validações de ficha de inscrição para salvar parcial.
        /// </summary>
        /// <param name="fichaInscricao">Ficha de inscrição para avaliar</param>
        public void ValidacoesSalvar(FENSATOR.Entities.Inscricao.FichaInscricao fichaInscricao)
        {
            #region Pré validações

            //Carregando configurações
            CarregarConfiguracoes();

            //Setando a ficha de inscrição que será avaliada
            this._entity = fichaInscricao;
            //Carregando usuario logado
            this.usuarioLogado = UserHelpper.UserName;

            #endregion

            //Validações de ficha de inscrição
            this.ValidarDadosIniciaisFichaInscricao(false);
            this.ValidarFichaInscricao(false);
            this.ValidarSegmentoFichaInscricao(false);
            this.ValidarNaturezaFichaInscricao(false);
            this.ValidarPrincipaisMetasProjeto(false);
            this.ValidarAtividadesEstrategicasAcao(false);
            this.ValidarQuadroResumoDistribuicaoComercializacao(false);
            this.ValidarFichaTecnicaEquipe(false);
            this.ValidarFichaTecnicaConvidados(false);
            this.ValidarQuadroResumoPecasDivulgacaoInsercaoCreditoFca(false);
            this.ValidarApoiosFinanceirosOutrasFontes(false);
            this.ValidarGeracaoRenda(false);
            this.ValidarPlanilhaOrcamentaria(false);
            this.ValidarPlanoDivulgacao(false);
            // The partial save does not run the evaluation-criteria checks that the full
            // validation runs.
            this.ValidarSomaTotalAnexosFichaTecnica(false);
            this.ValideAnexo(false);
            this.ValideTamanhoDeArquivosAnexados();
            // All checks add their messages first. Validate then runs once so that every message
            // is gathered.
            this.ValidationsContainer.Validate();
        }

        /// <summary>
        /// Validações de ficha de inscrição para classifica.
        /// </summary>
        /// <param name="fichaInscricao">Ficha de inscrição para avaliar</param>
        public void ValidarClassificarFicha(FENSATOR.Entities.Inscricao.FichaInscricao fichaInscricao)
        {
            #region Pré validações

            //Carregando configurações
            CarregarConfiguracoes();

            //Setando a ficha de inscrição que será avaliada
            this._entity = fichaInscricao;
            //Carregando usuario logado
            this.usuarioLogado = UserHelpper.UserName;

            #endregion

            //Validações de ficha de inscrição
            this.ValidarClassificarFicha();

            this.ValidationsContainer.Validate();

        }

        #region Classificar ficha

        /// <summary>
        /// Validar classificar ficha com os dados que precisam estar na ficha
        /// </summary>
        private void ValidarClassificarFicha()
        {
            // A form may be ranked only if it is qualified.
            this.PropertyIsValid("Habilitação", x => x.Habilitacao != null && x.Habilitacao.Habilitado, "Não é permitido classificar uma ficha não habilitada");
            // A form may be ranked only if its evaluation is marked as classified and its final
            // score reaches the call's approval average. A score equal to the average is accepted.
            this.PropertyIsValid("Avaliação", x => x.Avaliacao != null && x.Avaliacao.Classificado && x.Avaliacao.NotaFinal >= x.Edital.MediaParaAprovacao, "Não é permitido classificar uma ficha que não esteja classificada");
        }

        #endregion

        #region Validações da ficha de inscrição

        /// <summary>
        /// Validações dos dados iniciais da ficha de inscrição
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarDadosIniciaisFichaInscricao(Boolean validacaoCompleta = true)
        {
            //título da ficha de inscrição obrigatório
            if (PropertyIsValid(nameof(FichaInscricao.Titulo), x => !String.IsNullOrWhiteSpace(x.Titulo), "O título da ficha de inscrição é obrigatório."))
            {
                //título não poe ter mais que 150 caracteres
                PropertyIsValid(nameof(FichaInscricao.Titulo), x => x.Titulo.Length <= 150, String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "título da ficha de inscrição", 150));
            }

            //Validação ficha - Módulo em branco
            if (PropertyIsValid(nameof(FichaInscricao.Modulo), x => x.Modulo != null, "O módulo da ficha é obrigatório."))
            {
                //Validações ficha - Edital em branco
                if (PropertyIsValid(nameof(FichaInscricao.Edital), x => x.Edital != null, "O edital da ficha é obrigatório."))
                {
                    // This looks up the call that owns the chosen module through its modalities,
                    // not through the call set on the form. The next check then compares the two,
                    // so a module from a different call is reported as a conflict.
                    var edital = new EntityRepositoryBase<Edital>().FirstOrDefault(x => x.Modalidades.Any(md => md.Modulos.Any(d => d.Id == this._entity.Modulo.Id)));
                    var codigoEditalModulo = edital.Id;

                    // The allowed years are the call's reference year and the two after it. A call
                    // with reference 2024 gives 2024, 2025 and 2026. The checks on project dates,
                    // goal dates and end dates read this array later, so this method must run
                    // before them. With no module or call the array stays null and those year
                    // checks are skipped.
                    this.ReferenciasPermitidas = new Int32[] { edital.Referencia.Year, edital.Referencia.Year + 1, edital.Referencia.Year + 2 };

                    //Edital e ano do módulo são iguais
                    this.PropertyIsValid<Edital>(x => x.Edital, x => x.Edital.Id == codigoEditalModulo, "Existe um conflito entre o módulo e o edital selecionado.");

                    if (this._entity.Proponente != null) {
                        // The form's own Id is left out of the count, so editing a saved form does
                        // not count against its own limit. The check fails once the other forms
                        // reach the limit. With a limit of 2, a proponent who already has two
                        // other forms on this call is refused a third.
                        var quantidadeEncontradas = new EntityRepositoryBase<FichaInscricao>()
                            .Count(x => 
                            x.Edital.Id == edital.Id
                            && x.Proponente.Id == this._entity.Proponente.Id
                            && x.Id != this._entity.Id);

                        // The comparison is >=, because the form being validated would be one more
                        // on top of the count.
                        if(quantidadeEncontradas >= edital.QtdDeProjetosDoProponentePorEdital) {
                            this.AddValidation(nameof(edital), $"Para o Edital: {edital.Descricao}, o máximo de projetos por proponente permitido é de: {edital.QtdDeProjetosDoProponentePorEdital}");
                        }
                    }

                    //Valida modalidade
                    if (PropertyIsValid(nameof(FichaInscricao.Modalidade), x => x.Modalidade != null, "A modalidade da ficha é obrigatória."))
                    {
                        //Modalidade e ano do módulo são iguais
                        Boolean existe = new EntityRepositoryBase<Edital>().Any(x => x.Id == codigoEditalModulo && x.Modalidades.Any(md => md.Id == this._entity.Modalidade.Id));
                        if (!existe)
                        {
                            this.AddValidation(nameof(FichaInscricao.Modalidade), "Existe um conflito entre a modalidade e o edital selecionado.");
                        }

                        if(this._entity.Proponente != null) {
                            // This applies the same limit rule as above, but per modality. Only
                            // the proponent's other forms in this call with the same modality are
                            // counted, and the form being edited is again left out.
                            var quantidadeEncontradas = new EntityRepositoryBase<FichaInscricao>()
                            .Where(x =>
                            x.Edital.Id == edital.Id
                            && x.Proponente.Id == this._entity.Proponente.Id
                            && x.Modalidade.Id == this._entity.Modalidade.Id
                            && x.Id != this._entity.Id)
                            .ToList();

                            if(quantidadeEncontradas.Count >= edital.QtdDeProjetosDoProponentePorModalidade) {
                                this.AddValidation(nameof(edital), $"Para o edital '{edital.Descricao}' são permitidos somente {edital.QtdDeProjetosDoProponentePorModalidade} projeto(s) do proponente por modalidade (modalidade selecionada '{this._entity.Modalidade.Descricao}').");
                            }
                        }


                    }

                    //Valida se a ficha está em período de inscrição
                    this.PropertyIsValid<Edital>(x => x.Edital, x => x.Edital.FaseCorrente != null && x.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Inscricao.CodigoTipo, "O Edital selecionado não está em período de inscrição.");
                }
            }

            //Validação ficha - Proponente em branco
            if (PropertyIsValid(nameof(FichaInscricao.Proponente), x => x.Proponente != null, "O proponente da ficha de inscrição não foi informado ou não está cadastrado."))
            {
                //Validção ficha - usuário não é o mesmo logado
                this.PropertyIsValid(nameof(FichaInscricao.Proponente), x => x.Proponente.Usuario == this.usuarioLogado, "O usuário logado não tem permissão para editar esta ficha.");
            }

            //Inscrição finalizada (Enviada)
            this.PropertyIsValid(nameof(FichaInscricao.FichaFinalizada), x => x.FichaFinalizada == false, "Ficha de inscrição marcada como 'Enviada' e não pode mais ser editada.");

            // Passo 1
            if (!this._entity.ProponenteProprietarioIntelectualProjeto)
            {
                //Nome do proprietário obrigatório caso ficha.ProponenteProprietarioIntelectualProjeto = false
                if(PropertyIsValid(nameof(FichaInscricao.NomeProprietarioIntelectualProjeto),  x => x.NomeProprietarioIntelectualProjeto != null, "O nome do proprietário intelectual do projeto é obrigatório."))
                {
                    //Tamanho do nome do proprietario não pode ser ultrapassado
                    this.PropertyIsValid(nameof(FichaInscricao.NomeProprietarioIntelectualProjeto), x => x.NomeProprietarioIntelectualProjeto.Length <= 250,
                                         String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "nome do proprietário intelectual do projeto", 250));
                }

                //Funcionario público obrigatório caso ficha.ProponenteProprietarioIntelectualProjeto = false
                if (PropertyIsValid(nameof(FichaInscricao.ProprietarioIntelecutalFuncionarioPublico), x => x.ProprietarioIntelecutalFuncionarioPublico != null, "É necessário informar se o proprietário intelectual do projeto é ou não funcionário público."))
                {
                    //Caso o campo Funcionario publico seja false, obrigar o Arquivo da Declaracao do Proprietário do Projeto
                    if (!this._entity.ProprietarioIntelecutalFuncionarioPublico.Value)
                    {
                        // The declaration is required only when the owner is not a public servant.
                        if (PropertyIsValid(nameof(FichaInscricao.DeclaracaoProprietarioIntelectual), x => x.DeclaracaoProprietarioIntelectual != null, "A declaração de não funcionário público do proprietário intelectual do projeto é obrigatória."))
                        {
                            //Caso o ponteiro para o binario seja distinto de null, o arquivo existe.. se o binario for zero.. o arquivo está vazio e, deverá ser barrado
                            this.PropertyIsValid(nameof(FichaInscricao.DeclaracaoProprietarioIntelectual), x => x.DeclaracaoProprietarioIntelectual.Conteudo != null && x.DeclaracaoProprietarioIntelectual.Conteudo.Length > 0, "O arquivo da declaração de não funcionário público do proprietário intelectual do projeto é obrigatório.");
                        }
                    }
                }

                //Proprietário intelectual participa de outro projeto obrigatório caso ficha.ProponenteProprietarioIntelectualProjeto = false
                if (PropertyIsValid(nameof(FichaInscricao.ProprietarioIntelectualParticipaOutrosProjetos), x => x.ProprietarioIntelectualParticipaOutrosProjetos != null, "É necessário informar se o proprietário intelectual do projeto participa ou não outro projeto."))
                {
                    //Caso participe de outros projetos, obrigar a definição do outro projeto
                    if (this._entity.ProprietarioIntelectualParticipaOutrosProjetos.Value)
                    {
                        // Other projects must be described only when the owner takes part in them.
                        this.PropertyIsValid(nameof(FichaInscricao.ProprietarioIntelectualProjetosParticipantes), x => !String.IsNullOrWhiteSpace(x.ProprietarioIntelectualProjetosParticipantes), "A informação de outro projeto inscrito do proprietário intelectual do projeto é obrigatória.");
                    }
                }
            }
        }

        /// <summary>
        /// Validações de datas, recursos e descrição do projeto da ficha de inscrição
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarFichaInscricao(Boolean validacaoCompleta = true)
        {
            // Passo 2

            //Data de início obrigatória
            if (validacaoCompleta || (!validacaoCompleta && this._entity.DataInicio != null))
            {
                //Data de início do projeto
                if (PropertyIsValid(nameof(FichaInscricao.DataInicio), x => x.DataInicio != null, "A data de início do projeto é obrigatório.") && this.ReferenciasPermitidas != null)
                {
                    //Data de início não pode ser um ano diferente do ano de referência específico do módulo (nem do ano do edital)
                    this.PropertyIsValid(nameof(FichaInscricao.DataInicio), x => this.ReferenciasPermitidas.Take(2).Any(d => d == x.DataInicio.Value.Year),
                        String.Format("O ano de início do projeto deve estar entre: {0}.", String.Join(", ", this.ReferenciasPermitidas.Take(2))));
                }

                //A data de início não pode ser menor do que a 'data mínima' das atividades/estratégias de ação informada na planilha
                //quando houver registros
                if (this._entity.AtividadesEstrategiasDeAcao != null && this._entity.AtividadesEstrategiasDeAcao.Count > 0)
                {
                    // An activity with no start date is sorted as DateTime.MinValue, so it comes
                    // first. Its null is then compared with the project start, and the two match
                    // only if the project start is also empty.
                    var atividadeMinima = this._entity.AtividadesEstrategiasDeAcao.OrderBy(p => p.DataInicio ?? DateTime.MinValue).First();
                    if (atividadeMinima.DataInicio != this._entity.DataInicio)
                    {
                        // The project start must equal the earliest activity start exactly, not
                        // just fall on or before it.
                        this.AddValidation("_entity", "A data de início do projeto não corresponde à menor data informada na planilha de atividades estratégicas de ação.");
                    }
                }
            }

            //Data fim do projeto obrigatória
            if (validacaoCompleta || (!validacaoCompleta && this._entity.DataFim != null))
            {
                //Data fim do projeto
                PropertyIsValid(nameof(FichaInscricao.DataFim), x => x.DataFim != null, "A data fim do projeto é obrigatório.");

                //A data fim não pode ser maior do que a 'data máxima' das atividades/estratégias de ação informada na planilha
                //quando houver registros
                if (this._entity.AtividadesEstrategiasDeAcao != null && this._entity.AtividadesEstrategiasDeAcao.Count > 0)
                {
                    // An activity with no end date is sorted as DateTime.MaxValue, so it comes
                    // last. Its null is then compared with the project end; when both are empty the
                    // year check is skipped, as the required rule above reports the missing end.
                    var atividadeMaxima = this._entity.AtividadesEstrategiasDeAcao.OrderBy(p => p.DataFim ?? DateTime.MaxValue).Last();
                    if (atividadeMaxima.DataFim != this._entity.DataFim)
                    {
                        // The project end must equal the latest activity end exactly.
                        this.AddValidation("_entity", "A data de fim do projeto não corresponde à maior data informada na planilha de atividades estratégicas de ação.");
                    }
                    else if (this._entity.DataFim != null && this.ReferenciasPermitidas != null)
                    {
                        //Validações de data fim do projeto
                        this.PropertyIsValid(nameof(FichaInscricao.DataFim), x => this.ReferenciasPermitidas.Any(d => d == x.DataFim.Value.Year),
                            String.Format("O ano da data fim do projeto precisa estar entre: {0}.", String.Join(", ", this.ReferenciasPermitidas)));
                    }
                }
            }

            //Valor de outras fontes obrigatório
            if (this._entity.RecursosOutrasFontes > 0)
            {
                // These rules apply only when an amount from other sources is given. A zero or
                // negative amount skips the percentage and detail checks.
                this.PropertyIsValid(nameof(FichaInscricao.PercentualOutrasFontes), x => x.PercentualOutrasFontes > 0, "O Percentual de outras fontes de recurso é obrigatório.");

                //Se recursoOutrasFontes for inserida a fonte e o valor precisarão ser preenchidas
                this.PropertyIsValid(nameof(FichaInscricao.RecursosOutrasFontes), x => x.DetalhamentoPrevisaoRecursosOutrasFontes != null && (x.DetalhamentoPrevisaoRecursosOutrasFontes.RecursosPropriosProponente > 0 || x.DetalhamentoPrevisaoRecursosOutrasFontes.ReceitaPrevista > 0 || x.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora > 0),
                                 "Ao indicar recurso de outras fontes, é necessário informar o quadro de detalhamento da previsão de recursos de outras fontes.");

                // The supporting source's amount and name must be given together. This line covers
                // an amount given without a name.
                if (this._entity.DetalhamentoPrevisaoRecursosOutrasFontes != null && this._entity.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora > 0 && String.IsNullOrEmpty(this._entity.DetalhamentoPrevisaoRecursosOutrasFontes.OutraFonteApoiadora))
                {
                    this.AddValidation(nameof(FichaInscricao.RecursosOutrasFontes), "Ao informar no quadro de detalhamento da previsão de recursos de outras fontes o campo de 'Recurso outra fonte apoiadora (R$)' é necesário informar também o campo 'Outra fonte apoiadora.'");
                }

                // This line covers the opposite case, a name given while the amount is zero or
                // less.
                if (this._entity.DetalhamentoPrevisaoRecursosOutrasFontes != null && this._entity.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora <= 0 && !String.IsNullOrEmpty(this._entity.DetalhamentoPrevisaoRecursosOutrasFontes.OutraFonteApoiadora))
                {
                    this.AddValidation(nameof(FichaInscricao.RecursosOutrasFontes), "Ao informar no quadro de detalhamento da previsão de recursos de outras fontes o campo de 'Outra fonte apoiadora' é necesário informar também o campo 'Recurso outra fonte apoiadora (R$).'");
                }
            }

            //Passo 5
            if (validacaoCompleta)
            {
                //Segmento principal quando a configuração não utiliza o segmento principal
                if (!this.configuracoes.Segmento.UsarSegmentoPrincipal)
                {
                    // With no main segment configured, the main-segment checks run here too. They
                    // are also reached through ValidarSegmentoFichaInscricao, which picks its path
                    // from the same setting.
                    ValidarSegmentoFichaInscricaoSemSegmentoPrincipal(true);
                }

                //validação dos campos de descrição do projeto
                if (this.configuracoes.TextoLivre.UsarResumoProjeto)
                {
                    this.PropertyIsValid(nameof(FichaInscricao.ResumoProjeto), x => !String.IsNullOrWhiteSpace(x.ResumoProjeto), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "resumo do projeto"));
                }
                if (this.configuracoes.TextoLivre.UsarDescricaoProjeto)
                {
                    this.PropertyIsValid(nameof(FichaInscricao.DescricaoProjeto), x => !String.IsNullOrWhiteSpace(x.DescricaoProjeto), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "descrição do projeto"));
                }
                if (this.configuracoes.TextoLivre.UsarObjetivoProjeto)
                {
                    this.PropertyIsValid(nameof(FichaInscricao.ObjetivoProjeto), x => !String.IsNullOrWhiteSpace(x.ObjetivoProjeto), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "objetivos do projeto"));
                }
                if (this.configuracoes.TextoLivre.UsarJustificativaProjeto)
                {
                    this.PropertyIsValid(nameof(FichaInscricao.JustificativaProjeto), x => !String.IsNullOrWhiteSpace(x.JustificativaProjeto), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "justificativa do projeto"));
                }
                this.PropertyIsValid(nameof(FichaInscricao.PlanoGerenciamento), x => !String.IsNullOrWhiteSpace(x.PlanoGerenciamento), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "plano de gerenciamento do projeto"));
                //Valor do fundo
                this.PropertyIsValid(nameof(FichaInscricao.RecursoSolicitadoFundo), x => x.RecursoSolicitadoFundo > 0, "O valor do recurso solicitado para o fundo deve ser maior que 0 (zero).");
                //Percentual do fundo
                this.PropertyIsValid(nameof(FichaInscricao.PercentualSolicitadoFundo), x => x.PercentualSolicitadoFundo > 0, "O percentual do recurso solicitado para o fundo deve ser maior que 0 (zero).");

                //Valida se uma natureza principal foi definida para o projeto
                this.PropertyIsValid(nameof(FichaInscricao.NaturezaPrincipal), x => x.NaturezaPrincipal != null, "É necessário definir 1 (uma) natureza como principal para a ficha.");

                //Valida recursos solicitados ao fundo igual ao valor do modulo
                if (this.PropertyIsValid(nameof(FichaInscricao.RecursoSolicitadoFundo), x => x.RecursoSolicitadoFundo != null, String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "recursos solicitados ao Fundo de Arte e Cultura")))
                {
                    // The amount asked of the fund must equal the module's prize value exactly.
                    // This check is nested so that it runs only after the null check on the line
                    // above has passed.
                    this.PropertyIsValid(nameof(FichaInscricao.RecursoSolicitadoFundo), x => x.RecursoSolicitadoFundo == x.Modulo.Valor, "Recursos solicitados ao Fundo de Arte e Cultura deve ser igual ao valor do prêmio.");
                }

                // The training form is required only when at least one of the chosen natures is
                // marked as training.
                if (this._entity.Naturezas.FirstOrDefault(x => x.Formacao) != null)
                {
                    // Only the type needs a value. The form object must exist for either check to
                    // pass.
                    this.PropertyIsValid(nameof(FENSATOR.Entities.Inscricao.FichaInscricao.FormularioProjetoFormacao), x => x.FormularioProjetoFormacao != null && x.FormularioProjetoFormacao.Tipo.HasValue,
                        "O tipo no formulário de formação é obrigatório para projetos com natureza 'formação'");

                    // Either the project name or the course/workshop name is enough.
                    this.PropertyIsValid(nameof(FENSATOR.Entities.Inscricao.FichaInscricao.FormularioProjetoFormacao), 
                        x => x.FormularioProjetoFormacao != null && (!String.IsNullOrWhiteSpace(x.FormularioProjetoFormacao.NomeProjeto) || !String.IsNullOrWhiteSpace(x.FormularioProjetoFormacao.NomeCursoOficina)),
                        "É preciso informar o nome do projeto ou o nome do curso / oficina no formulário de formação");
                }

            }
        }

        /// <summary>
        /// Validações dos dos segmentos da ficha (utiliza lógicas diferentes dependendo da confiração do momento).
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarSegmentoFichaInscricao(Boolean validacaoCompleta = true)
        {
            // The settings decide which segment rules apply. When a main segment is used, only the
            // count of segments is checked. Otherwise the main segment and its description are
            // checked.
            if (this.configuracoes.Segmento.UsarSegmentoPrincipal)
            {
                ValidarSegmentoFichaInscricaoUsandoSegmentoPrincipal(validacaoCompleta);
            }
            else
            {
                ValidarSegmentoFichaInscricaoSemSegmentoPrincipal(validacaoCompleta);
            }
        }

        /// <summary>
        /// Validações dos dos segmentos da ficha
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarSegmentoFichaInscricaoUsandoSegmentoPrincipal(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas os segmentos se houverem na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.Segmentos != null && this._entity.Segmentos.Count > 0))
            {
                //Segmentos da ficha obrigatórios
                if (this.PropertyIsValid(nameof(FichaInscricao.Segmentos), x => x.Segmentos.Count > 0, "É necessário informar o(s) segmento(s) do projeto."))
                {
                    //Quantidade máxima de segmentos por ficha
                    this.PropertyIsValid(nameof(FichaInscricao.Segmentos), x => x.Segmentos.Count >= 1 && x.Segmentos.Count <= this.configuracoes.Segmento.QuantidadeMaximaSegmentos,
                        String.Format("É preciso informar entre 1 (um) e {0} (cinco) segmentos para a ficha.", this.configuracoes.Segmento.QuantidadeMaximaSegmentos));
                }
            }
        }

        /// <summary>
        /// Validações dos dos segmentos da ficha, porém sem a interferência das confiurações do segmento principal
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarSegmentoFichaInscricaoSemSegmentoPrincipal(Boolean validacaoCompleta = true)
        {
            // This check runs even during a partial save, because the flag passed in is not read
            // here.
            this.PropertyIsValid(nameof(FichaInscricao.SegmentoPrincipal), x => x.SegmentoPrincipal != null, "É necessário definir 1 (um) segmento como principal para a ficha.");

            if (this._entity.SegmentoPrincipal != null)
            {
                //Campo de descrição se o segmento principal é o próprio segmento
                if (this._entity.SegmentoPrincipal.SegmentoProprioFicha)
                {
                    this.PropertyIsValid(nameof(FichaInscricao.SegmentoPrincipal), x => !String.IsNullOrWhiteSpace(x.SegmentoUnicoFicha), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "Descrição do segmento"));
                }
            }
        }

        /// <summary>
        /// Validações das naturezas da ficha
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarNaturezaFichaInscricao(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas as naturezas se houverem na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.Naturezas != null && this._entity.Naturezas.Count > 0))
            {
                //Naturezas da ficha obrigatórios
                if (this.PropertyIsValid(nameof(FichaInscricao.Naturezas), x => x.Naturezas.Count > 0, "É necessário informar a(s) natureza(s) do projeto."))
                {
                    //Quantidade máxima de 5 (CINCO) naturezas por ficha
                    this.PropertyIsValid(nameof(FichaInscricao.Naturezas), x => x.Naturezas.Count >= 1 && x.Naturezas.Count <= 5, "É preciso informar entre 1 (um) e 5 (cinco) naturezas para a ficha.");
                }
            }
        }

        /// <summary>
        /// Validações das metas do projeto (364-14)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarPrincipaisMetasProjeto(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas as metas se houverem na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.PrincipaisMetasProjeto != null && this._entity.PrincipaisMetasProjeto.Count > 0))
            {
                //Principais metas a atingir:  obrigatótia
                if (this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => x.PrincipaisMetasProjeto.Count() > 0, "Principais metas a atingir é obrigatório."))
                {
                    //Principais metas a atingir: atividade/produto obrigatório
                    if (this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => String.IsNullOrWhiteSpace(f.AtividadeProduto)), "Atividade / produto de principais metas a atingir é obrigatório."))
                    {
                        //Principais metas a atingir: tamanho do campo atividade/produto
                        this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.AtividadeProduto.Length > 150), "Em principais metas do projeto: a atividade do produto deve ter no máximo 150 caracteres.");
                    }

                    //Principais metas a atingir: Quantidade obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.Quantidade <= 0), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "quantidade dos itens das principais metas a atingir"));
                    //Principais metas a atingir: Data de inicio obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.DataInicio == DateTime.MinValue || !f.DataInicio.HasValue), "Existe um ou mais ítens das principais metas a atingir cujo a data de início está inválida ou não foi informada.") && this.ReferenciasPermitidas != null)
                    {
                        // A goal start may fall in any of the three allowed years, unlike the
                        // project start, which is limited to the first two.
                        PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => x.PrincipaisMetasProjeto.All(f => this.ReferenciasPermitidas.Any(r => r == f.DataInicio.Value.Year)),
                                        String.Format("Data de início dos itens das principais metas a atingir devem inicar no intervalo dos seguintes anos: {0}.", String.Join(", ", this.ReferenciasPermitidas)));
                    }
                    //Principais metas a atingir: Data de fim obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.DataFim == DateTime.MinValue || !f.DataFim.HasValue), "Existe um ou mais ítens das principais metas a atingir cujo a data de fim está inválida ou não foi informada.");
                    //Principais metas a atingir: Município de realização obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => String.IsNullOrWhiteSpace(f.MunicipioRealizacao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "município realizado dos itens das principais metas a atingir"));
                    //Principais metas a atingir: Tamanho do campo município de realização
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.MunicipioRealizacao.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "município realizado dos itens das principais metas a atingir", 100));
                    //Principais metas a atingir: UF da Realização obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => String.IsNullOrWhiteSpace(f.UfRealizacao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "UF da realização dos itens das principais metas a atingir"));
                    //Principais metas a atingir: Tamanho do campo UF de realização
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.UfRealizacao.Length > 2), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "UF da realização dos itens das principais metas a atingir", 2));
                    //Principais metas a atingir: Espaço cultural de realização obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => String.IsNullOrWhiteSpace(f.EspacoCulturalRealizacao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "espaço cultural realizado dos itens das principais metas a atingir"));
                    //Tamanho do campo espaço cultural de realização
                    this.PropertyIsValid(nameof(FichaInscricao.PrincipaisMetasProjeto), x => !x.PrincipaisMetasProjeto.Any(f => f.EspacoCulturalRealizacao.Length > 150), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "espaço cultural realizado dos itens das principais metas a atingir", 150));
                }
            }
        }

        /// <summary>
        /// Validações das atividades estrátegicas de ações (364-15)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarAtividadesEstrategicasAcao(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas as atividades se houverem na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.AtividadesEstrategiasDeAcao != null && this._entity.AtividadesEstrategiasDeAcao.Count > 0))
            {
                //Atividades estratégicas de ação da ficha obrigatórios
                if (this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => x.AtividadesEstrategiasDeAcao.Count() > 0, "O preenchimento das descrições das atividades e estratégias de ação é obrigatório."))
                {
                    //planilha de Atividades estratégicas de ação: descrição da atividade/estratégia obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => !x.AtividadesEstrategiasDeAcao.Any(f => String.IsNullOrWhiteSpace(f.DescricaoAtividade)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "10. descrição das atividades e estratégias de ação"));
                    //planilha de Atividades estratégicas de ação: tamanho do campo descrição da atividade/estratégia
                    this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => !x.AtividadesEstrategiasDeAcao.Any(f => f.DescricaoAtividade.Length > 150), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "10. descrição das atividades e estratégias de ação", 150));
                    //Atividades estratégicas de ação: Data de inicio obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => !x.AtividadesEstrategiasDeAcao.Any(f => f.DataInicio == DateTime.MinValue || !f.DataInicio.HasValue), "Existe um ou mais ítens das atividades e estratégias de ação cujo a data de início está inválida ou não foi informada");
                    //Atividades estratégicas de ação: Data de fim obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => !x.AtividadesEstrategiasDeAcao.Any(f => f.DataFim == DateTime.MinValue || !f.DataFim.HasValue), "Existe um ou mais ítens das atividades e estratégias de ação cujo a data de fim está inválida ou não foi informada");
                    //Atividades estratégicas de ação: Data de fim não pode ser menor que início
                    this.PropertyIsValid(nameof(FichaInscricao.AtividadesEstrategiasDeAcao), x => !x.AtividadesEstrategiasDeAcao.Any(f => f.DataFim < f.DataInicio), "Em atividades e estratégias de ação existe um ou mais ítens com a data de fim maior que a data de início.");
                }
            }
        }

        /// <summary>
        /// Validações do quadro resumo da distribuição (364-16)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarQuadroResumoDistribuicaoComercializacao(Boolean validacaoCompleta = true)
        {
            // An empty distribution table is accepted even in a full validation. Its rows are
            // checked only when there are some.
            if (validacaoCompleta || (!validacaoCompleta && this._entity.QuadroResumoDistribuicaoComercializacao != null && this._entity.QuadroResumoDistribuicaoComercializacao.Count > 0))
            {
                // This inner test repeats the presence check, so a full validation with an empty
                // or null table adds no message.
                if (this._entity.QuadroResumoDistribuicaoComercializacao != null && this._entity.QuadroResumoDistribuicaoComercializacao.Count > 0)
                {
                    //quadro de alocação: nome do evento/produto cultural obrigatório
                    this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoDistribuicaoComercializacao), x => !x.QuadroResumoDistribuicaoComercializacao.Any(f => String.IsNullOrWhiteSpace(f.Descricao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "nome do evento / produto do quadro de distribuição / comercialização de produtos culturais"));
                    //quadro de alocação: nome do evento/produto deve respeitar o tamanho do campo
                    this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoDistribuicaoComercializacao), x => !x.QuadroResumoDistribuicaoComercializacao.Any(f => f.Descricao.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "nome do evento / produto do quadro de distribuição / comercialização de produtos culturais", 100));
                    //quadro de alocação: total obrigatório
                    this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoDistribuicaoComercializacao), x => !x.QuadroResumoDistribuicaoComercializacao.Any(f => f.Total <= 0), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "total de ingressos / exemplares do quadro de distribuição / comercialização de produtos culturais"));
                }
            }
        }

        /// <summary>
        /// Validações da ficha técnica da equipe (364-17)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarFichaTecnicaEquipe(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas se houver na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.FichaTecnicaEquipe != null && this._entity.FichaTecnicaEquipe.Count > 0))
            {
                //Ficha técnica da equipe obrigatória
                if (this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => x.FichaTecnicaEquipe.Count > 0, "A ficha técnica da equipe é obrigatória."))
                {
                    //A ficha técnica da equipe: profissional obrigatório
                    if (this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(f => String.IsNullOrWhiteSpace(f.Nome)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "nome do profissional na ficha técnica da equipe")))
                    {
                        //A ficha técnica da equipe: profissional não pode ultrapassar 100 caracteres
                        this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(f => f.Nome.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "nome do profissional na ficha técnica da equipe", 100));
                    }
                    //A ficha técnica da equipe: função obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(f => String.IsNullOrWhiteSpace(f.Funcao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "função na ficha técnica da equipe")))
                    {
                        //A ficha técnica da equipe: função não pode ultrapassar 100 caracteres
                        this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(f => f.Funcao.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "função na ficha técnica da equipe", 100));
                    }
                    
                    // The acceptance letter and CV are checked only after the team list has passed
                    // its required check.
                    this.ValidarAnexosFichaTecnicaEquipe();
                }
            }
        }

        /// <summary>
        /// Valida os anexos da ficha técnica da equipe.
        /// </summary>
        private void ValidarAnexosFichaTecnicaEquipe()
        {
            // Every member needs both files with non-empty content. A file object whose content
            // has zero bytes counts as missing.
            if (this._entity != null && this._entity.FichaTecnicaEquipe != null && this._entity.FichaTecnicaEquipe.Count > 0)
            { 
                //A ficha técnica da equipe: Carta de aceite obrigatório
                this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(j => j.CartaAceite == null || j.CartaAceite.Conteudo == null || j.CartaAceite.Conteudo.Length < 1), "O carta de aceite da ficha técnica da equipe é obrigatória.");

                //A ficha técnica da equipe: Currículo obrigatório
                this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaEquipe), x => !x.FichaTecnicaEquipe.Any(j => j.Curriculo == null || j.Curriculo.Conteudo == null || j.Curriculo.Conteudo.Length < 1), "O currículo da ficha técnica da equipe é obrigatória.");
            }
        }

        /// <summary>
        /// Validações do ficha técnica de convidadoss (364-41)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarFichaTecnicaConvidados(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas de houver na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.FichaTecnicaConvidados != null && this._entity.FichaTecnicaConvidados.Count > 0))
            {
                // Ficha técnica de convidados
                if (this._entity.FichaTecnicaConvidados.Count() > 0)
                {
                    //A ficha técnica da dos convidados: profissional obrigatório
                    if (this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(f => String.IsNullOrWhiteSpace(f.Nome)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "nome do profissional na ficha técnica dos convidados")))
                    {
                        //A ficha técnica da dos convidados: profissional não pode ultrapassar 100 caracteres
                        this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(f => f.Nome.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "nome do profissional na ficha técnica dos convidados", 100));
                    }

                    //A ficha técnica da convidados: função obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(f => String.IsNullOrWhiteSpace(f.Funcao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "função na ficha técnica dos convidados")))
                    {
                        //A ficha técnica da convidados: função não pode ultrapassar 100 caracteres
                        this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(f => f.Funcao.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "função na ficha técnica dos convidados", 100));
                    }
                    
                    this.ValidarAnexosFichaTecnicaConvidados();
                }
            }
        }

        /// <summary>
        /// Valida os anexos da ficha técnica de convidados.
        /// </summary>
        private void ValidarAnexosFichaTecnicaConvidados()
        {
            // The same attachment rule as for the team applies to each guest: both the acceptance
            // letter and the CV must have content.
            if (this._entity != null && this._entity.FichaTecnicaConvidados != null && this._entity.FichaTecnicaConvidados.Count > 0)
            { 
                //A ficha técnica da convidado: Carta de aceite obrigatório
                this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(j => j.CartaAceite == null || j.CartaAceite.Conteudo == null || j.CartaAceite.Conteudo.Length < 1), "O carta de aceite da ficha técnica dos convidados é obrigatória.");

                //A ficha técnica da convidados: Currículo obrigatório
                this.PropertyIsValid(nameof(FichaInscricao.FichaTecnicaConvidados), x => !x.FichaTecnicaConvidados.Any(j => j.Curriculo == null || j.Curriculo.Conteudo == null || j.Curriculo.Conteudo.Length < 1), "O currículo da ficha técnica dos convidados é obrigatória.");
            }
        }

        /// <summary>
        /// Validações do quadro resumo da peças de divulgação e inserção de créditos nas peças do fca (368-012)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarQuadroResumoPecasDivulgacaoInsercaoCreditoFca(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas se houver na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.QuadroResumoPecasDivulgacaoInsercaoCreditoFca != null && this._entity.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Count > 0))
            {
                //Quadro resumo de peças de divulgação obrigatório
                if (this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Count() > 0, "Quadro de resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura é obrigatório."))
                {
                    //quadro de peças de divulgação: descrição/veículo obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => String.IsNullOrWhiteSpace(f.Descricao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "peça de divulgação / veículo no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura")))
                    {
                        //quadro de peças de divulgação: descrição/veículo deve respeitar o tamanho do campo
                        this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => f.Descricao.Length > 150), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "peça de divulgação / veículo no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura", 150));
                    }
                    //quadro de peças de divulgação: tamanho/duração obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => String.IsNullOrWhiteSpace(f.TamanhoDuracao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "tamanho / duração no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura")))
                    {
                        //quadro de peças de divulgação: tamanho/duração deve respeitar o tamanho do campo
                        this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => f.TamanhoDuracao.Length > 150), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "tamanho / duração no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura", 150));
                    }
                    //quadro de peças de divulgação: posição das logomarcas obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => String.IsNullOrWhiteSpace(f.PosicaoLogomarcaFraseApoioFca)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "posição das logomarcas e da frase de menção ao apoio do Fundo cultural no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura")))
                    {
                        //quadro de peças de divulgação: posição das logomarcas deve respeitar o tamanho do campo
                        this.PropertyIsValid(nameof(FichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca), x => !x.QuadroResumoPecasDivulgacaoInsercaoCreditoFca.Any(f => f.PosicaoLogomarcaFraseApoioFca.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "posição das logomarcas e da frase de menção ao apoio do fundo cultural no quadro resumo de peças de divulgação e da inserção dos créditos ao Fundo de Cultura", 100));
                    }
                }
            }
        }

        /// <summary>
        /// Validações de quadro resumo se apoios financeiros de outras apontes (368-013)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarApoiosFinanceirosOutrasFontes(Boolean validacaoCompleta = true)
        {
            // The whole table is skipped when the settings do not ask for the resources used to be
            // detailed.
            if(this.configuracoes.DetalharRecursosUtilizados)
            {
                //Se não for validação completa?... valida apenas se houver na ficha
                if (validacaoCompleta || (!validacaoCompleta && this._entity.ApoiosFinanceirosOutrasFontes != null && this._entity.ApoiosFinanceirosOutrasFontes.Count > 0))
                {
                    //Quadro de resumo se apoios financeiros de outras apontes
                    if (this._entity.ApoiosFinanceirosOutrasFontes.Count() > 0)
                    {
                        //quadro de apoios financeiros de outras fontes: mecanismo obrigatório
                        if (this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => String.IsNullOrWhiteSpace(f.Mecanismo)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "mecanismo no quadro de informações sobre apoios financeiros de outras fontes")))
                        {
                            //quadro de apoios financeiros de outras fontes: mecanismo deve respeitar o tamanho do campo
                            this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => f.Mecanismo.Length > 100), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "mecanismo no quadro de informações sobre apoios financeiros de outras fontes", 100));
                        }
                        //quadro de apoios financeiros de outras fontes: projeto/nº obrigatório
                        if (this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => String.IsNullOrWhiteSpace(f.NumeroProjeto)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "projeto / nº no quadro de informações sobre apoios financeiros de outras fontes")))
                        {
                            //quadro de apoios financeiros de outras fontes: projeto/nº deve respeitar o tamanho do campo
                            this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => f.NumeroProjeto.Length > 50), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "projeto / nº no quadro de informações sobre apoios financeiros de outras fontes", 50));
                        }
                        //quadro de apoios financeiros de outras fontes: Situação obrigatória
                        if (this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => String.IsNullOrWhiteSpace(f.Situacao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "situação no quadro de informações sobre apoios financeiros de outras fontes")))
                        {
                            //quadro de apoios financeiros de outras fontes: Situação deve respeitar o tamanho do campo
                            this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => f.Situacao.Length > 50), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "situação no quadro de informações sobre apoios financeiros de outras fontes", 50));
                        }
                        //quadro de apoios financeiros de outras fontes: valor obrigatório
                        this.PropertyIsValid(nameof(FichaInscricao.ApoiosFinanceirosOutrasFontes), x => !x.ApoiosFinanceirosOutrasFontes.Any(f => f.ValorUnitario <= 0), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "valor no quadro de informações sobre apoios financeiros de outras fontes"));
                    }
                }
            }
        }

        /// <summary>
        /// Validações do quadro de geração de renda (364-18.2)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarGeracaoRenda(Boolean validacaoCompleta = true)
        {
            // Income generation is checked only when the block exists, whatever the validation
            // mode. Both job counts are text fields and must not be blank.
            if (this._entity.GeracaoRenda != null)
            {
                //Quadro de geração de renda obrigatório
                this.PropertyIsValid(nameof(FichaInscricao.GeracaoRenda), x => !String.IsNullOrWhiteSpace(x.GeracaoRenda.QuantidadeEmpregadosDiretos), "O campo de empregos diretos no quadro de geração de renda precisa ser informado.");
                this.PropertyIsValid(nameof(FichaInscricao.GeracaoRenda), x => !String.IsNullOrWhiteSpace(x.GeracaoRenda.QuantidadeEmpregadosIndiretos), "O campo de empregos indiretos no quadro de geração de renda precisa ser informado.");
            }
        }

        /// <summary>
        /// Validações de geração da planilha orçamentária (364-19)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarPlanilhaOrcamentaria(Boolean validacaoCompleta = true)
        {
            //Se não for validação completa?... valida apenas de houver na ficha
            if (validacaoCompleta || (!validacaoCompleta && this._entity.PlanilhaOrcamentaria != null && this._entity.PlanilhaOrcamentaria.Count > 0))
            {
                //Planilha orçamentária obrigatória
                if (this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => x.PlanilhaOrcamentaria.Count() > 0, "A planilha orçamentária é obrigatória."))
                {
                    //Planilha orçamentária: descrição obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => String.IsNullOrWhiteSpace(f.Descricao)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "descrição das atividades na planilha orçamentária")))
                    {
                        //Planilha orçamentária: descrição do campo não pode ultrapassar 150 caracteres
                        this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.Descricao.Length > 150), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "descrição das atividades da planilha orçamentária.", 150));
                    }
                    //Planilha orçamentária: quantidade obrigatória
                    this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.Quantidade <= 0), "Quantidade do item na planilha orçamentária deve ser maior que 0 (zero).");
                    //Planilha orçamentária: unidade obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => String.IsNullOrWhiteSpace(f.Unidade)), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "unidade de medida do item na planilha orçamentária")))
                    {
                        //Planilha orçamentária: unidade não pode ultrapasssar o tamanho do campo
                        this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.Unidade.Length > 50), String.Format(TAMANHO_MAXIMO_CAMPO_IDENTIFICADO, "unidade de medida do item na planilha orçamentária", 50));
                    }
                    //Planilha orçamentária: quantidade por unidade obrigatória
                    if (this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.QuantidadeUnidade <= 0), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "quantidade unidade do item na planilha orçamentária")))
                    {
                        //Planilha orçamentária: valor unitário deve ser maior que 0
                        if (this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.ValorUnitario <= 0), "Valor do item na planilha orçamentária deve ser maior que 0 (zero)."))
                        {
                            //Planilha orçamentária: total deve ser maior que 0
                            this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.Total <= 0), "Valor total do item na planilha orçamentária deve ser maior que 0 (zero).");
                            //Planilha orçamentária: erro no total
                            this.PropertyIsValid(nameof(FichaInscricao.PlanilhaOrcamentaria), x => !x.PlanilhaOrcamentaria.Any(f => f.Total != (f.Quantidade * f.QuantidadeUnidade * f.ValorUnitario)), "Existe algum item da planilha orçamentária que está com o valor total incorreto.");
                        }
                    }

                    // The sum of the items is compared with the prize only in a full validation,
                    // so a partial save may hold an incomplete budget.
                    if (validacaoCompleta)
                    {

                        // For example, a 5,000.00 prize with items of 3,000.00 and 1,500.00 gives
                        // 4,500.00, which is refused. A form without a module is refused above.
                        var totalPlanilha = this._entity.PlanilhaOrcamentaria.Sum(x => x.Total);
                        if (this._entity.Modulo != null && totalPlanilha != this._entity.Modulo.Valor)
                        {
                            this.AddValidation(nameof(FichaInscricao.PlanilhaOrcamentaria), "A soma dos ítens da planilha orçamentária deve ser igual ao total do valor do prêmio.");
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Validações do plano de divulgação (367-11)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarPlanoDivulgacao(Boolean validacaoCompleta = true)
        {
            // During a partial save, the plan is checked only if it exists. A full validation
            // requires it and its four text fields.
            if (validacaoCompleta || (!validacaoCompleta && this._entity.PlanoDivulgacao != null))
            {
                //Plano basico de divulgação obrigatório
                if (this.PropertyIsValid(nameof(FichaInscricao.PlanoDivulgacao), x => x.PlanoDivulgacao != null, "O plano básico de divulgação é obrigatório."))
                {
                    //Plano básico de divulgação: peça de divulgação obrigatóri
                    this.PropertyIsValid(nameof(FichaInscricao.PlanoDivulgacao), x => !String.IsNullOrWhiteSpace(x.PlanoDivulgacao.PecaDivulgacao), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "peça de divulgação no quadro de plano básico de divulgação"));
                    //Plano básico de divulgação: local de divulgação obrigatóri
                    this.PropertyIsValid(nameof(FichaInscricao.PlanoDivulgacao), x => !String.IsNullOrWhiteSpace(x.PlanoDivulgacao.LocalDivulgacao), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "local de divulgação no quadro de plano básico de divulgação"));
                    //Plano básico de divulgação: período de exposição obrigatóri
                    this.PropertyIsValid(nameof(FichaInscricao.PlanoDivulgacao), x => !String.IsNullOrWhiteSpace(x.PlanoDivulgacao.PeriodoExposicao), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "período de exposição de divulgação no quadro de plano básico de divulgação"));
                    //Plano básico de divulgação: público alvo obrigatóri
                    this.PropertyIsValid(nameof(FichaInscricao.PlanoDivulgacao), x => !String.IsNullOrWhiteSpace(x.PlanoDivulgacao.PublicoAlvo), String.Format(CAMPO_OBRIGATORIO_IDENTIFICADO, "público alvo no quadro de plano básico de divulgação"));
                }
            }
        }

        /// <summary>
        /// Validações de avaliação da ficha (402-10)
        /// </summary>
        /// <param name="validacaoCompleta">validação completa?</param>
        private void ValidarAvaliacaoFicha(Boolean validacaoCompleta = true)
        {
            // Evaluation criteria are checked only when an evaluation with at least one criterion
            // exists. This check runs only in the full validation, not in the partial save.
            if (this._entity.Avaliacao != null && this._entity.Avaliacao.CriteriosAvaliacao.Count() > 0)
            {
                // Each criterion needs both a criterion and a score.
                this.PropertyIsValid(x => x.Avaliacao.CriteriosAvaliacao, x => !x.Avaliacao.CriteriosAvaliacao.Any(f => f.Criterio == null),
                    "O critério de avaliação é obrigatório.");

                this.PropertyIsValid(x => x.Avaliacao.CriteriosAvaliacao, x => !x.Avaliacao.CriteriosAvaliacao.Any(f => f.Pontuacao == null),
                    "A pontuação de avaliação é obrigatória.");
            }
        }

        #endregion

        #region Validações que são separadas do bloco comum

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição (mesmo se tratando apenas de habilitação, 
        /// mantenho o nome ValidarFicha().. pois no momento da habilitação, a ficha de inscrição é de fato analisada e possivelmente alterada e será a mesma que entrar  nas etapas seguintes)
        /// </summary>
        public void ValidarHabilitacao(FichaInscricao ficha)
        {
            // A reason is required only when the form is explicitly marked as not qualified. An
            // undecided state, null, needs no reason.
            if (ficha.Habilitacao.HabilitadoHabilitacao.HasValue && ficha.Habilitacao.HabilitadoHabilitacao.Value == false && String.IsNullOrWhiteSpace(ficha.Habilitacao.MotivoInabilitacao))
            {
                this.AddValidation("MotivoInabilitacao", "O campo motivo da inabilitação é obrigatório");
            }

            // Qualification is allowed only for a form that has been sent.
            if (ficha.FichaFinalizada == false)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Só é possível habilitar uma ficha que já tenha sido finalizada");
            }
            // The call must be in its qualification phase. A call with no current phase is
            // refused.
            if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.Habilitacao.CodigoTipo)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "O Edital ao qual a ficha está vinculada não está em período de habilitação");
            }

            // The allowed actions come from the form's current state and user. Every failed check
            // is collected, and the messages are raised together by Validate at the end.
            AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
            if (!acoes.Habilitar)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Habilitação não autorizada. Ficha não finalizada ou habilitação já vinculada a outro(a) Habilitador(a).");
            }

            this.ValidationsContainer.Validate();
        }

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição para abrir um recurso para a habilitação.
        /// </summary>
        public void ValidarRecurso(FichaInscricao ficha)
        {
            // The appeal text is required only for a form marked not qualified that has no appeal
            // decision yet.
            if (ficha.Habilitacao != null && ficha.Habilitacao.HabilitadoHabilitacao.HasValue && ficha.Habilitacao.HabilitadoHabilitacao.Value == false && String.IsNullOrWhiteSpace(ficha.Habilitacao.Recurso) && !ficha.Habilitacao.HabilitadoRecurso.HasValue)
            {
                this.AddValidation("Recurso", "O campo recurso é obrigatório");
            }

            if (ficha.FichaFinalizada == false)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Só é possível abir recurso de habilitar uma ficha que já tenha sido finalizada");
            }
            // Each step below the call's phase has its own phase type. An action is accepted only
            // while the call is in that exact phase.
            if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.RecursoHabilitacao.CodigoTipo)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "O Edital ao qual a ficha está vinculada não está em período de recurso de habilitação");
            }
            AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
            if (!acoes.AbrirRecursoParaHabilitacao)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Não foi possível Abrir recurso para a habilitação. Ficha não finalizada ou projeto já habilitado ou ficha não vinculada ao proponente logado.");
            }
            this.ValidationsContainer.Validate();
        }

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição para responder o recurso de habilitação.
        /// </summary>
        public void ValidarRespostaRecurso(FichaInscricao ficha)
        {
            // The answer text is always required, whatever the qualification outcome.
            if (String.IsNullOrWhiteSpace(ficha.Habilitacao.RespostaRecurso))
            {
                this.AddValidation("RespostaRecurso", "O campo resposta do recurso é obrigatório");
            }

            if (ficha.FichaFinalizada == false)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Só é possível responder recurso de habilitar uma ficha que já tenha sido finalizada");
            }
            if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.RespostaRecursoHabilitacao.CodigoTipo)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "O Edital ao qual a ficha está vinculada não está em período de resposta de recurso de habilitação");
            }
            AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
            if (!acoes.ResponderRecursoHabilitacao)
            {
                this.AddValidation(nameof(FichaInscricao.Habilitacao), "Resposta de recurso não permitida. Possíveis motivos: inscrição não finalizada ou habilitação não realizada ou incrição já habilitada ou não foi aberto recurso para a habilitação.");
            }

            this.ValidationsContainer.Validate();
        }

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição para a avaliação.
        /// </summary>
        public void ValidarAvaliacao(FichaInscricao ficha, Boolean validacaoGeral = true)
        {
            // The form is treated as taken only when both the council member and the reviewer are
            // set.
            if (ficha.Avaliacao.Conselheiro.HasValue && ficha.Avaliacao.Parecerista.HasValue)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Esta ficha já possui ocorrência de avaliação vinculada a outro(a) avaliador(a).");
            }

            // A missing or empty list of criteria is refused here with the "criterion without
            // score" message.
            if (ficha.Avaliacao.CriteriosAvaliacao == null || (ficha.Avaliacao.CriteriosAvaliacao.Count <= 0) )
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Existe critério de avaliação sem pontuação definida.");
            }
            else
            {
                // Every criterion needs a justification that is not blank.
                if (ficha.Avaliacao.CriteriosAvaliacao.Any(c => String.IsNullOrWhiteSpace(c.Justificativa)))
                {
                    this.AddValidation(nameof(FichaInscricao.Avaliacao), "Existe critério de avaliação sem justificativa definida.");
                }
            }

            // A missing list is already reported above.
            if (ficha.Avaliacao.CriteriosAvaliacao != null && ficha.Avaliacao.CriteriosAvaliacao.Any(x => x.Pontuacao == null))
            {
                this.AddValidation("Avaliacao", "A pontuação deve ser informada.");
            }

            if (ficha.FichaFinalizada == false)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Ação permitida somente para ficha de inscrição finalizada.");
            }

            // With validacaoGeral false, the evaluation phase and the Avaliar permission are
            // skipped, so another step can reuse the content checks.
            if (validacaoGeral)
            {
                if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.Avaliacao.CodigoTipo)
                {
                    this.AddValidation(nameof(FichaInscricao.Avaliacao), "O edital ao qual a ficha está vinculada não está em perído de avaliação.");
                }

                AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
                if (!acoes.Avaliar)
                {
                    this.AddValidation(nameof(FichaInscricao.Avaliacao), "Avaliação não permitida. Possíveis motivos: ficha não finalizada ou ficha sem histórico de habilitação ou avaliação já vinculada a outro(a) avaliador(a).");
                }
            }

            this.ValidationsContainer.Validate();
        }

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição para a abertura de recurso de avaliação.
        /// </summary>
        public void ValidarRecursoAvaliacao(FichaInscricao ficha)
        {
            if (ficha.FichaFinalizada == false)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Só é possivel abrir recurso para uma ficha já finalizada");
            }

            if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.RecursoAvaliacao.CodigoTipo)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "O Edital a qual a ficha está vinculada não está em período de Recurso de Avaliação");
            }

            AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
            if (!acoes.AbrirRecursoParaAvaliacao)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Recurso de avaliação não permitida. Motivo(s): Ficha não finalizada ou ficha sem histórico de habilitação ou ficha sem histórico de avaliação ou ficha não está vinculada ao proponente logado.");
            }

            this.ValidationsContainer.Validate();
        }

        /// <summary>  
        /// Validações que são separadas do bloco comum da ficha de inscrição para a resposta do recurso de avaliação.
        /// </summary>
        public void ValidarRespostaRecursoAvaliacao(FichaInscricao ficha)
        {
            // The content checks of an evaluation are reused here, but the evaluation-phase checks
            // are turned off. The appeal-response phase and permission are then checked on their
            // own.
            this.ValidarAvaliacao(ficha, false);

            if (ficha.Edital.FaseCorrente == null || ficha.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.RespostaRecursoAvaliacao.CodigoTipo)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "O Edital a qual a ficha está vinculada não está em período de Resposta de Recurso");
            }

            AcoesFichaInscricaoUsuario acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(ficha);
            if (!acoes.ResponderRecursoAvaliacao)
            {
                this.AddValidation(nameof(FichaInscricao.Avaliacao), "Resposta de recurso de avaliação não permitida. Motivo(s): Ficha não finalizada ou ficha sem histórico de habilitação ou ficha sem histórico de avaliação ou ficha sem histórico de recurso de avaliação.");
            }

            this.ValidationsContainer.Validate();
        }

        #endregion

        #region Anexos

        /// <summary>
        /// Valida a soma total de tamanho dos arquivos das cartas de aceite e dos currículos das fichas técnicas
        /// </summary>
        /// <param name="validacaoCompleta">Validação completa?</param>
        private void ValidarSomaTotalAnexosFichaTecnica(Boolean validacaoCompleta = true)
        {
            // This total counts only the team and guest CVs and acceptance letters. The form's
            // main attachment and the declaration are added up separately below.
            if (this._entity != null)
            {
                //Ficha técnica da equipe
                Decimal totalEquipe = 0;
                if (this._entity.FichaTecnicaEquipe != null && this._entity.FichaTecnicaEquipe.Count > 0)
                {
                    // Entries without a file add nothing to the sum.
                    Decimal totalCurriculoEquipe = this._entity.FichaTecnicaEquipe.Where(x => x.Curriculo != null).Sum(p => p.Curriculo.Tamanho);
                    Decimal totalCartaAceiteEquipe = this._entity.FichaTecnicaEquipe.Where(x => x.CartaAceite != null).Sum(p => p.CartaAceite.Tamanho);
                    totalEquipe = totalCurriculoEquipe + totalCartaAceiteEquipe;
                }

                //Ficha técnica do convidado
                Decimal totalConvidados = 0;
                if (this._entity.FichaTecnicaConvidados != null && this._entity.FichaTecnicaConvidados.Count > 0)
                {
                    Decimal totalCurriculoConvidados = this._entity.FichaTecnicaConvidados.Where(x => x.Curriculo != null).Sum(p => p.Curriculo.Tamanho);
                    Decimal totalCartaAceiteConvidados = this._entity.FichaTecnicaConvidados.Where(x => x.CartaAceite != null).Sum(p => p.CartaAceite.Tamanho);
                    totalConvidados = totalCurriculoConvidados + totalCartaAceiteConvidados;
                }

                //Soma Total
                var totalGeral = totalEquipe + totalConvidados;
                // Tamanho is compared with 20, and the message gives that limit in MB, so the
                // sizes are taken in the same unit.
                if (totalGeral > 20)
                {
                    this.AddValidation("_entity", "A soma do tamanho dos arquivos das cartas de aceite e dos currículos das fichas técnicas da equipe e dos convidados deve ser de no máximo 20 MB.");
                }
            }
        }

        /// <summary>
        /// Valida o anexo da ficha
        /// </summary>
        /// <param name="validacaoCompleta">Validação completa?</param>
        private void ValideAnexo(Boolean validacaoCompleta = true)
        {
            // The main PDF attachment is required only in a full validation. Its size is still
            // checked on every save.
            if (validacaoCompleta)
            {
                //Anexo da inscrição
                if (this.PropertyIsValid(nameof(FichaInscricao.Anexo), x => x.Anexo != null, "O arquivo PDF com os anexos da inscrição é obrigatório."))
                {
                    // A file object with no bytes counts as missing.
                    this.PropertyIsValid(nameof(FichaInscricao.Anexo), x => x.Anexo.Conteudo != null && x.Anexo.Conteudo.Length > 0, "O arquivo PDF com os anexos da inscrição é obrigatório.");
                }
            }
        }

        /// <summary>
        /// Valida os tamanhos de arquivos anexados: 'Anexos da Ficha' e 'Declaração do Proprietário'
        /// </summary>
        private void ValideTamanhoDeArquivosAnexados()
        {
            Decimal tamanhoTotal = 0;

            // The declaration counts toward the size total only when the owner is marked as not a
            // public servant, which is the case where it is required.
            Boolean usarDeclaracaoProprietarioIntelectual = this._entity.ProprietarioIntelecutalFuncionarioPublico.HasValue && !this._entity.ProprietarioIntelecutalFuncionarioPublico.Value;

            //Determina o tamanho do anexo da declaração do proprietário intelectual
            if (usarDeclaracaoProprietarioIntelectual && this._entity.DeclaracaoProprietarioIntelectual != null)
            {
                // A declaration object left over after the answer changed to "public servant" does
                // not count toward the size total.
                tamanhoTotal += this._entity.DeclaracaoProprietarioIntelectual.Tamanho;
            }

            //Determina o tamanho do anexo da ficha
            if (this._entity.Anexo != null)
            {
                tamanhoTotal += this._entity.Anexo.Tamanho;
            }

            //Se ultrapassar o tamanho máximo de 20MB exibe mensagem
            if (tamanhoTotal > 20)
            {
                // The message chosen depends on whether the declaration was counted. The limit
                // tested above is the same in both cases.
                String mensagemInformada = usarDeclaracaoProprietarioIntelectual ? "A soma do tamanho dos arquivos PDF de anexos da inscrição e da declaração de não funcionário público do proprietário intelectual deve ser de no máximo 10 MB." : "O tamanho do arquivo PDF de anexos da inscrição deve ser de no máximo 20 MB."; 
                this.AddValidation(nameof(FichaInscricao.Anexo), mensagemInformada);
            }
        }
        
        #endregion
        
        #region Métodos Privados (utilitários)

        /// <summary>
        /// Carrega as configurações utilizadas pelo validator
        /// </summary>
        private void CarregarConfiguracoes()
        {
            // The settings are reloaded on every entry point, so each validation uses the values
            // current at that moment.
            this.configuracoes = UtilReferenciaConfiguracoes.ObterConfiguracoes();
        }

        #endregion
    }
}
