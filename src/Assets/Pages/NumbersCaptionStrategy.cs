/*
 * Numeric captions: index i shows offset + i × step, so offset 2 and step 2 give 2, 4, 6. The
 * sound name is the caption with 'n' in front, as in "n4".
 */
namespace Assets.Pages
{
    public class NumbersCaptionStrategy : ICaptionStrategy
    {
        private int _offset;
        private int _step;

        public NumbersCaptionStrategy(int offset, int step)
        {
            _offset = offset;
            _step = step;
        }

        public string GetCaption(int index)
        {
            return (_offset + index * _step).ToString();
        }

        public string GetSoundName(int index)
        {
            return 'n' + GetCaption(index);
        }
    }
}
