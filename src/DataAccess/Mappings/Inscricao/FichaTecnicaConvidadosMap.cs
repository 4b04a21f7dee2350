/*
 * Maps one entry of the form's FichaTecnicaConvidados list: name and function text plus two owned
 * document references.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaConvidadosMap : EntityMap<FichaTecnicaConvidados>
    {
        public FichaTecnicaConvidadosMap()
        {
            Schema("fensator");
            Table("ficha_tecnica_convidados");

            Map(x => x.Nome, "nome");
            Map(x => x.Funcao, "funcao");

            // Cascade.All means the CartaAceite and Curriculo rows are saved with this entry and
            // deleted when it is deleted.
            References(x => x.CartaAceite, "id_carta_aceite").Cascade.All();
            References(x => x.Curriculo, "id_curriculo").Cascade.All();
        }
    }
}
