
/*
 * One publicity piece row: its description, its size or duration, and the position text for the
 * logo and support phrase.
 */
namespace FENSATOR.Entities.Inscricao
{
    public class QuadroResumoPecasDivulgacaoInsercaoCreditoFca : FrameworkWebApi.Entities.Entity
    {
        public virtual string Descricao { get; set; }

        public virtual string TamanhoDuracao { get; set; }

        public virtual string PosicaoLogomarcaFraseApoioFca { get; set; }
    }
}
