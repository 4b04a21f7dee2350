/*
 * Validator for ReferenciaConfiguracoes whose common validations are empty, so this class adds no
 * rules of its own.
 */
using FrameworkWebApi.Entities;
using FrameworkWebApi.DataAccess;


namespace FENSATOR.Entities.Validators
{
    public class ReferenciaConfiguracoesValidator : EntityValidator<ReferenciaConfiguracoes>
    {

        protected override void CommonValidations(IEntityRepository<ReferenciaConfiguracoes> repository)
        { 
        }
    }
}
