namespace FENSATOR.Entities.Validators
{
    using FrameworkWebApi.DataAccess;
    using FrameworkWebApi.Entities;
    using FrameworkWebApi.Validations;
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// Checks a Habilitador before saving; every rule runs with ValidationType.Both, so each
    /// applies in both validation modes.
    /// </summary>
    public class HabilitadorValidator : EntityValidator<Habilitador>
    {
        protected override void CommonValidations(IEntityRepository<Habilitador> repository)
        {
            base.PropertyLengthIsValid<Habilitador>((Expression<Func<Habilitador, string>>) (x => x.NomeCompleto), 150, true, ValidationType.Both);
            // The CPF check runs only when the length check passes, so an over-long or missing CPF
            // gives a single length error, not a second CPF error as well.
            if (base.PropertyLengthIsValid<Habilitador>((Expression<Func<Habilitador, string>>) (x => x.Cpf), 14, true, ValidationType.Both))
            {
                base.CpfIsValid<Habilitador>((Expression<Func<Habilitador, string>>) (x => x.Cpf), ValidationType.Both);
            }
            // Here e-mail is required, unlike for PessoaAvaliador, where the same field is
            // optional.
            base.PropertyLengthIsValid<Habilitador>((Expression<Func<Habilitador, string>>) (x => x.Email), 100, true, ValidationType.Both);
            base.EmailIsValid<Habilitador>((Expression<Func<Habilitador, string>>) (x => x.Email), ValidationType.Both);
        }
    }
}
