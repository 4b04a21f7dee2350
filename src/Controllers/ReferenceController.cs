/*
 * Binds the framework's generic ReferenceController to Reference and ReferenceModel without adding
 * members.
 */
using FrameworkWebApi.Controllers;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FENSATOR.Controllers
{
    public class ReferenceController:FrameworkWebApi.Controllers.ReferenceController<Reference, ReferenceModel>
    {
        
    }
}
