using FrameworkWebApi.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess;

using System;

namespace FENSATOR.Entities.Validators
{
    /// <summary>
    /// Requires a filled description of at most 100 characters and a set reference.
    /// </summary>
    public class NaturezaValidator : EntityValidator<Natureza>
    {
        protected override void CommonValidations(IEntityRepository<Natureza> repository)
        {

            this.PropertyIsValid<string>(x => x.Descricao, x => !string.IsNullOrEmpty(x.Descricao), String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_OBRIGATORIO, "descrição da netureza"));
            // The length rule lets a missing description pass, since the required rule reports it;
            // the "{0}" in both messages takes the field name.
            this.PropertyIsValid<string>(x => x.Descricao, x => (string.IsNullOrEmpty(x.Descricao) || x.Descricao.Length <= ValidatorConstants.TAMANHO_100_CARACTERES), String.Format(ValidatorConstants.MENSAGEM_A_CAMPO_MAXIMO_100_CARACTERES, "descrição da netureza"));
            this.PropertyIsValid<Reference>(x => x.Referencia, x => x.Referencia != null, ValidatorConstants.MENSAGEM_REFERENCIA_OBRIGATORIA);
        }
    }
}
