/*
 * Three restricted display styles: DropDown, Toolbox and Button, numbered 0 to 2.
 */
namespace Inspector
{
    public enum RestrictDisplay
    {
        DropDown,
        Toolbox,
        Button,
    }
}
