/*
 * Sets the common rules for an Alteracao: the size must not exceed TAMANHO_MAXIMO_ARQUIVO_MB, a
 * request text is required, and any extension given must match EXTENSAO_PDF.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class AlteracaoValidator : EntityValidator<Alteracao>
    {
        protected override void CommonValidations(IEntityRepository<Alteracao> repository)
        {
            // The message states 20MB, but the check reads the constant, so the two must change
            // together.
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            PropertyIsValid(x => x.Solicitacao, x => !string.IsNullOrEmpty(x.Solicitacao), "A solicitação é obrigatória");
            // A null extension passes; any other value is lowercased and then compared with
            // EXTENSAO_PDF.
            PropertyIsValid(x => x.Extensao, x => x.Extensao == null || x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");
        }
    }
}
