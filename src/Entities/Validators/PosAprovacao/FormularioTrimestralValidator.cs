/*
 * Sets the common rules for a FormularioTrimestral, the same three as AlteracaoValidator: a size
 * limit, a required request text, and a PDF extension when one is given.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class FormularioTrimestralValidator : EntityValidator<FormularioTrimestral>
    {
        protected override void CommonValidations(IEntityRepository<FormularioTrimestral> repository)
        {
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            // IsNullOrEmpty rejects both null and an empty string, but a string of only spaces
            // passes.
            PropertyIsValid(x => x.Solicitacao, x => !string.IsNullOrEmpty(x.Solicitacao), "A solicitação é obrigatória");
            PropertyIsValid(x => x.Extensao, x => x.Extensao == null || x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");
        }
    }
}
