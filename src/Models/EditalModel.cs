/*
 * Describes an edital as it is sent over the API. It holds the reference, description, approval
 * average, phases, modalities, evaluation criteria, score levels, follow-up actions, project-count
 * limits and status. The two current-phase properties have private setters, so only code inside
 * the class can assign them.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Models;
using System.Collections.Generic;

namespace FENSATOR.Models
{
    using FENSATOR.Models.PosAprovacao;
    using Newtonsoft.Json;
    using FrameworkWebApi.Utilities;
    using FrameworkWebApi.Utilities.NewtonsoftSerialization;

    public class EditalModel : Model
    {
        #region "Dados do edital"

        public ReferenceModel Referencia { get; set; }

        public string Descricao { get; set; }

        public decimal MediaParaAprovacao { get; set; }
        
        public IList<FaseModel> Fases { get; set; }

        public IList<ModalidadeModel> Modalidades { get; set; }

        public IList<CriterioAvaliacaoModel> CriteriosAvaliacao { get; set; }

        public IList<PontuacaoAvaliacaoModel> PontuacoesAvaliacao { get; set; }

        public IList<AcoesPosterioresModel> AcoesPosteriores { get; set; }

        public int QtdDeProjetosDoInterior { get; set; }

        public int QtdDeProjetosDoProponentePorEdital { get; set; }

        public int QtdDeProjetosDoProponentePorModalidade { get; set; }

        public StatusEdital Status { get; set; }

        #endregion

        /// <summary>
        /// Outside code, including a deserializer that assigns through public setters, cannot set
        /// this property.
        /// </summary>
        public FaseModel FaseCorrente { get; private set; }

        public string NomeFaseCorrente { get; private set; }
    }
}
