/*
 * Sets the common rules for a Documentacao: a size within TAMANHO_MAXIMO_ARQUIVO_MB, a type that
 * is present, and a lowercased extension equal to EXTENSAO_PDF.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class DocumentacaoValidator : EntityValidator<Documentacao>
    {
        protected override void CommonValidations(IEntityRepository<Documentacao> repository)
        {
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            // Only presence is checked, so any non-null type passes.
            PropertyIsValid(x => x.Tipo, x => x.Tipo != null, "O tipo do documento é obrigatório");
            PropertyIsValid(x => x.Extensao, x => x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");


        }
    }
}
