/*
 * Contexts in which a character avatar is shown, starting at TeamSelection as 0.
 */
namespace Eltanix
{
    public enum CharacterAvatarType
    {
        TeamSelection = 0,
        TeamSelectionLittle,
        Transformation,
        HUD   
    }
}
