/*
 * Sets the common rules for a CatalogacaoProducaoCultural: its size must not exceed
 * TAMANHO_MAXIMO_ARQUIVO_MB, and its extension, lowercased, must equal EXTENSAO_PDF. Unlike
 * AlteracaoValidator, it requires no request text.
 */
using System;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Validators.PosAprovacao
{
    public class CatalogacaoProducaoCulturalValidator : EntityValidator<CatalogacaoProducaoCultural>
    {
        protected override void CommonValidations(IEntityRepository<CatalogacaoProducaoCultural> repository)
        {
            PropertyIsValid(x => x.Tamanho, x => x.Tamanho <= ValidatorConstants.TAMANHO_MAXIMO_ARQUIVO_MB, "O tamanho máximo do documento é de 20MB");
            PropertyIsValid(x => x.Extensao, x => x.Extensao.ToLower().Equals(ValidatorConstants.EXTENSAO_PDF), "O documento precisa ser do tipo PDF");
        }
    }
}
