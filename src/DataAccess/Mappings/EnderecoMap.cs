/*
 * Maps addresses to fensator.endereco as plain columns, with no references of their own. Directors
 * and proponents reach them through id_endereco with Cascade.All.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class EnderecoMap : EntityMap<Endereco>
    {
        public EnderecoMap()
        {
            Schema("fensator");
            Table("endereco");
            Map(x => x.Cep, "cep");
            Map(x => x.Logradouro, "logradouro");
            Map(x => x.Complemento, "complemento");
            Map(x => x.Numero, "numero");
            Map(x => x.Bairro, "bairro");
            Map(x => x.Municipio, "municipio");
            Map(x => x.UF, "uf");
            Map(x => x.Tipo, "tipo");
        }
    }
}
