/*
 * Validates a TipoDocumento: its description must be present and within 150 characters, and its
 * TipoPessoa value must not be negative.
 */
using FENSATOR.Entities.Inscricao;

using FrameworkWebApi.DataAccess;  
using FrameworkWebApi.Entities;

using System;

namespace FENSATOR.Entities.Validators
{
    public class TipoDocumentoValidator : EntityValidator<TipoDocumento>
    {
        protected override void CommonValidations(IEntityRepository<TipoDocumento> repository)
        {

            this.PropertyIsValid<string>(x => x.Descricao, x => !string.IsNullOrEmpty(x.Descricao), String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_OBRIGATORIO, "descricao"));
            // This rule uses the 150-character limit instead of 100; an empty or null description
            // passes here because the rule above already reports it.
            this.PropertyIsValid<string>(x => x.Descricao, x => string.IsNullOrEmpty(x.Descricao) || x.Descricao.Length <= ValidatorConstants.TAMANHO_150_CARACTERES, String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_MAXIMO_150_CARACTERES, "descricao"));
            // Only negative values fail, so 0 passes; the message uses the masculine 'O' form of
            // the required text.
            this.PropertyIsValid<int>(x => x.TipoPessoa, x => x.TipoPessoa >= 0, String.Format(ValidatorConstants.MENSAGEM_O_CAMPO_OBRIGATORIO, "Tipo pessoa"));
        }
    }
}
