-- Database cultura (PostgreSQL standing in for SQL Server): schema fensator, the tables the
-- FluentNHibernate maps and the native SQL name, the T-SQL helpers that SQL can supply, and the
-- lookup rows whose ids the code names. Run once into an empty database (db/setup.sh does).
create schema fensator;

-- T-SQL stand-ins. fensator comes before pg_catalog in the search path, so COUNT and SUM of
-- int return int as in SQL Server (the code unboxes them as int).
alter database cultura set search_path = fensator, pg_catalog, public;
create function fensator.getdate() returns timestamp language sql stable as 'select localtimestamp';
-- DATEADD(day, n, d): the driver (stubs/Database) quotes the date part.
create function fensator.dateadd(text, int, timestamp) returns timestamp language sql immutable
    as 'select $3 + $2 * (''1 '' || $1)::interval';
-- bit columns compared with 1 / 0
create function fensator.bool_eq_int(boolean, int) returns boolean language sql immutable as 'select $1 = ($2 <> 0)';
create function fensator.bool_ne_int(boolean, int) returns boolean language sql immutable as 'select $1 <> ($2 <> 0)';
create operator fensator.= (leftarg = boolean, rightarg = int, function = fensator.bool_eq_int, negator = operator(fensator.<>));
create operator fensator.<> (leftarg = boolean, rightarg = int, function = fensator.bool_ne_int, negator = operator(fensator.=));
create function fensator.count_inc(int) returns int language sql immutable as 'select $1 + 1';
create function fensator.count_inc(int, int) returns int language sql immutable as 'select $1 + case when $2 is null then 0 else 1 end';
create aggregate fensator.count(*) (sfunc = fensator.count_inc, stype = int, initcond = 0);
create aggregate fensator.count(int) (sfunc = fensator.count_inc, stype = int, initcond = 0);
create aggregate fensator.sum(int) (sfunc = int4pl, stype = int);

-- Lookups and the reference year
create table fensator.referencia (id serial primary key, ano int, status varchar(20));
create table fensator.role (id serial primary key, descricao text);
create table fensator.tipo_fase (id serial primary key, descricao text);
create table fensator.atuacao (id serial primary key, descricao text);
create table fensator.escolaridade (id serial primary key, descricao text);
create table fensator.escolaridade_situacao (id serial primary key, descricao text);
create table fensator.tipo_acoes_posteriores (id serial primary key, descricao text);
create table fensator.tipo_lancamento_planilha_orcamentaria (id serial primary key, descricao text);
create table fensator.tipo_atividades_estrategias_de_acao (id serial primary key, descricao text);
create table fensator.tipo_alteracao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, descricao text);
create table fensator.tipo_documento (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, descricao text, tipo_pessoa int);
create table fensator.referencia_configuracoes (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, id_referencia int references fensator.referencia, parametro text, valor text,
    habilitado boolean, parametro_segmento boolean, parametro_natureza boolean);
create table fensator.segmento (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, id_referencia int references fensator.referencia, descricao text, segmento_proprio_ficha boolean);
create table fensator.natureza (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, id_referencia int references fensator.referencia, descricao text, formacao boolean);

-- Calls (edital) and their parts
create table fensator.edital (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, id_referencia int references fensator.referencia, descricao text,
    media_para_aprovacao numeric, qtd_de_projetos_do_interior int, qtd_de_projetos_do_proponente_por_edital int,
    qtd_de_projetos_do_proponente_por_modalidade int);
create table fensator.fase (id serial primary key, descricao text, data_inicio timestamp, data_fim timestamp,
    id_tipo_fase int references fensator.tipo_fase, id_edital int references fensator.edital);
create table fensator.role_fase (id_fase int references fensator.fase, id_role int references fensator.role);
create table fensator.modalidade (id serial primary key, descricao text, id_edital int references fensator.edital);
create table fensator.modulo (id serial primary key, descricao text, qtd_de_projetos_aprovados int, valor numeric,
    id_modalidade int references fensator.modalidade);
