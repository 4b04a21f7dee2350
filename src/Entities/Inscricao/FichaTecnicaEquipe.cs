/*
 * One team member: name and role, plus curriculum and acceptance-letter references typed
 * separately from the guest attachments.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class FichaTecnicaEquipe : Entity
    {
        #region Propriedades
        public virtual string Nome { get; set; }
        public virtual string Funcao { get; set; }

        public virtual FichaTecnicaEquipeCurriculo Curriculo { get; set; }

        public virtual FichaTecnicaEquipeCartaAceite CartaAceite { get; set; }
        #endregion
    }
}
