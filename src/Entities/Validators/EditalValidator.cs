/*
 * Validates an Edital entity (the notice, its phases, modalities and modules, evaluation criteria,
 * evaluation scores and follow-up actions) by adding one message per broken rule instead of
 * stopping at the first failure. The single entry point runs six private checks in a fixed order,
 * and all of them read the same entity, `_entity`, inherited from `EntityValidator`. Within each
 * check, the boolean result of `PropertyIsValid` guards the nested rules. A deeper rule runs only
 * if the rule around it passed, so its lambda can safely read values such as `Descricao.Length`.
 */
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;
using System;
using System.Linq;

namespace FENSATOR.Entities.Validators
{
    /// <summary>
    /// Rules for an Edital. Results are collected through the inherited `PropertyIsValid` and
    /// `AddValidation` helpers rather than thrown as exceptions.
    /// </summary>
    public class EditalValidator : EntityValidator<Edital>
    {
        #region Methods

        /// <summary>
        /// Runs every group of checks one after another. A failure in one group does not skip the
        /// groups after it, so a single pass can report problems from all sections.
        /// </summary>
        protected override void CommonValidations(IEntityRepository<Edital> repository)
        {
            ValidarEdital();

            ValidarFases();

            ValidarModalidades();
            
            ValidarCriteriosDeAvaliacao();

            ValidarPontuacoesDaAvaliacao();

            ValidarAcoesPosteriores();
        }
        
        private void ValidarEdital()
        {
            PropertyIsValid(x => x.Referencia, x => x.Referencia != null, "A referência do Edital é obrigatória.");

            // The length check sits inside this branch because a null description would make
            // `Descricao.Length` throw.
            if (PropertyIsValid(x => x.Descricao, x => !string.IsNullOrWhiteSpace(x.Descricao), "A descrição do edital é obrigatória."))
            {
                PropertyIsValid(x => x.Descricao, x => x.Descricao.Length <= 250, "A descrição do edital deve ter o tamanho máximo de 250 caracteres.");
            }

            // The checks use `> 0`, so a value of zero or a negative value is reported with the
            // same "obligatory" message.
            PropertyIsValid(x => x.MediaParaAprovacao, x => x.MediaParaAprovacao > 0, "A média de aprovação do edital é obrigatória.");

            PropertyIsValid(x => x.QtdDeProjetosDoProponentePorEdital, x => x.QtdDeProjetosDoProponentePorEdital > 0, "A quantidade de projetos por edital é obrigatória.");

            PropertyIsValid(x => x.QtdDeProjetosDoProponentePorModalidade, x => x.QtdDeProjetosDoProponentePorModalidade > 0, "A quantidade de projetos do proponente por modalidade é obrigatória.");
        }

