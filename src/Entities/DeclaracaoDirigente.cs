/*
 * Adds no members to File; gives Dirigente.Declaracao its own distinct type.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class DeclaracaoDirigente : File
    {
    }
}
