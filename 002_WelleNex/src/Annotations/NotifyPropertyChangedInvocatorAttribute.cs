using System;

namespace WelleNex.Annotations
{
    /// <summary>
    /// Kennzeichnet die Methode, die PropertyChanged für eine Eigenschaft auslöst (Hinweis für die
    /// Code-Analyse, ohne Wirkung zur Laufzeit).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
