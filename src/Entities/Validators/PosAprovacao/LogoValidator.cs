/*
 * Sets the common rules for a Logo: the size must not exceed TAMANHO_MAXIMO_ARQUIVO_MB, and the
 * lowercased extension must equal EXTENSAO_PDF.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class LogoValidator : EntityValidator<Logo>
    {
        protected override void CommonValidations(IEntityRepository<Logo> repository)
        {
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            PropertyIsValid(x => x.Extensao, x => x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");
        }
    }
}
