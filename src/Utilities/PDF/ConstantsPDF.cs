/*
 * Exposes two byte arrays, each decoded from a Base64 string whenever its property is read.
 */
using System;

namespace FENSATOR.Utilities.PDF
{
    public static partial class ConstantsPDF
    {
        public static byte[] LogoCultura
        {
            // Each read decodes again and returns a new array.
            get { return Convert.FromBase64String(base64LogoCultura); }
        }
        public static byte[] LogoSeduce
        {
            get { return Convert.FromBase64String(base64LogoSeduce); }
        }
    }
}
