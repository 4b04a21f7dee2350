/*
 * Ativo marks the reference year in use; Inativo marks all others.
 */
namespace FrameworkWebApi.Entities
{
    public enum Status
    {
        Inativo = 0,
        Ativo = 1
    }
}
