/*
 * Dated rate sheet held as one row of double values, each with an explicit backing field. The
 * values form parallel series: K12 to K24 with KPladium and KPlatinum, the same K12 to K24 names
 * with a Gram10 suffix, and again with a Tola suffix plus PladiumTola and PlatinumTola, followed
 * by P, S and their Gram10 and Tola forms. Every accessor only stores and returns its field, so
 * nothing here derives one series from another. Writing K18 leaves K18Gram10 and K18Tola
 * unchanged, so whatever fills the row must set each one. BranchId and UserId are plain columns
 * like those on Item and Order.
 */
namespace BusinesEntities
{
    public class GoldRate
    {
        /// <summary>
        /// Unlike Branch or PasaRate, this identifier carries no Key attribute.
        /// </summary>
        public int GoldRateId { get; set; }
        /// <summary>
        /// Stored as a full DateTime and nothing here strips the time part, so two rates on the
        /// same day differ if their times differ.
        /// </summary>
        public System.DateTime RateDate { get; set; }
        /// <summary>
        /// First series: K12 through K24 in steps of one, then KPladium and KPlatinum. Each
        /// property is a plain get and set over its private field, so the double default of 0
        /// cannot be told apart from a rate set to 0.
        /// </summary>
        private double k12;
        public double K12 { get { return k12; } set { k12 = value; } }
        private double k13;
        public double K13 { get { return k13; } set { k13 = value; } }
        private double k14;
        public double K14 { get { return k14; } set { k14 = value; } }
        private double k15;
        public double K15 { get { return k15; } set { k15 = value; } }
        private double k16;
        public double K16 { get { return k16; } set { k16 = value; } }
        private double k17;
        public double K17 { get { return k17; } set { k17 = value; } }
        private double k18;
        public double K18 { get { return k18; } set { k18 = value; } }
        private double k19;
        public double K19 { get { return k19; } set { k19 = value; } }
        private double k20;
        public double K20 { get { return k20; } set { k20 = value; } }
        private double k21;
        public double K21 { get { return k21; } set { k21 = value; } }
        private double k22;
        public double K22 { get { return k22; } set { k22 = value; } }
        private double k23;
        public double K23 { get { return k23; } set { k23 = value; } }
        private double k24;
        public double K24 { get { return k24; } set { k24 = value; } }
        private double kPladium;
        public double KPladium { get { return kPladium; } set { kPladium = value; } }
        private double kPlatinum;
        public double KPlatinum { get { return kPlatinum; } set { kPlatinum = value; } }

        /// <summary>
        /// Gram10 series for K12 through K24 only. It has no palladium or platinum entry, unlike
        /// the first and Tola series, and its values are independent of the first series.
        /// </summary>
        private double k12Gram10;
        public double K12Gram10 { get { return k12Gram10; } set { k12Gram10 = value; } }
        private double k13Gram10;
        public double K13Gram10 { get { return k13Gram10; } set { k13Gram10 = value; } }
        private double k14Gram10;
        public double K14Gram10 { get { return k14Gram10; } set { k14Gram10 = value; } }
        private double k15Gram10;
        public double K15Gram10 { get { return k15Gram10; } set { k15Gram10 = value; } }
        private double k16Gram10;
        public double K16Gram10 { get { return k16Gram10; } set { k16Gram10 = value; } }
        private double k17Gram10;
        public double K17Gram10 { get { return k17Gram10; } set { k17Gram10 = value; } }
        private double k18Gram10;
        public double K18Gram10 { get { return k18Gram10; } set { k18Gram10 = value; } }
        private double k19Gram10;
        public double K19Gram10 { get { return k19Gram10; } set { k19Gram10 = value; } }
        private double k20Gram10;
        public double K20Gram10 { get { return k20Gram10; } set { k20Gram10 = value; } }
        private double k21Gram10;
        public double K21Gram10 { get { return k21Gram10; } set { k21Gram10 = value; } }
        private double k22Gram10;
        public double K22Gram10 { get { return k22Gram10; } set { k22Gram10 = value; } }
        private double k23Gram10;
        public double K23Gram10 { get { return k23Gram10; } set { k23Gram10 = value; } }
        private double k24Gram10;
        public double K24Gram10 { get { return k24Gram10; } set { k24Gram10 = value; } }

        /// <summary>
        /// Tola series for K12 through K24, kept separately from the Gram10 series.
        /// </summary>
        private double k12Tola;
        public double K12Tola { get { return k12Tola; } set { k12Tola = value; } }
        private double k13Tola;
        public double K13Tola { get { return k13Tola; } set { k13Tola = value; } }
        private double k14Tola;
        public double K14Tola { get { return k14Tola; } set { k14Tola = value; } }
        private double k15Tola;
        public double K15Tola { get { return k15Tola; } set { k15Tola = value; } }
        private double k16Tola;
        public double K16Tola { get { return k16Tola; } set { k16Tola = value; } }
        private double k17Tola;
        public double K17Tola { get { return k17Tola; } set { k17Tola = value; } }
        private double k18Tola;
        public double K18Tola { get { return k18Tola; } set { k18Tola = value; } }
        private double k19Tola;
        public double K19Tola { get { return k19Tola; } set { k19Tola = value; } }
        private double k20Tola;
        public double K20Tola { get { return k20Tola; } set { k20Tola = value; } }
        private double k21Tola;
        public double K21Tola { get { return k21Tola; } set { k21Tola = value; } }
        private double k22Tola;
        public double K22Tola { get { return k22Tola; } set { k22Tola = value; } }
        private double k23Tola;
        public double K23Tola { get { return k23Tola; } set { k23Tola = value; } }
        private double k24Tola;
        public double K24Tola { get { return k24Tola; } set { k24Tola = value; } }
        /// <summary>
        /// Only the Tola series adds PladiumTola and PlatinumTola; the first series names them
        /// KPladium and KPlatinum.
        /// </summary>
        private double pladiumTola;
        public double PladiumTola { get { return pladiumTola; } set { pladiumTola = value; } }
        private double platinumTola;
        public double PlatinumTola { get { return platinumTola; } set { platinumTola = value; } }

        /// <summary>
        /// Nullable, so null can mark a missing value, which the non-nullable doubles beside it
        /// cannot show.
        /// </summary>
        public double? DollorOunceRate { get; set; }
        /// <summary>
        /// P, PGram10 and PTola form a three-value group shaped like the K series, each with its
        /// own field and no link to the others.
        /// </summary>
        private double p;
        public double P { get { return p; } set { p = value; } }
        private double pGram10;
        public double PGram10 { get { return pGram10; } set { pGram10 = value; } }
        private double pTola;
        public double PTola { get { return pTola; } set { pTola = value; } }
        /// <summary>
        /// Nullable like DollorOunceRate; it sits beside S, SGram10 and STola, but none of them
        /// reads it.
        /// </summary>
        public double? SilverGram { get; set; }
        private double s;
        public double S { get { return s; } set { s = value; } }
        private double sGram10;
        public double SGram10 { get { return sGram10; } set { sGram10 = value; } }
        private double sTola;
        public double STola { get { return sTola; } set { sTola = value; } }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
