/*
 * A named kind of post-approval action, holding only a description.
 */
namespace FENSATOR.Entities.PosAprovacao
{
    public class TipoAcoesPosteriores : FrameworkWebApi.Entities.Entity
    {
        public virtual string Descricao { get; set; }
    }
}
