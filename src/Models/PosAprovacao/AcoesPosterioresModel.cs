/*
 * Defines post-approval models: a typed date window, several file-backed item models that share
 * Avaliado, Aceito and MotivoRecusa fields with a FichasVinculadas list, and a wrapper per item
 * kind that pairs its item list with FichasDisponiveis, a list of (int, string) tuples.
 * DocumentoEnviadoModel pairs one document with lighter listing entries.
 */
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FENSATOR.Models.PosAprovacao
{
    #region Models

    public class AcoesPosterioresModel : Model
    {

        /// <summary>
        /// The attribute above the blank line still applies to DataInicio; both ends of the window
        /// use IsoDateTimeConverterDdMmYyyyy and may be null.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]

        public DateTime? DataInicio { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataFim { get; set; }

        public TipoAcoesPosterioresModel Tipo { get; set; }
    }

    public class PrestacaoContasFichaModel
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add or enumerate without a null
        /// check; the same holds for every wrapper in this file.
        /// </summary>
        public IList<PrestacaoContasModel> PrestacaoContas { get; set; } = new List<PrestacaoContasModel>();
        /// <summary>
        /// Each entry is an immutable pair read through Item1 and Item2, so changing one means
        /// replacing it in the list.
        /// </summary>
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }

    public class FormularioTrimestralFichaModel
    {
        public IList<FormularioTrimestralModel> FormularioTrimestral { get; set; } = new List<FormularioTrimestralModel>();
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }

    /// <summary>
    /// Avaliado and Aceito are separate flags, so an item never reviewed reads false for both;
    /// nothing here ties MotivoRecusa to either flag.
    /// </summary>
    public class PrestacaoContasModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        public string Solicitacao { get; set; }

        public string Titulo { get; set; }

        /// <summary>
        /// A non-nullable DateTime with no JsonConverter, so an unset value is DateTime.MinValue
        /// and it serializes in the serializer's default format.
        /// </summary>
        public DateTime DataDeCriacao { get; set; }
        /// <summary>
        /// Unlike the wrapper lists, this list is not initialized and is null until assigned.
        /// </summary>
        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }

        public int Linha { get; set; }
    }

    /// <summary>
    /// Same shape as PrestacaoContasModel, property for property; the two share no base beyond
    /// FileModel, so a change to one does not carry over to the other.
    /// </summary>
    public class FormularioTrimestralModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        public string Solicitacao { get; set; }

        public string Titulo { get; set; }

        public DateTime DataDeCriacao { get; set; }
        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }

        public int Linha { get; set; }
    }

    public class AlteracaoModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        /// <summary>
        /// Adds a TipoAlteracaoModel on top of the PrestacaoContasModel shape.
        /// </summary>
        public TipoAlteracaoModel Tipo { get; set; }

        public string Solicitacao { get; set; }

        public string Titulo { get; set; }

        public DateTime DataDeCriacao { get; set; }
        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }

        public int Linha { get; set; }
    }

    public class AlteracaoFichaModel
    {
        public IList<AlteracaoModel> Alteracao { get; set; } = new List<AlteracaoModel>();
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }
    public class CatalogacaoProducaoCulturalFichaModel
    {
        public IList<CatalogacaoProducaoCulturalModel> CatalogacaoProducaoCultural { get; set; } = new List<CatalogacaoProducaoCulturalModel>();
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }

    public class LogoFichaModel
    {
        public IList<LogoModel> Logo { get; set; } = new List<LogoModel>();
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }

    /// <summary>
    /// CatalogacaoProducaoCulturalModel and LogoModel drop Solicitacao and Linha but keep the
    /// review fields, creation date and linked fichas.
    /// </summary>
    public class CatalogacaoProducaoCulturalModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        public DateTime DataDeCriacao { get; set; }
        public string Titulo { get; set; }

        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }
    }

    public class LogoModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        public DateTime DataDeCriacao { get; set; }
        public string Titulo { get; set; }

        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }
    }

    /// <summary>
    /// Has no title or creation date; its kind comes from the TipoDocumentoModel Tipo.
    /// </summary>
    public class DocumentacaoModel : FileModel
    {
        public bool Avaliado { get; set; }
        public bool Aceito { get; set; }
        public string MotivoRecusa { get; set; }

        public TipoDocumentoModel Tipo { get; set; }

        public IList<FichaInscricaoModel> FichasVinculadas { get; set; }
    }

    public class DocumentacaoFichaModel
    {
        public IList<DocumentacaoModel> Documentacao { get; set; } = new List<DocumentacaoModel>();
        public IList<Tuple<int, string>> FichasDisponiveis { get; set; } = new List<Tuple<int, string>>();
    }

    /// <summary>
    /// Unlike DocumentacaoModel's own FichasVinculadas, this pairs one document with lighter
    /// FichaParaListagemModel code and title entries.
    /// </summary>
    public class DocumentoEnviadoModel
    {
        public IList<FichaParaListagemModel> FichasVinculadas { get; set; }
        public DocumentacaoModel Documento { get; set; }
    }

    public class TipoAcoesPosterioresModel: Model
    {
        public string Descricao { get; set; }
    }
    #endregion
}
