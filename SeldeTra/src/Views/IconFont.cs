/*
 * Holds icon glyphs as string constants for use with an icon font. Each value is a code point in
 * Unicode's Supplementary Private Use Area-A, so it draws as the intended icon only when the text
 * uses a font that maps those code points. Outside such a font it appears as a missing glyph.
 */
namespace SeldeTra.Views
{
    ///<Summary>
    ///https://cdn.materialdesignicons.com/5.1.45/
    ///</Summary>
    internal static class IconFont
    {


        /// <summary>
        /// A \U escape above U+FFFF becomes a UTF-16 surrogate pair, so each of these strings has
        /// Length 2, not 1. Because these are const, their values are copied into the code that
        /// uses them at compile time. Changing one requires rebuilding the code that reads it.
        /// </summary>
        public const string AccountBoxOutline = "\U000F0007";
        public const string Alarm = "\U000F0020";
        public const string AlertOutline = "\U000F002A";
        public const string Apps = "\U000F003B";
        public const string Attachment = "\U000F0066";
        public const string Barcode = "\U000F0071";
        public const string BarcodeScan = "\U000F0072";
        public const string BellOutline = "\U000F009C";
        public const string BlockHelper = "\U000F00AD";
        public const string Calendar = "\U000F00ED";
        public const string CalendarMultipleCheck = "\U000F00F2";
        public const string CameraFrontVariant = "\U000F0103";
        public const string CheckboxMarkedOutline = "\U000F0135";
        public const string CoffeeToGo = "\U000F0177";
        public const string CommentOutline = "\U000F0182";
        public const string Drag = "\U000F01DB";
        public const string ExitToApp = "\U000F0206";
        public const string FileOutline = "\U000F0224";
        public const string FilterOutline = "\U000F0233";
        public const string FlagOutline = "\U000F023D";
        public const string Fingerprint = "\U000F0237";
        public const string GooglePlay = "\U000F02BC";
        public const string Import = "\U000F02FA";
        public const string Key = "\U000F0306";
        public const string Keyboard = "\U000F030C";

    }
}
