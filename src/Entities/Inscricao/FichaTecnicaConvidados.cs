/*
 * One invited guest: name and role, plus references to a curriculum and an acceptance letter, each
 * its own File subtype.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class FichaTecnicaConvidados : Entity
    {
        #region Propriedades
        public virtual string Nome { get; set; }
        public virtual string Funcao { get; set; }
        public virtual FichaTecnicaConvidadoCurriculo Curriculo { get; set; }
        public virtual FichaTecnicaConvidadoCartaAceite CartaAceite { get; set; }
        #endregion
    }
}
