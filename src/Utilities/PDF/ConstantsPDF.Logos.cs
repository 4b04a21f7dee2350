namespace FENSATOR.Utilities.PDF
{
    public static partial class ConstantsPDF
    {
        // The logos' art is missing: each is a blank placeholder, a 3x1 white PNG.
        const string base64LogoCultura = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAABCAAAAAA+i0toAAAADElEQVR42mP4//8/AAX+Av4zEpUUAAAAAElFTkSuQmCC";
        const string base64LogoSeduce = base64LogoCultura;
    }
}
