using System;

namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Names a view model under which a view locator finds it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class LocatorAttribute : Attribute
    {
        public LocatorAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Supplies data (XML text) from an external source.
    /// </summary>
    public delegate string LoadDataDelegate();
}
