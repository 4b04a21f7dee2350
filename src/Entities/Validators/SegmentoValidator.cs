/*
 * Validates a Segmento by registering three rules in order: its description must be present, its
 * description must be at most 100 characters, and its reference must be set.
 */
using FENSATOR.Entities.Inscricao;

using FrameworkWebApi.DataAccess;  
using FrameworkWebApi.Entities;

using System;

namespace FENSATOR.Entities.Validators
{
    public class SegmentoValidator : EntityValidator<Segmento>
    {
        protected override void CommonValidations(IEntityRepository<Segmento> repository)
        {

            // The field name passed to String.Format fills the {0} slot of the shared required
            // message, giving the text shown when the description is empty.
            this.PropertyIsValid<string>(x => x.Descricao, x => !string.IsNullOrEmpty(x.Descricao), String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_OBRIGATORIO, "descrição do segmento"));
            // A missing description passes here, since the required rule reports it; a text of
            // exactly 100 characters still passes.
            this.PropertyIsValid<string>(x => x.Descricao, x => (string.IsNullOrEmpty(x.Descricao) || x.Descricao.Length <= ValidatorConstants.TAMANHO_100_CARACTERES), String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_MAXIMO_100_CARACTERES, "descrição do segmento"));
            // Only a null reference fails, so any non-null Reference passes this rule.
            this.PropertyIsValid<Reference>(x => x.Referencia, x => x.Referencia != null, ValidatorConstants.MENSAGEM_REFERENCIA_OBRIGATORIA);
        }
    }
}
