// Stand-in for Unity Analytics (UnityEngine.Analytics): only the Gender enum the module imports.
namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }
}
