/*
 * Sets the common rules for a PrestacaoContas, the same as AlteracaoValidator: a size limit, a
 * required request text, and a PDF extension unless the extension is null.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class PrestacaoContasValidator : EntityValidator<PrestacaoContas>
    {
        protected override void CommonValidations(IEntityRepository<PrestacaoContas> repository)
        {
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            PropertyIsValid(x => x.Solicitacao, x => !string.IsNullOrEmpty(x.Solicitacao), "A solicitação é obrigatória");
            // A null extension passes; any other value is lowercased before it is compared with
            // EXTENSAO_PDF.
            PropertyIsValid(x => x.Extensao, x => x.Extensao == null || x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");
        }
    }
}
