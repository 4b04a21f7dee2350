/*
 * Holds one address as plain strings (postal code, street, complement, number, district,
 * municipality, state), plus a TipoEndereco value that marks its kind.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
	public class EnderecoModel : Model
	{
		#region "Atributos"

		public string Cep { get; set; }

		public string Logradouro { get; set; }

		public string Complemento { get; set; }

		public string Numero { get; set; }

		public string Bairro { get; set; }

		public string Municipio { get; set; }

        public string UF { get; set; }

		public TipoEndereco Tipo { get; set; }

		#endregion
	}
}