create table fensator.criterio_avaliacao (id serial primary key, nome text, descricao text, peso numeric,
    id_edital int references fensator.edital);
create table fensator.pontuacao_avaliacao (id serial primary key, nome text, valor numeric, id_edital int references fensator.edital);
create table fensator.acoes_posteriores (id serial primary key, data_inicio timestamp, data_fim timestamp,
    id_acoes_posteriores int references fensator.tipo_acoes_posteriores, id_edital int references fensator.edital);

-- People
create table fensator.endereco (id serial primary key, cep text, logradouro text, complemento text, numero text, bairro text,
    municipio text, uf text, tipo varchar(20));
create table fensator.dirigente_declaracao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.proponente_declaracao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.dirigente (id serial primary key, nome text, cpf text, rg text, data_emissao timestamp, orgao_expeditor text,
    profissao text, data_nascimento timestamp, sexo text, telefone text, celular text, fax text, email text, atuacao_funcao text,
    atuacao_area text, cargo_funcao text, funcionario_publico boolean, participa_outros_projetos boolean,
    outros_projetos_participantes text, projetos_participantes text, possui_projetos_aprovados boolean, nome_social text,
    id_endereco int references fensator.endereco, id_atuacao int references fensator.atuacao,
    id_declaracao int references fensator.dirigente_declaracao, id_escolaridade int references fensator.escolaridade,
    id_escolaridade_situacao int references fensator.escolaridade_situacao);
create table fensator.proponente (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, tipo_proponente varchar(20), cnpj text, site text, fins_lucrativos boolean,
    nome_responsavel_empresa text, rg_responsavel_empresa text, cpf_responsavel_empresa text, nome_diretor_empresa text,
    nome text, cpf text, rg text, data_emissao timestamp, orgao_expeditor text, profissao text, data_nascimento timestamp,
    sexo text, telefone text, celular text, fax text, email text, atuacao_funcao text, atuacao_area text, cargo_funcao text,
    funcionario_publico boolean, participa_outros_projetos boolean, outros_projetos_participantes text,
    projetos_participantes text, possui_projetos_aprovados boolean, usuario text, nome_social text,
    id_endereco int references fensator.endereco, id_atuacao int references fensator.atuacao,
    id_declaracao int references fensator.proponente_declaracao, id_escolaridade int references fensator.escolaridade,
    id_escolaridade_situacao int references fensator.escolaridade_situacao, id_dirigente int references fensator.dirigente);
create table fensator.funcionario (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome_completo text, cpf text, email text, telefone text, usuario text, status varchar(20));
create table fensator.habilitador (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome_completo text, cpf text, email text, usuario text, status varchar(20));
create table fensator.conselheiro (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome_completo text, data_de_nascimento timestamp, cpf text, email text, telefone text,
    usuario text, status varchar(20));
create table fensator.parecerista (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome_completo text, data_de_nascimento timestamp, cpf text, email text, telefone text,
    usuario text, status varchar(20));

-- Application forms (ficha de inscrição) and their parts
create table fensator.ficha_inscricao_habilitacao (id serial primary key, habilitado boolean, motivo_inabilitacao text,
    recurso text, resposta_recurso text, data_habilitacao_inabilitacao timestamp, data_recurso timestamp,
    data_resposta_recurso timestamp, habilitado_habilitacao boolean, habilitado_recurso boolean,
    usuario_habilitado_habilitacao text, usuario_hablitado_recurso text);
create table fensator.ficha_inscricao_avaliacao (id serial primary key, nota_final numeric, recurso text, usuario_recurso text,
    data_recurso timestamp, resposta_recurso text, usuario_resposta_recurso text, data_resposta_recurso timestamp,
    classificado boolean, usuario_avaliacao text, data_avaliacao timestamp, id_conselheiro int, id_parecerista int);
create table fensator.ficha_inscricao_avaliacao_criterio (id serial primary key, justificativa text, data_avaliacao timestamp,
    recurso text, usuario_recurso text, data_recurso timestamp, resposta_recurso text, usuario_resposta_recurso text,
    data_reposta_recurso timestamp, id_criterio_avaliacao int references fensator.criterio_avaliacao,
    id_pontuacao_avaliacao int references fensator.pontuacao_avaliacao, id_avaliacao int references fensator.ficha_inscricao_avaliacao);
