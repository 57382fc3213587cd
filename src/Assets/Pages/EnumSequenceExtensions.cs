/*
 * Turns a numbering sequence into the first caption number (offset) and the gap between captions
 * (step). Even gives 2, 4, 6; Natural gives 1, 2, 3; Odd gives 1, 3, 5. The pair matches the
 * (offset, step) constructor of NumbersCaptionStrategy. A value with no case here falls back to 1
 * for both.
 */
namespace Assets.Pages
{
    public static class EnumSequenceExtensions
    {
        public static int GetOffset(this OptionsProvider.EnumSequence sequence)
        {
            int offset = 1;
            switch (sequence)
            {
                case OptionsProvider.EnumSequence.Even:
                    offset = 2;
                    break;
                case OptionsProvider.EnumSequence.Natural:
                    offset = 1;
                    break;
                case OptionsProvider.EnumSequence.Odd:
                    offset = 1;
                    break;
            }

            return offset;
        }

        public static int GetStep(this OptionsProvider.EnumSequence sequence)
        {
            int step = 1;
            switch (sequence)
            {
                case OptionsProvider.EnumSequence.Even:
                    step = 2;
                    break;
                case OptionsProvider.EnumSequence.Natural:
                    step = 1;
                    break;
                case OptionsProvider.EnumSequence.Odd:
                    step = 2;
                    break;
            }

            return step;
        }
    }
}
