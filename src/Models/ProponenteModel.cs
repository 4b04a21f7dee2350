#if !Dominio

using FrameworkWebApi.Models;

using FENSATOR.Entities.Enums;

using System;



namespace FENSATOR.Models
{
    #region Models

    public class ProponenteModel : PessoaModel
    {

        public TipoPessoa? Tipo { get; set; }

        public string Cnpj { get; set; }

        public bool? FinsLucrativos { get; set; }

        public string Site { get; set; }

        public string NomeResponsavelEmpresa { get; set; }

        public string RgResponsavelEmpresa { get; set; }

        public string CpfResponsavelEmpresa { get; set; }

        public string NomeDiretorEmpresa { get; set; }

        public string RG { get; set; }

        public DirigenteModel Dirigente { get; set; }

        public String Usuario { get; set; }

        public String Senha { get; set; }

        public DeclaracaoProponenteModel Declaracao { get; set; }

    }
    #endregion
}

#endif