create table fensator.geracao_renda (id serial primary key, quantidade_empregados_diretos text, quantidade_empregados_indiretos text);
create table fensator.plano_divulgacao (id serial primary key, peca_divulgacao text, local_divulgacao text, periodo_exposicao text,
    publico_alvo text);
create table fensator.formulario_projeto_formacao (id serial primary key, tipo int, nome_projeto text, nome_curso_oficina text,
    ementa text, objetivos text, publico_alvo text, faixa_etaria text, pre_requisitos_para_inscricao text, numero_turmas int,
    numero_participantes_por_turma int, metodologia text, recursos_didaticos text, periodicidade text, carga_horaria text,
    conteudo text, instrumento_avaliacao_curso_oficina text, instrumento_avaliacao_participantes_curso_oficina text,
    certificacao text, valor_inscricao_adesao_por_participante numeric, referencias text);
create table fensator.detalhamento_previsao_recursos_outras_fontes (id serial primary key, recursos_proprios_proponente numeric,
    receita_prevista numeric, outra_fonte_apoiadora text, valor_outra_fonte_apoiadora numeric);
create table fensator.anexo_ficha_inscricao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.declaracao_proprietario_intelectual (id serial primary key, data_de_criacao timestamp,
    data_da_ultima_alteracao timestamp, usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.ficha_inscricao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, titulo text, resumo_projeto text, descricao_projeto text, objetivo_projeto text,
    justificativa_projeto text, plano_gerenciamento_proposta text, observacoes_adicionais text, data_inicio timestamp,
    data_fim timestamp, recurso_solicitado_fundo numeric, percentual_solicitado_fundo numeric, recursos_outras_fontes numeric,
    percentual_outras_fontes numeric, situacao varchar(20), usuario text, informacoes_adicionais_publico text,
    ficha_finalizada boolean, data_finalizacao timestamp, proponente_proprietario_intelectual_projeto boolean,
    nome_proprietario_intelectual text, proprietario_intelectual_funcionario_publico boolean,
    proprietario_intelectual_participa_outros_projetos boolean, projetos_participantes_proprietario_intelectual text,
    local_venda_distribuicao_produtos_produzidos text, aprovado int, segmento_unico_ficha text, acessibilidade_projeto text,
    democratizacao_projeto text, desdobramento_projeto text,
    id_modulo int references fensator.modulo, id_proponente int references fensator.proponente,
    id_habilitador int references fensator.habilitador, id_segmento_principal int references fensator.segmento,
    id_natureza_principal int references fensator.natureza, id_modalidade int references fensator.modalidade,
    id_edital int references fensator.edital, id_ficha_inscricao_habilitacao int references fensator.ficha_inscricao_habilitacao,
    id_geracao_renda int references fensator.geracao_renda, id_plano_divulgacao int references fensator.plano_divulgacao,
    id_formulario_projeto_formacao int references fensator.formulario_projeto_formacao,
    id_ficha_inscricao_avaliacao int references fensator.ficha_inscricao_avaliacao,
    id_detalhamento_previsao_recursos_outras_fontes int references fensator.detalhamento_previsao_recursos_outras_fontes,
    id_anexo_ficha_inscricao int references fensator.anexo_ficha_inscricao,
    id_declaracao_proprietario_intelectual int references fensator.declaracao_proprietario_intelectual);
