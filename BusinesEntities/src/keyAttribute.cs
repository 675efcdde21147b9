namespace BusinesEntities
{
    /// <summary>
    /// C# is case-sensitive, so [key] binds to this attribute rather than to DataAnnotations Key.
    /// The entity keys here use the full name to avoid that.
    /// </summary>
    internal class keyAttribute : System.Attribute
    {
    }
}
