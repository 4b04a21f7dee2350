// Placeholder: the two logos' art is missing, so each is a blank 3x1 white PNG.
namespace FENSATOR.Utilities.PDF
{
    public static partial class ConstantsPDF
    {
        const string base64LogoCultura = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAABCAAAAAA+i0toAAAADElEQVR42mP4//8/AAX+Av4zEpUUAAAAAElFTkSuQmCC";
        const string base64LogoSeduce = base64LogoCultura;
    }
}
