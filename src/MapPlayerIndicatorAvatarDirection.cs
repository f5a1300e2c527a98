/*
 * Five facings for the map avatar, sweeping from Right through Up to Left.
 */
namespace Eltanix
{
    public enum MapPlayerIndicatorAvatarDirection
    {        
        Right = 0,
        RightUp,
        Up,
        LeftUp,
        Left
    }
}
