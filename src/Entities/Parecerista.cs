/*
 * Concrete PessoaAvaliador subtype adding no members, giving the abstract base a type that can be
 * created.
 */
namespace FENSATOR.Entities
{
    public class Parecerista : PessoaAvaliador
    {
    }
}
