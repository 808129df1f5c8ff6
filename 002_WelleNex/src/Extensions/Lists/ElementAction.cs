namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Was mit einem Eintrag einer Liste geschieht: neu, geändert oder gelöscht.
    /// </summary>
    public enum ElementAction
    {
        Insert,
        Update,
        Delete
    }
}
