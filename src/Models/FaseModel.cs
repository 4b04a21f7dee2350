#if !Dominio

using FrameworkWebApi.Models;
using Newtonsoft.Json;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;


using System;
using System.Collections.Generic;

namespace FENSATOR.Models
{

    #region Models

    public class FaseModel : Model
    {
        public string Descricao { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataInicio { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataFim { get; set; }

        public IList<RoleModel> Roles { get; set; }

        public TipoFaseModel Tipo { get; set; }
    }

    #endregion
}

#endif
