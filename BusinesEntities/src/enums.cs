namespace BusinesEntities
{
    /// <summary>
    /// Holder for the project's enums, imported with "using static BusinesEntities.enums".
    /// </summary>
    public static class enums
    {
    }
}
