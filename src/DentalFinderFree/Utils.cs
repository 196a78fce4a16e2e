/*
 * Maps tooth and matching status values to relative file paths of bitmap images and icons under a
 * Resources folder. Each of the four lookup methods is a switch over one enum that returns one of
 * the static path properties below. Any value not named in a switch falls back to the no-info
 * path. The MatchingStatus overloads add a mismatch case that the ToothStatus overloads do not
 * have.
 */
namespace DentalFinderFree
{
    internal class Utils
    {
        /// <summary>
        /// Bitmap paths, one per status, used by both GetImagePath overloads. The no-info and
        /// mismatch paths have no setter, so they keep their initial values.
        /// </summary>
        private static string ToothExistPath { get; set; } = @"Resources/exist.bmp";
        private static string ToothSoundPath { get; set; } = @"Resources/sound.bmp";
        private static string ToothFillingPath { get; set; } = @"Resources/filling.bmp";
        private static string ToothCrownPath { get; set; } = @"Resources/crown.bmp";
        private static string ToothMissingPath { get; set; } = @"Resources/missing.bmp";
        private static string ToothNoinfoPath { get; } = @"Resources/noinfo.bmp";
        private static string ToothMisMatchPath { get; } = @"Resources/mismatch.bmp";

        /// <summary>
        /// Icon paths that mirror the bitmap paths above, differing only in the .ico extension, and
        /// used by both GetIconPath overloads.
        /// </summary>
        private static string IconExistPath { get; set; } = @"Resources/exist.ico";
        private static string IconSoundPath { get; set; } = @"Resources/sound.ico";
        private static string IconFillingPath { get; set; } = @"Resources/filling.ico";
        private static string IconCrownPath { get; set; } = @"Resources/crown.ico";
        private static string IconMissingPath { get; set; } = @"Resources/missing.ico";
        private static string IconNoinfoPath { get; } = @"Resources/noinfo.ico";
        private static string IconMisMatchPath { get; } = @"Resources/mismatch.ico";

        /// <summary>
        /// Gets the bitmap path for a tooth status; for example, Filling yields
        /// "Resources/filling.bmp". The default branch catches values outside the named cases, such
        /// as an integer cast to the enum, and returns the no-info bitmap instead of throwing.
        /// </summary>
        public static string GetImagePath(ToothStatus status)
        {
            switch (status)
            {
                case ToothStatus.Exist:
                    return ToothExistPath;
                case ToothStatus.Sound:
                    return ToothSoundPath;
                case ToothStatus.Filling:
                    return ToothFillingPath;
                case ToothStatus.Crown:
                    return ToothCrownPath;
                case ToothStatus.Missing:
                    return ToothMissingPath;
                case ToothStatus.NoInfo:
                    return ToothNoinfoPath;
                default:
                    return ToothNoinfoPath;
            }
        }

        /// <summary>
        /// Gets the bitmap path for a matching status. Members named like the ToothStatus ones
        /// share the same bitmap, so both enums display the same picture for the same state.
        /// </summary>
        public static string GetImagePath(MatchingStatus status)
        {
            switch (status)
            {
                case MatchingStatus.Exist:
                    return ToothExistPath;
                case MatchingStatus.Sound:
                    return ToothSoundPath;
                case MatchingStatus.Filling:
                    return ToothFillingPath;
                case MatchingStatus.Crown:
                    return ToothCrownPath;
                case MatchingStatus.Missing:
                    return ToothMissingPath;
                case MatchingStatus.NoInfo:
                    return ToothNoinfoPath;
                // MisMatch is the only case with an image that no ToothStatus value maps to.
                case MatchingStatus.MisMatch:
                    return ToothMisMatchPath;
                default:
                    return ToothNoinfoPath;
            }
        }

        /// <summary>
        /// Icon counterpart of the ToothStatus image lookup, with the same fallback to the no-info
        /// icon.
        /// </summary>
        public static string GetIconPath(ToothStatus status)
        {
            switch (status)
            {
                case ToothStatus.Exist:
                    return IconExistPath;
                case ToothStatus.Sound:
                    return IconSoundPath;
                case ToothStatus.Filling:
                    return IconFillingPath;
                case ToothStatus.Crown:
                    return IconCrownPath;
                case ToothStatus.Missing:
                    return IconMissingPath;
                case ToothStatus.NoInfo:
                    return IconNoinfoPath;
                default:
                    return IconNoinfoPath;
            }
        }

        /// <summary>
        /// Icon counterpart of the MatchingStatus image lookup, including the mismatch icon that
        /// only this overload returns.
        /// </summary>
        public static string GetIconPath(MatchingStatus status)
        {
            switch (status)
            {
                case MatchingStatus.Exist:
                    return IconExistPath;
                case MatchingStatus.Sound:
                    return IconSoundPath;
                case MatchingStatus.Filling:
                    return IconFillingPath;
                case MatchingStatus.Crown:
                    return IconCrownPath;
                case MatchingStatus.Missing:
                    return IconMissingPath;
                case MatchingStatus.NoInfo:
                    return IconNoinfoPath;
                case MatchingStatus.MisMatch:
                    return IconMisMatchPath;
                default:
                    return IconNoinfoPath;
            }
        }
    }
}