create table fensator.segmento_ficha (id_ficha_inscricao int references fensator.ficha_inscricao, id_segmento int references fensator.segmento);
create table fensator.natureza_ficha (id_ficha_inscricao int references fensator.ficha_inscricao, id_natureza int references fensator.natureza);
create table fensator.principais_metas_projeto (id serial primary key, atividade_produto text, quantidade int, data_inicio timestamp,
    data_fim timestamp, municipio_realizacao text, uf_realizacao text, espaco_cultural_realizacao text, estimativa_publico int,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.atividades_estrategicas_acao (id serial primary key, descricao_atividade text, data_inicio timestamp,
    data_fim timestamp, id_tipo_atividades_estrategias int references fensator.tipo_atividades_estrategias_de_acao,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.quadro_resumo_distribuicao_comercializacao (id serial primary key, descricao text, total int,
    quantidade_distribuida_gratuita_pelmelix int, quantidade_distribuida_gratuita_outros int,
    quantidade_disponivel_venda_normal int, quantidade_disponivel_venda_meia int, valor_unitario numeric,
    receita_estimada_venda_normal numeric, receita_estimada_venda_meia numeric, id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.quadro_resumo_pecas_divulgacao_insercao_credito_fca (id serial primary key, descricao text, tamanho_duracao text,
    posicao_logomarca_frase_apoio_fca text, id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.ficha_tec_carta_aceite (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.ficha_tec_curriculo (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.ficha_tec_convidado_carta_aceite (id serial primary key, data_de_criacao timestamp,
    data_da_ultima_alteracao timestamp, usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.ficha_tec_convidado_curriculo (id serial primary key, data_de_criacao timestamp,
    data_da_ultima_alteracao timestamp, usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea);
create table fensator.ficha_tecnica_equipe (id serial primary key, nome text, funcao text,
    id_carta_aceite int references fensator.ficha_tec_carta_aceite, id_curriculo int references fensator.ficha_tec_curriculo,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.ficha_tecnica_convidados (id serial primary key, nome text, funcao text,
    id_carta_aceite int references fensator.ficha_tec_convidado_carta_aceite,
    id_curriculo int references fensator.ficha_tec_convidado_curriculo, id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.apoios_financeiros_outras_fontes (id serial primary key, ano int, mecanismo text, numero_projeto text,
    situacao text, valor_unitario numeric, id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.planilha_orcamentaria (id serial primary key, descricao text, quantidade numeric, unidade text,
    quantidade_unidade numeric, valor_unitario numeric, total numeric,
    id_tipo_lancamento int references fensator.tipo_lancamento_planilha_orcamentaria,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.estimativa_receita (id serial primary key, produto text, valor numeric,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.link_ficha_inscricao (id serial primary key, descricao text, url text,
    id_ficha_inscricao int references fensator.ficha_inscricao);

-- Applications assigned to reviewers
create table fensator.conselheiro_inscricao (id_conselheiro int references fensator.conselheiro,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.conselheiro_avaliacao_inscricao (id_conselheiro int references fensator.conselheiro,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.parecerista_inscricao (id_parecerista int references fensator.parecerista,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.parecerista_avaliacao_inscricao (id_parecerista int references fensator.parecerista,
    id_ficha_inscricao int references fensator.ficha_inscricao);

-- After approval: files sent for approved applications
create table fensator.documentacao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea, avaliado boolean,
    aceito boolean, motivo_recusa text, id_tipo int references fensator.tipo_documento);
create table fensator.documentacao_ficha (id_documentacao int references fensator.documentacao,
    id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.logo (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea, avaliado boolean,
    aceito boolean, motivo_recusa text, titulo text);
create table fensator.logo_ficha (id_logo int references fensator.logo, id_ficha_inscricao int references fensator.ficha_inscricao);
create table fensator.alteracao (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea, avaliado boolean,
    aceito boolean, motivo_recusa text, solicitacao text, titulo text, id_tipo int references fensator.tipo_alteracao);
create table fensator.alteracao_ficha (id_alteracao int references fensator.alteracao,
    id_alteracao_inscricao int references fensator.ficha_inscricao);
create table fensator.formulario_trimestral (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea, avaliado boolean,
    aceito boolean, motivo_recusa text, solicitacao text, titulo text);
create table fensator.formulario_trimestral_ficha (id_formulario_trimestral int references fensator.formulario_trimestral,
    id_formulario_trimestral_inscricao int references fensator.ficha_inscricao);
create table fensator.prestacao_contas (id serial primary key, data_de_criacao timestamp, data_da_ultima_alteracao timestamp,
    usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric, conteudo bytea, avaliado boolean,
    aceito boolean, motivo_recusa text, solicitacao text, titulo text);
create table fensator.prestacao_contas_ficha (id_prestacao_contas int references fensator.prestacao_contas,
    id_prestacao_contas_inscricao int references fensator.ficha_inscricao);
create table fensator.catalogacao_producao_cultural (id serial primary key, data_de_criacao timestamp,
    data_da_ultima_alteracao timestamp, usuario_da_ultima_alteracao text, nome text, extensao text, tamanho numeric,
    conteudo bytea, avaliado boolean, aceito boolean, motivo_recusa text, titulo text);
create table fensator.catalogacao_producao_cultural_ficha (id_catalogacao_producao_cultural int
    references fensator.catalogacao_producao_cultural, id_ficha_inscricao int references fensator.ficha_inscricao);

-- Seeds: only the rows whose ids or names the code relies on
insert into fensator.referencia (ano, status) values (extract(year from now()), 'Ativo');
insert into fensator.role (id, descricao) values (1, 'Administrador'), (2, 'Proponente'), (3, 'Habilitador'),
    (4, 'Parecerista'), (5, 'Conselheiro'), (6, 'FuncionarioFAC');
insert into fensator.tipo_fase (id, descricao) values (1, 'Inscrição'), (2, 'Habilitação'), (3, 'Recurso da Habilitação'),
    (4, 'Resposta do Recurso da Habilitação'), (5, 'Avaliação'), (6, 'Recurso da Avaliação'),
    (7, 'Resposta do Recurso da Avaliação');
insert into fensator.tipo_acoes_posteriores (id, descricao) values (1, 'Envio de documentação'), (2, 'Aprovação da logomarca'),
    (3, 'Alteração do projeto'), (4, 'Formulário de estreia'), (5, 'Relatório pós-produção'), (6, 'Prestação de contas'),
    (7, 'Catalogação da produção cultural');
insert into fensator.atuacao (id, descricao) values (1, 'Estudante'), (2, 'Servidor público'), (3, 'Empregado do setor privado'),
    (4, 'Autônomo / profissional liberal'), (5, 'Não trabalha'), (6, 'Outra');
insert into fensator.escolaridade (id, descricao) values (1, 'Ensino fundamental'), (2, 'Ensino médio'), (3, 'Ensino técnico'),
    (4, 'Ensino superior'), (5, 'Especialização'), (6, 'Mestrado'), (7, 'Doutorado');
insert into fensator.escolaridade_situacao (id, descricao) values (1, 'Completo'), (2, 'Incompleto'), (3, 'Em andamento');
insert into fensator.tipo_alteracao (id, descricao, data_de_criacao, data_da_ultima_alteracao) values
    (1, 'Cronograma', now(), now()), (2, 'Equipe técnica', now(), now()), (3, 'Planilha orçamentária', now(), now()),
    (4, 'Local de realização', now(), now()), (5, 'Outras', now(), now());
insert into fensator.tipo_lancamento_planilha_orcamentaria (id, descricao) values (1, 'Pré-produção'), (2, 'Produção'),
    (3, 'Pós-produção'), (4, 'Divulgação'), (5, 'Custos administrativos'), (6, 'Tributos e taxas');
insert into fensator.tipo_atividades_estrategias_de_acao (id, descricao) values (1, 'Pré-produção'), (2, 'Produção'),
    (3, 'Pós-produção'), (4, 'Divulgação');
select setval('fensator.role_id_seq', 6), setval('fensator.tipo_fase_id_seq', 7), setval('fensator.tipo_acoes_posteriores_id_seq', 7),
    setval('fensator.atuacao_id_seq', 6), setval('fensator.escolaridade_id_seq', 7), setval('fensator.escolaridade_situacao_id_seq', 3),
    setval('fensator.tipo_alteracao_id_seq', 5), setval('fensator.tipo_lancamento_planilha_orcamentaria_id_seq', 6),
    setval('fensator.tipo_atividades_estrategias_de_acao_id_seq', 4);
