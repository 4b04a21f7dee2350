/*
 * Maps one entry of the form's FichaTecnicaEquipe list, with the same columns and cascades as the
 * FichaTecnicaConvidados map.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaEquipeMap : EntityMap<FichaTecnicaEquipe>
    {
        public FichaTecnicaEquipeMap()
        {
            Schema("fensator");
            Table("ficha_tecnica_equipe");

            Map(x => x.Nome, "nome");
            Map(x => x.Funcao, "funcao");

            // Both documents cascade fully, so deleting a team entry also deletes its CartaAceite
            // and Curriculo rows.
            References(x => x.CartaAceite, "id_carta_aceite").Cascade.All();
            References(x => x.Curriculo, "id_curriculo").Cascade.All();
        }
    }
}
