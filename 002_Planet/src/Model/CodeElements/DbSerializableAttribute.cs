using System;

namespace Planet.CodeElements
{
    /// <summary>
    /// Marks a model class whose state may be stored in the local database. It carries no data;
    /// it only tags the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DbSerializableAttribute : Attribute
    {
    }
}
