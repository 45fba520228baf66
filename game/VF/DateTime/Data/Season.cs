/*
 * The four seasons, numbered from zero in order from Spring to Winter.
 */
namespace ElleLia.VF.DateTime.Data
{
    public enum Season
    {
        Spring = 0,
        Summer = 1,
        Autumn = 2,
        Winter = 3,
    }
}
