/*
 * Declares a single parameterless Init method for implementers.
 */
namespace Game.Scripts
{
    public interface IGameStartListener
    {
        void Init();
    }
}
