using FrameworkWebApi.Entities;
namespace FENSATOR.Entities.Inscricao
{
    /// <summary>
    /// Unlike the other entities in this group, this derives from EntityNH rather than Entity.
    /// </summary>
    public class Segmento : EntityNH
    {
        /// <summary>
        /// Nome do item
        /// </summary>
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Referência definida
        /// </summary>
        public virtual Reference Referencia { get; set; }

        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        public virtual bool SegmentoProprioFicha { get; set; }
    }
}
