/*
 * Card stores a card as an ordinal number plus three strings, set either by the full constructor
 * or by the property setters. The static fields give a numbering from 0 to 51. Each letter prefix
 * takes a block of 13 values in the order 2 to 10, J, Q, K, A, so a value is 13 × block + offset;
 * for example, H5 = 13 × 2 + 3 = 29. EMPTYCARD = 52 sits just past the last card.
 */
using UnityEngine;
namespace Custom.beans
{
    internal class Card
    {
        private int ordinalValue;
        private string cardinalValue;
        private string suite;
        private string rank;
        public int OrdinalValue {
            get
            {
                return ordinalValue;
            }
            set
            {
                ordinalValue = value;
            }
        }
        public string CardinalValue
        {
            get
            {
                return cardinalValue;
            }
            set
            {
                cardinalValue = value;
            }
        }
        public string Suite
        {
            get
            {
                return suite;
            }
            set
            {
                suite = value;
            }
        }
        public string Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }
        /// <summary>
        /// Stores the arguments as given, with no check that ordinalValue agrees with suite and
        /// rank.
        /// </summary>
        public Card(int ordinalValue, string cardinalValue, string suite, string rank)
        {
            this.ordinalValue = ordinalValue;
            this.cardinalValue = cardinalValue;
            this.suite = suite;
            this.rank = rank;
        }
        /// <summary>
        /// Leaves ordinalValue at 0, which is the same number as C2, and cardinalValue at null,
        /// while suite and rank become empty strings.
        /// </summary>
        public Card()
        {
            this.suite = "";
            this.rank = "";
        }
        /// <summary>
        /// These are mutable static fields, not constants, so they cannot be case labels in a
        /// switch and can be reassigned at runtime.
        /// </summary>
        public static int C2 = 0;
        public static int C3 = 1;
        public static int C4 = 2;
        public static int C5 = 3;
        public static int C6 = 4;
        public static int C7 = 5;
        public static int C8 = 6;
        public static int C9 = 7;
        public static int C10 = 8;
        public static int CJ = 9;
        public static int CQ = 10;
        public static int CK = 11;
        public static int CA = 12;
        public static int D2 = 13;
        public static int D3 = 14;
        public static int D4 = 15;
        public static int D5 = 16;
        public static int D6 = 17;
        public static int D7 = 18;
        public static int D8 = 19;
        public static int D9 = 20;
        public static int D10 = 21;
        public static int DJ = 22;
        public static int DQ = 23;
        public static int DK = 24;
        public static int DA = 25;
        public static int H2 = 26;
        public static int H3 = 27;
        public static int H4 = 28;
        public static int H5 = 29;
        public static int H6 = 30;
        public static int H7 = 31;
        public static int H8 = 32;
        public static int H9 = 33;
        public static int H10 = 34;
        public static int HJ = 35;
        public static int HQ = 36;
        public static int HK = 37;
        public static int HA = 38;
        public static int S2 = 39;
        public static int S3 = 40;
        public static int S4 = 41;
        public static int S5 = 42;
        public static int S6 = 43;
        public static int S7 = 44;
        public static int S8 = 45;
        public static int S9 = 46;
        public static int S10 = 47;
        public static int SJ = 48;
        public static int SQ = 49;
        public static int SK = 50;
        public static int SA = 51;
        /// <summary>
        /// One above SA, so a range check of 0 to 51 separates real card values from this marker.
        /// </summary>
        public static int EMPTYCARD = 52;
    }
}
