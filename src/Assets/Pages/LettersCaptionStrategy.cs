namespace Assets.Pages
{
    public class LettersCaptionStrategy : ICaptionStrategy
    {
        private bool _upperCase;

        public LettersCaptionStrategy(bool upperCase)
        {
            _upperCase = upperCase;
        }

        public string GetCaption(int index)
        {
            // Index 0 gives "A" (or "a"), index 2 gives "C".
            var letter = ((char)('A' + index)).ToString();
            return _upperCase ? letter : letter.ToLowerInvariant();
        }

        /// <summary>
        /// A letter's name sounds the same in either case, so "a" and "A" share the voice "lA".
        /// </summary>
        public string GetSoundName(int index)
        {
            return 'l' + ((char)('A' + index)).ToString();
        }
    }
}
