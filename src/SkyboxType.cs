/*
 * Skybox variants, numbered from Main at 0 to Infinite at 3.
 */
namespace Eltanix
{
    public enum SkyboxType
    {
        Main = 0,
        Normal,
        City,
        Infinite
    }
}
