/*
 * Tells a scrip window that adds a trigger from one that modifies it.
 */
namespace UserControls
{
    public enum ScripWindow
    {
        AddTrigger,
        ModifyTrigger
    }
}
