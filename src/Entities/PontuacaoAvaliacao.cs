/*
 * Entity for one named decimal score value an Edital lists in PontuacoesAvaliacao.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class PontuacaoAvaliacao : Entity
    {
        public virtual string Nome { get; set; }
        public virtual decimal Valor { get; set; }
    }
}
