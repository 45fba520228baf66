/*
 * Declares no members; it serves only as a type to implement.
 */
namespace ElleLia.Core.Detection.Data
{
    public interface IDetectable
    {
    }
}
