/*
 * Checks a Habilitador's name, CPF and email through EntityValidator helpers, all with
 * ValidationType.Both: each field gets a length limit, and the CPF and email also get format
 * checks.
 */
namespace FENSATOR.Entities.Validators
{
    using FrameworkWebApi.DataAccess;
    using FrameworkWebApi.Entities;
    using FrameworkWebApi.Validations;

    public class HabilitadorValidator : EntityValidator<Habilitador>
    {
        protected override void CommonValidations(IEntityRepository<Habilitador> repository)
        {
            base.PropertyLengthIsValid<Habilitador>(x => x.NomeCompleto, 150, true, ValidationType.Both);
            // CpfIsValid runs only when this length check returns true, so an over-long CPF gets
            // just the length result.
            if (base.PropertyLengthIsValid<Habilitador>(x => x.Cpf, 14, true, ValidationType.Both))
            {
                base.CpfIsValid<Habilitador>(x => x.Cpf, ValidationType.Both);
            }
            base.PropertyLengthIsValid<Habilitador>(x => x.Email, 100, true, ValidationType.Both);
            base.EmailIsValid<Habilitador>(x => x.Email, ValidationType.Both);
        }
    }
}
