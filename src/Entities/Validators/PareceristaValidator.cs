/*
 * Applies the shared PessoaAvaliador checks to Parecerista entities, adding no rules.
 */
namespace FENSATOR.Entities.Validators
{
    public class PareceristaValidator : PessoaAvaliadorValidator<Parecerista>
    {
    }
}
