/*
 * Lists the app's menu entries: six content categories followed by navigation and settings items.
 */
namespace SeldeTra.Models
{
    public enum MenuItemType
    {
        Politique,
        International,
        Economy,
        Sport,
        Techno,
        Sante,
        Sources,
        About,
        Parametres,
        Exit
    }
}
