/*
 * Bundles per-user FichaInscricao entries with post-approval permissions and exposes their
 * distinct editais, either injected or derived.
 */
using System.Collections.Generic;
using System.Linq;

namespace FENSATOR.Models.Inscricao
{
    public class EditaisFichasInscricaoModel
    {
        private readonly IEnumerable<EditalModel> _editais;

        public EditaisFichasInscricaoModel()
        {
        }

        public EditaisFichasInscricaoModel(IEnumerable<EditalModel> editais)
        {
            this._editais = editais;
        }

        public IEnumerable<FichaInscricaoAcoesUsuarioModel> FichasInscricaoAcoes { get; set; }
        public PermissoesAcoesPosAprovacaoModel PermissoesAcoesPosAprovacao { get; set; }

        /// <summary>
        /// When _editais is null, editais come from each entry's FichaInscricao and are
        /// deduplicated by Id, keeping the first; Ids 3, 5, 3 give editais 3 and 5.
        /// </summary>
        public IEnumerable<EditalModel> Editais => this._editais ?? this.FichasInscricaoAcoes.Select(x => x.FichaInscricao.Edital).GroupBy(e => e.Id).Select(g => g.First());
        public bool PossuiEditalEmFaseInscricao { get; set; }
    }

    public class FichaInscricaoAnexoModel : FrameworkWebApi.Models.FileModel
    { }
}
