/*
 * Names the selectable fonts and colour themes. Each enum's first member has value 0.
 */
namespace SeldeTra.Views
{
    public enum nFont { MarkaziText, Harmattan, BalooThambi2, ZahraRegular, UbuntuMono, Nunito }
    public enum nTheme { Vert, Move, Grey, Blue, Black, White }
}
