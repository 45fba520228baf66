/*
 * Carries a settler's name, set once at construction.
 */
namespace ElleLia.VF.Settlement.Logic
{
    public class SettlerBaseInfo
    {
        public SettlerBaseInfo(string p_name)
        {
            Name = p_name;
        }

        public string Name { get; }
    }
}
