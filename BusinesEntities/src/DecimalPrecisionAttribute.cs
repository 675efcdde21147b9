using System;

namespace BusinesEntities
{
    /// <summary>
    /// Precision and scale for a decimal column. Read by DecimalPrecisionAttributeConvention,
    /// which passes both values to EF's HasPrecision.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class DecimalPrecisionAttribute : Attribute
    {
        public DecimalPrecisionAttribute(byte precision, byte scale)
        {
            Precision = precision;
            Scale = scale;
        }

        public byte Precision { get; set; }
        public byte Scale { get; set; }
    }
}
