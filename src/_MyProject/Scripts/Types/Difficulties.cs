/*
 * Lists difficulty levels, with None first as the default value.
 */
namespace Game.Scripts
{
    public enum Difficulties
    {
        None,
        Easy,
        Normal,
        Hard
    }
}
