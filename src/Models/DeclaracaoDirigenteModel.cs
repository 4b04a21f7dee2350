/*
 * Declares no members of its own and exposes only what FileModel defines, under its own type.
 */
namespace FENSATOR.Models
{
    using FENSATOR.Entities;
    using FrameworkWebApi.Models;

    public class DeclaracaoDirigenteModel : FileModel
    {
    }
}
