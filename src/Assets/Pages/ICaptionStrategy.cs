/*
 * Maps an item index to a caption string and to a sound name.
 */
namespace Assets.Pages
{
    public interface ICaptionStrategy
    {
        string GetCaption(int index);
        string GetSoundName(int index);
    }
}