        private void ValidarFases()
        {
            // The checks in this block run only when the list exists and is not empty. Inside it,
            // a failed check skips just the rules nested under it.
            if (PropertyIsValid(x => x.Fases, x => x.Fases != null && x.Fases.Count > 0, "As fases do edital são obrigatórias.")) //verifica se existe alguma fase não nulas.
            {
                if (PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => string.IsNullOrWhiteSpace(f.Descricao)), "A descrição das fases do edital é obrigatória."))
                {
                    if (PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.Descricao.Length > 250), "A descrição das fases do edital deve ter o tamanho máximo de 250 caracteres."))
                    {
                        // Uniqueness compares the number of phases with the number of distinct
                        // descriptions. For example, "A", "B", "A" gives 3 phases but 2 groups, so
                        // the check fails. `GroupBy` uses the default string equality, which is
                        // case-sensitive, so "a" and "A" count as different.
                        PropertyIsValid(x => x.Fases, x => x.Fases.Count == x.Fases.GroupBy(f => f.Descricao).Select(g => g.First()).ToList().Count, "A descrição das fases do edital deve ser única.");
                    }
                }

                if (PropertyIsValid(x => x.Fases,  x => !x.Fases.Any(f => !f.DataInicio.HasValue), "A data de início das fases do edital é obrigatória."))
                {
                    PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.DataInicio < DateTime.MinValue || f.DataInicio > DateTime.MaxValue), "Alguma fase do edital está com a data de início inválida.");
                }

                if (PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => !f.DataFim.HasValue), "A data de fim das fases do edital é obrigatória."))
                {
                    if (PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.DataFim < DateTime.MinValue || f.DataFim > DateTime.MaxValue), "Alguma fase do edital está com a data de fim inválida."))
                    {
                        // Runs only after every end date is present. `DataInicio` is not
                        // re-checked here, and a lifted comparison with a null start is false, so
                        // a missing start date is not reported again by this check.
                        PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.DataFim < f.DataInicio), "Alguma fase do edital está com a data de fim menor do que a data de início.");
                    }
                }

                // Compares every pair (i, j) with j > i. Two phases are accepted only if j lies
                // entirely after i or entirely before it. The comparisons are strict, so phases
                // that touch count as overlapping: i = days 1–10 and j = days 10–20 fails, because
                // 10 > 10 is false and 20 < 1 is false. This loop runs even when the date checks
                // above failed. A null date makes both comparisons false, so that pair is reported
                // as overlapping.
                if (_entity.Fases.Count() > 1)
                {
                    int qtd = _entity.Fases.Count();

                    for (var i = 0; i < qtd; i++)
                    {
                        for (var j = i + 1; j < qtd; j++)
                        {
                            if (!((_entity.Fases[j].DataInicio > _entity.Fases[i].DataFim && _entity.Fases[j].DataFim > _entity.Fases[i].DataFim) ||
                                (_entity.Fases[j].DataFim < _entity.Fases[i].DataInicio && _entity.Fases[j].DataInicio < _entity.Fases[i].DataInicio)))
                            {
                                AddValidation("Fases", "Algum período das fases do edital está sobreposto.");
                                // The outer loop ends too, so the message is added only once.
                                i = qtd;
                                break;
                            }
                        }
                    }
                }

                // `Tipo` is checked for null first, so reading `Tipo.Descricao` cannot throw.
                PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.Tipo == null || string.IsNullOrWhiteSpace(f.Tipo.Descricao)), "O tipo das fases do edital é obrigatório.");

                PropertyIsValid(x => x.Fases, x => !x.Fases.Any(f => f.Roles == null || f.Roles.Count == 0), "Os perfis das fases do edital são obrigatórios.");
            }
        }

        private void ValidarModalidades()
        {
            // Follows the same guarded pattern as the phases, with one more level for the modules
            // nested inside each modality.
            if (PropertyIsValid(x => x.Modalidades, x => x.Modalidades != null && x.Modalidades.Count > 0, "As modalidades do edital são obrigatórias.")) //verifica se existe alguma modalidade não nulas.
            {
                if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => string.IsNullOrWhiteSpace(m.Descricao)), "A descrição das modalidades do edital é obrigatória."))
                {
                    if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Descricao.Length > 250), "A descrição das modalidades do edital deve ter o tamanho máximo de 250 caracteres."))
                    {
                        PropertyIsValid(x => x.Modalidades, x => x.Modalidades.Count == x.Modalidades.GroupBy(m => m.Descricao).Select(g => g.First()).ToList().Count, "A descrição das modalidades do edital deve ser única.");
                    }
                }

                // Every check below this point reads `Modulos`, so all of them depend on each
                // modality having at least one module.
                if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(f => f.Modulos == null || f.Modulos.Count == 0), "Os módulos das modalidades são obrigatórios."))
                {
                    if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(f => f.Modulos.Any(m => string.IsNullOrWhiteSpace(m.Descricao))), "A descrição dos módulos das modalidades é obrigatória."))
                    {
                        if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Modulos.Any(mod => mod.Descricao.Length > 250)), "A descrição dos módulos das modalidades deve ter o tamanho máximo de 250 caracteres."))
                        {
                            // Uniqueness is checked inside each modality only. The same module
                            // description may appear again under a different modality.
                            PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Modulos.Count != m.Modulos.GroupBy(mod => mod.Descricao).Select(g => g.First()).ToList().Count), "A descrição dos módulos das modalidades deve ser única.");
                        }
                    }

                    // The quantity and value rules do not depend on the module description rules,
                    // so both kinds of message can appear in one pass.
                    PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Modulos.Any(mod => mod.QtdDeProjetosAprovados <= 0)), "A quantidade de projetos aprovados por modalidade dos módulos das modalidades é obrigatória.");
                    
                    if (PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Modulos.Any(mod => mod.Valor <= 0)), "O valor dos módulos das modalidades é obrigatório."))
                    {
                        // Sets an upper limit of 9999999999.99 (ten digits before the decimal
                        // point and two after). It is checked only once every value is positive.
                        PropertyIsValid(x => x.Modalidades, x => !x.Modalidades.Any(m => m.Modulos.Any(mod => mod.Valor > 9999999999.99M)), "O valor dos módulos das modalidades é obrigatório.");
                    }
                }
            }
        }

        private void ValidarCriteriosDeAvaliacao()
        {
            // A criterion's name must be present, at most 100 characters and unique across the
            // criteria. The description and weight rules below are independent of the name rules.
            if (PropertyIsValid(x => x.CriteriosAvaliacao, x => x.CriteriosAvaliacao != null && x.CriteriosAvaliacao.Count > 0, "Os critérios de avaliação do edital são obrigatórios.")) //verifica se existe alguma criterio não nulas.
            {
                if (PropertyIsValid(x => x.CriteriosAvaliacao, x => !x.CriteriosAvaliacao.Any(c => string.IsNullOrWhiteSpace(c.Nome)), "O nome dos critérios de avaliação do edital é obrigatório."))
                {
                    if (PropertyIsValid(x => x.CriteriosAvaliacao, x => !x.CriteriosAvaliacao.Any(c => c.Nome.Length > 100), "O nome dos critérios de avaliação do edital deve ter o tamanho máximo de 100 caracteres."))
                    {
                        // Uses the same count-versus-distinct-groups comparison as the phase
                        // descriptions, so an exact repeated name fails the check.
                        PropertyIsValid(x => x.CriteriosAvaliacao, x => x.CriteriosAvaliacao.Count == x.CriteriosAvaliacao.GroupBy(c => c.Nome).Select(g => g.First()).ToList().Count, "O nome dos critérios de avaliação do edital deve ser único.");
                    }
                }
                
                PropertyIsValid(x => x.CriteriosAvaliacao, x => !x.CriteriosAvaliacao.Any(f => string.IsNullOrWhiteSpace(f.Descricao)), "A descrição dos critérios de avaliação do edital é obrigatória.");

                // A weight of zero or below is reported as missing.
                PropertyIsValid(x => x.CriteriosAvaliacao, x => !x.CriteriosAvaliacao.Any(f => f.Peso <= 0), "O peso dos critérios de avaliação do edital é obrigatório.");
            }
        }

        private void ValidarPontuacoesDaAvaliacao()
        {
            // Follows the same structure as the criteria: the name is required, limited to 100
            // characters and unique, and the value must be above zero. The value check does not
            // depend on the name checks.
            if (PropertyIsValid(x => x.PontuacoesAvaliacao, x => x.PontuacoesAvaliacao != null && x.PontuacoesAvaliacao.Count > 0, "As pontuações da avaliação do edital são obrigatórias.")) //verifica se existe alguma Pontuacao não nulas.
            {
                if (PropertyIsValid(x => x.PontuacoesAvaliacao, x => !x.PontuacoesAvaliacao.Any(c => string.IsNullOrWhiteSpace(c.Nome)), "O nome das pontuações da avaliação do edital é obrigatório."))
                {
                    if (PropertyIsValid(x => x.PontuacoesAvaliacao, x => !x.PontuacoesAvaliacao.Any(c => c.Nome.Length > 100), "O nome das pontuações da avaliação do edital deve ter o tamanho máximo de 100 caracteres."))
                    {
                        PropertyIsValid(x => x.PontuacoesAvaliacao, x => x.PontuacoesAvaliacao.Count == x.PontuacoesAvaliacao.GroupBy(c => c.Nome).Select(g => g.First()).ToList().Count, "O nome das pontuações da avaliação do edital deve ser único.");
                    }
                }

                PropertyIsValid(x => x.PontuacoesAvaliacao, x => !x.PontuacoesAvaliacao.Any(f => f.Valor <= 0), "O valor das pontuações da avaliação do edital é obrigatório.");
            }
        }

        private void ValidarAcoesPosteriores()
        {
            // Follow-up actions are optional. When the list is null or empty, none of the checks
            // run and no message is added.
            if (_entity.AcoesPosteriores != null && _entity.AcoesPosteriores.Count() > 0)
            {
                // These three checks do not guard one another. An action that lacks its type and
                // both dates adds all three messages.
                PropertyIsValid(x => x.AcoesPosteriores, x => x.AcoesPosteriores.All(a => a.Tipo != null), "O tipo da ação é obrigatório.");

                PropertyIsValid(x => x.AcoesPosteriores, x => x.AcoesPosteriores.All(a => a.DataInicio != null), "A data de início da ação é obrigatória.");

                PropertyIsValid(x => x.AcoesPosteriores, x => x.AcoesPosteriores.All(a => a.DataFim != null), "A data de fim da ação é obrigatória.");
            }
        }

        #endregion
    }
}
