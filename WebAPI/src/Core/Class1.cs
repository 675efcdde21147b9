using System;

namespace WebAPI.Core
{
    public static class FormControl
    {
        /// <summary>
        /// Null and zero both return zero; any other value is rounded to three decimal places, e.g.
        /// 12.34567 becomes 12.346.
        /// </summary>
        public static decimal GetDoubleValue(this decimal? txt)
        {
            if (txt == null || txt == 0)
            {
                return decimal.Zero;
            }
            else
            {
                try
                {
                    return Convert.ToDecimal(Math.Round(Convert.ToDecimal(txt), 3));

                }
                catch
                {
                    return decimal.Zero;
                }
            }
        }

        public static decimal GetDoubleValue(this decimal txt)
        {
            return GetDoubleValue((decimal?)txt);
        }

    }

    public class Class1
    {
    }
}
