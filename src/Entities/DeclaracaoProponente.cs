/*
 * Adds no members to File; gives Proponente.Declaracao its own distinct type.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class DeclaracaoProponente : File
    {
    }
}
