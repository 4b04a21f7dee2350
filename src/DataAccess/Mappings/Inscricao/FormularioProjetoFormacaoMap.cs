/*
 * Maps the single sub-form that FichaInscricao references with full cascade, so its row is
 * created, updated and deleted through the parent form. It holds plain value columns only, with no
 * associations of its own.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Details of a training course or workshop, held in fensator.formulario_projeto_formacao and owned
    /// one-to-one by an application form.
    /// </summary>
    public class FormularioProjetoFormacaoMap : EntityMap<FormularioProjetoFormacao>
    {
        public FormularioProjetoFormacaoMap()
        {
            Schema("fensator");
            Table("formulario_projeto_formacao");

            Map(x => x.Tipo, "tipo");
            Map(x => x.NomeProjeto, "nome_projeto");
            Map(x => x.NomeCursoOficina, "nome_curso_oficina");
            // Every narrative field carries Length(int.MaxValue), including faixa_etaria,
            // periodicidade and carga_horaria, so these are free text rather than constrained
            // values.
            Map(x => x.Ementa, "ementa").Length(int.MaxValue);
            Map(x => x.Objetivos, "objetivos").Length(int.MaxValue);
            Map(x => x.PublicoAlvo, "publico_alvo").Length(int.MaxValue);
            Map(x => x.FaixaEtaria, "faixa_etaria").Length(int.MaxValue);
            Map(x => x.PreRequisitosParaInscricao, "pre_requisitos_para_inscricao").Length(int.MaxValue);
            // Class count and participants per class are stored separately with no derived total;
            // for example, 3 classes of 20 give 60 participants only where some code multiplies
            // them.
            Map(x => x.NumeroTurmas, "numero_turmas");
            Map(x => x.NumeroParticipantesPorTurma, "numero_participantes_por_turma");
            Map(x => x.Metodologia, "metodologia").Length(int.MaxValue);
            Map(x => x.RecursosDidaticos, "recursos_didaticos").Length(int.MaxValue);
            Map(x => x.Periodicidade, "periodicidade").Length(int.MaxValue);
            Map(x => x.CargaHoraria, "carga_horaria").Length(int.MaxValue);
            Map(x => x.Conteudo, "conteudo").Length(int.MaxValue);
            Map(x => x.InstrumentoAvaliacaoCursoOficina, "instrumento_avaliacao_curso_oficina").Length(int.MaxValue);
            Map(x => x.InstrumentoAvaliacaoParticipantesCursoOficina, "instrumento_avaliacao_participantes_curso_oficina").Length(int.MaxValue);
            Map(x => x.Certificacao, "certificacao").Length(int.MaxValue);
            // Per-participant fee is a plain column; nothing here ties it to the form's requested
            // or other-sources amounts.
            Map(x => x.ValorInscricaoAdesaoPorParticipante, "valor_inscricao_adesao_por_participante");
            // The property is singular and the column plural (referencias), so a rename must keep
            // this mapping string in step.
            Map(x => x.Referencia, "referencias").Length(int.MaxValue);
        }
    }
}
