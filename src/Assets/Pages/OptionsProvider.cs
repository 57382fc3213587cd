/*
 * Typed, persisted game settings built on OptionsProviderBase. Each property reads its key with a
 * default when nothing is stored, and writes back through Save. Enum settings are saved as int and
 * cast back to the enum on read. Only PlaySoundEffects raises a property-changed notification
 * after saving, named by its key.
 */
using Assets.FenvilorLib.Unity3D.LocalStorage;

namespace Assets.Pages
{
    public class OptionsProvider : OptionsProviderBase
    {
        private const string PlayFinishMusicName = "PlayFinishMusic";
        private const bool PlayFinishMusicDefault = true;

        private const string PlayPointsSoundName = "PlayPointsSound";
        private const bool PlayPointsSoundDefault = true;

        private const string PlayTitleSoundName = "PlayTitleSound";
        private const bool PlayTitleSoundDefault = true;

        private const string PlaySoundEffectsName = "PlaySoundEffects";
        private const bool PlaySoundEffectsDefault = true;

        private const string HintModeName = "HintMode";
        private const EnumHint HintModeDefault = EnumHint.ThreeSeconds;

        private const string SequenceModeName = "SequenceMode";
        private const EnumSequence SequenceModeDefault = EnumSequence.Natural;

        private const string CaptionModeName = "CaptionMode";
        private const EnumCaption CaptionModeDefault = EnumCaption.Numbers;

        private const string LastPuzzleName = "LastPuzzle";
        private const int LastPuzzleNumberDefault = 0;

        /// <summary>
        /// No explicit values are given, so the stored ints follow declaration order: UpperCase 0,
        /// LowerCase 1, Numbers 2. Reordering the members would change what saved settings mean.
        /// </summary>
        public enum EnumCaption
        {
            UpperCase,
            LowerCase,
            Numbers
        }

        /// <summary>
        /// These ints are what gets saved, so changing them would reinterpret values already
        /// stored.
        /// </summary>
        public enum EnumHint
        {
            Never = -1,
            Always = 0,

            // ReSharper disable once InconsistentNaming
            ThreeSeconds = 3
        }

        public enum EnumSequence
        {
            Natural = 0,
            Odd = 1,
            Even = 2
        }

        public EnumCaption CaptionMode
        {
            get
            {
                // The setter stores an int, so the value is read as int and then cast to the enum.
                // A missing key yields Numbers.
                return (EnumCaption)(int) GetValueOrDefault(CaptionModeName, CaptionModeDefault);
            }
            set
            {
                Save(CaptionModeName, (int)value);
            }
        }

        public int LastPuzzle
        {
            get
            {
                // With nothing saved, this returns 0.
                return (int)GetValueOrDefault(LastPuzzleName, LastPuzzleNumberDefault);
            }
            set
            {
                Save(LastPuzzleName, value);
            }
        }

        public bool PlayFinishMusic
        {
            get
            {
                return (bool)GetValueOrDefault(PlayFinishMusicName, PlayFinishMusicDefault);
            }
            set
            {
                Save(PlayFinishMusicName, value);
            }
        }

        public bool PlayPointsSound
        {
            get
            {
                return (bool)GetValueOrDefault(PlayPointsSoundName, PlayPointsSoundDefault);
            }
            set
            {
                Save(PlayPointsSoundName, value);
            }
        }

        public bool PlayTitleSound
        {
            get
            {
                return (bool)GetValueOrDefault(PlayTitleSoundName, PlayTitleSoundDefault);
            }
            set
            {
                Save(PlayTitleSoundName, value);
            }
        }

        public bool PlaySoundEffects
        {
            get
            {
                return (bool)GetValueOrDefault(PlaySoundEffectsName, PlaySoundEffectsDefault);
            }
            set
            {
                Save(PlaySoundEffectsName, value);
                // Listeners, such as code that updates sound volumes, are told only about this
                // setting's changes.
                OnPropertyChanged(PlaySoundEffectsName);
            }
        }

        public EnumSequence SequenceMode
        {
            get
            {
                return (EnumSequence)(int) GetValueOrDefault(SequenceModeName, SequenceModeDefault);
            }
            set
            {
                Save(SequenceModeName, (int) value);
            }
        }

        public EnumHint HintMode
        {
            get
            {
                return (EnumHint)(int) GetValueOrDefault(HintModeName, HintModeDefault);
            }
            set
            {
                Save(HintModeName, (int) value);
            }
        }
    }
}
