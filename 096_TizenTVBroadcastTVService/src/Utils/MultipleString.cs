/*
 * Maps a three-letter or two-letter language code, packed one character per byte into the low 24
 * bits of an integer, to a group language code used for multi-sound selection. MultipleSound first
 * runs a privilege check, then folds the input to lower case with LowerLangCode and scans the
 * static MTSSIGroup table row by row. Each row holds the group's result in column 0, followed by
 * up to eight codes that map to it and ended by -1, and an all -1 row ends the table. The
 * ISO639LanguageCode enum supplies the packed values the table is built from, and the first row
 * containing the folded code decides the result.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Utils
{
    /// <summary>
    /// Every member is static, and the internal constructor keeps code outside the assembly from
    /// creating instances, which the lookup never needs.
    /// </summary>
    public class MultipleString
    {
        /// <summary>
        /// Each member packs its letters with the first character in bits 16 to 23, the second in
        /// bits 8 to 15 and the third in bits 0 to 7, all in lower case, so the values compare
        /// directly against what LowerLangCode returns.
        /// </summary>
        public enum ISO639LanguageCode
        {
            /// <summary>
            /// For example 'e' is 0x65, 'n' is 0x6E and 'g' is 0x67, so ENG is 0x650000 | 0x6E00 |
            /// 0x67 = 0x656E67.
            /// </summary>
            ENG = ((int)'e' << 16) | ('n' << 8) | 'g',
            ENM = ((int)'e' << 16) | ('n' << 8) | 'm',
            ANG = ((int)'a' << 16) | ('n' << 8) | 'g',
            /// <summary>
            /// Members ending in 0 hold a two-letter code whose low byte is zero, so this one is
            /// 0x656E00 and stays distinct from every three-letter value that starts with the same
            /// two letters.
            /// </summary>
            EN0 = ((int)'e' << 16) | ('n' << 8),

            SPA = ((int)'s' << 16) | ('p' << 8) | 'a',
            ESL = ((int)'e' << 16) | ('s' << 8) | 'l',
            ES0 = ((int)'e' << 16) | ('s' << 8),

            FRE = ((int)'f' << 16) | ('r' << 8) | 'e',
            FRA = ((int)'f' << 16) | ('r' << 8) | 'a',
            FRM = ((int)'f' << 16) | ('r' << 8) | 'm',
            FRO = ((int)'f' << 16) | ('r' << 8) | 'o',
            FR0 = ((int)'f' << 16) | ('r' << 8),

            KOR = ((int)'k' << 16) | ('o' << 8) | 'r',
            KO0 = ((int)'k' << 16) | ('o' << 8),

            JPN = ((int)'j' << 16) | ('p' << 8) | 'n',
            JA0 = ((int)'j' << 16) | ('a' << 8),

            CHI = ((int)'c' << 16) | ('h' << 8) | 'i',
            ZHO = ((int)'z' << 16) | ('h' << 8) | 'o',
            ZH0 = ((int)'z' << 16) | ('h' << 8),
            CHS = ((int)'c' << 16) | ('h' << 8) | 's',
            CON = ((int)'c' << 16) | ('o' << 8) | 'n',

            GER = ((int)'g' << 16) | ('e' << 8) | 'r',
            DEU = ((int)'d' << 16) | ('e' << 8) | 'u',
            GMH = ((int)'g' << 16) | ('m' << 8) | 'h',
            GOH = ((int)'g' << 16) | ('o' << 8) | 'h',
            GEM = ((int)'g' << 16) | ('e' << 8) | 'm',
            DE0 = ((int)'d' << 16) | ('e' << 8),

            ITA = ((int)'i' << 16) | ('t' << 8) | 'a',
            IT0 = ((int)'i' << 16) | ('t' << 8),

            POR = ((int)'p' << 16) | ('o' << 8) | 'r',
            PT0 = ((int)'p' << 16) | ('t' << 8),

            BRA = ((int)'b' << 16) | ('r' << 8) | 'a',

            RUS = ((int)'r' << 16) | ('u' << 8) | 's',
            RU0 = ((int)'r' << 16) | ('u' << 8),

            DUT = ((int)'d' << 16) | ('u' << 8) | 't',
            NLA = ((int)'n' << 16) | ('l' << 8) | 'a',
            NLD = ((int)'n' << 16) | ('l' << 8) | 'd',
            NL0 = ((int)'n' << 16) | ('l' << 8),

            SWE = ((int)'s' << 16) | ('w' << 8) | 'e',
            SVE = ((int)'s' << 16) | ('v' << 8) | 'e',
            SV0 = ((int)'s' << 16) | ('v' << 8),

            BUL = ((int)'b' << 16) | ('u' << 8) | 'l',
            BG0 = ((int)'b' << 16) | ('g' << 8),

            SCR = ((int)'s' << 16) | ('c' << 8) | 'r',
            HRV = ((int)'h' << 16) | ('r' << 8) | 'v',
            HR0 = ((int)'h' << 16) | ('r' << 8),

            CZE = ((int)'c' << 16) | ('z' << 8) | 'e',
            CES = ((int)'c' << 16) | ('e' << 8) | 's',
            CS0 = ((int)'c' << 16) | ('s' << 8),

            GRE = ((int)'g' << 16) | ('r' << 8) | 'e',
            ELL = ((int)'e' << 16) | ('l' << 8) | 'l',
            GRC = ((int)'g' << 16) | ('r' << 8) | 'c',
            EL0 = ((int)'e' << 16) | ('l' << 8),

            HUN = ((int)'h' << 16) | ('u' << 8) | 'n',
            HU0 = ((int)'h' << 16) | ('u' << 8),

            POL = ((int)'p' << 16) | ('o' << 8) | 'l',
            PL0 = ((int)'p' << 16) | ('l' << 8),

            RUM = ((int)'r' << 16) | ('u' << 8) | 'm',
            RON = ((int)'r' << 16) | ('o' << 8) | 'n',
            RO0 = ((int)'r' << 16) | ('o' << 8),

            TUR = ((int)'t' << 16) | ('u' << 8) | 'r',
            OTA = ((int)'o' << 16) | ('t' << 8) | 'a',
            TR0 = ((int)'t' << 16) | ('r' << 8),

            DAN = ((int)'d' << 16) | ('a' << 8) | 'n',
            DA0 = ((int)'d' << 16) | ('a' << 8),

            FIN = ((int)'f' << 16) | ('i' << 8) | 'n',
            FI0 = ((int)'f' << 16) | ('i' << 8),

            NOR = ((int)'n' << 16) | ('o' << 8) | 'r',
            NNO = ((int)'n' << 16) | ('n' << 8) | 'o',
            NOB = ((int)'n' << 16) | ('o' << 8) | 'b',
            NO0 = ((int)'n' << 16) | ('o' << 8),

            SRP = ((int)'s' << 16) | ('r' << 8) | 'p',
            SCC = ((int)'s' << 16) | ('c' << 8) | 'c',
            SR0 = ((int)'s' << 16) | ('r' << 8),

            CYM = ((int)'c' << 16) | ('y' << 8) | 'm',
            WEL = ((int)'w' << 16) | ('e' << 8) | 'l',
            CY0 = ((int)'c' << 16) | ('y' << 8),

            GDH = ((int)'g' << 16) | ('d' << 8) | 'h',
            GLA = ((int)'g' << 16) | ('l' << 8) | 'a',
            GAE = ((int)'g' << 16) | ('a' << 8) | 'e',
            GD0 = ((int)'g' << 16) | ('d' << 8),

            IRI = ((int)'i' << 16) | ('r' << 8) | 'i',
            GAI = ((int)'g' << 16) | ('a' << 8) | 'i',
            MGA = ((int)'m' << 16) | ('g' << 8) | 'a',
            SGA = ((int)'s' << 16) | ('g' << 8) | 'a',
            GLE = ((int)'g' << 16) | ('l' << 8) | 'e',
            GA0 = ((int)'g' << 16) | ('a' << 8),

            SLK = ((int)'s' << 16) | ('l' << 8) | 'k',
            SLO = ((int)'s' << 16) | ('l' << 8) | 'o',

            MAO = ((int)'m' << 16) | ('a' << 8) | 'o',
            MRI = ((int)'m' << 16) | ('r' << 8) | 'i',
            MI0 = ((int)'m' << 16) | ('i' << 8),

            CMN = ((int)'c' << 16) | ('m' << 8) | 'n',
            YUE = ((int)'y' << 16) | ('u' << 8) | 'e',

            HIN = ((int)'h' << 16) | ('i' << 8) | 'n',
            HI0 = ((int)'h' << 16) | ('i' << 8),

            QAA = ((int)'q' << 16) | ('a' << 8) | 'a',
            QAB = ((int)'q' << 16) | ('a' << 8) | 'b',
            QAC = ((int)'q' << 16) | ('a' << 8) | 'c',
            /// <summary>
            /// The middle byte here is a period rather than a letter; LowerLangCode leaves
            /// non-letters as they are, so the value still matches after folding.
            /// </summary>
            VO = ((int)'v' << 16) | ('.' << 8) | 'o',
            ORY = ((int)'o' << 16) | ('r' << 8) | 'y',
            ORG = ((int)'o' << 16) | ('r' << 8) | 'g',

            /// <summary>
            /// The third byte is a space, which keeps this value distinct from AD0, whose third
            /// byte is zero; both are listed in the same MTSSIGroup row and give the same result.
            /// </summary>
            AD = ((int)'a' << 16) | ('d' << 8) | ' ',
            AD0 = ((int)'a' << 16) | ('d' << 8),
            CAT = ((int)'c' << 16) | ('a' << 8) | 't',
            VAL = ((int)'v' << 16) | ('a' << 8) | 'l',
            GLG = ((int)'g' << 16) | ('l' << 8) | 'g',
            GL0 = ((int)'g' << 16) | ('l' << 8),

            EUS = ((int)'e' << 16) | ('u' << 8) | 's',
            EU0 = ((int)'e' << 16) | ('u' << 8),

            TAM = ((int)'t' << 16) | ('a' << 8) | 'm',

            EST = ((int)'e' << 16) | ('s' << 8) | 't',

            ARA = ((int)'a' << 16) | ('r' << 8) | 'a',

            PER = ((int)'p' << 16) | ('e' << 8) | 'r',
            PEO = ((int)'p' << 16) | ('e' << 8) | 'o',

            FAS = ((int)'f' << 16) | ('a' << 8) | 's',

            THA = ((int)'t' << 16) | ('h' << 8) | 'a',

            HEB = ((int)'h' << 16) | ('e' << 8) | 'b',

            IND = ((int)'i' << 16) | ('n' << 8) | 'd',

            VIE = ((int)'v' << 16) | ('i' << 8) | 'e',

            URD = ((int)'u' << 16) | ('r' << 8) | 'd',

            AFR = ((int)'a' << 16) | ('f' << 8) | 'r',

            ZUL = ((int)'z' << 16) | ('u' << 8) | 'l',

            XHO = ((int)'x' << 16) | ('h' << 8) | 'o',

            YOR = ((int)'y' << 16) | ('o' << 8) | 'r',

            IGB = ((int)'i' << 16) | ('g' << 8) | 'b',
            IBO = ((int)'e' << 16) | ('b' << 8) | 'o',

            HAU = ((int)'h' << 16) | ('a' << 8) | 'u',

            SWA = ((int)'s' << 16) | ('c' << 8) | 'a',

            AMH = ((int)'a' << 16) | ('m' << 8) | 'h',

            IRA = ((int)'i' << 16) | ('r' << 8) | 'a',

            FIL = ((int)'f' << 16) | ('i' << 8) | 'l',

            /// <summary>
            /// In MTSSIGroup, UND maps only to itself, as do MUL, N888, GOS and CHS.
            /// </summary>
            UND = ((int)'u' << 16) | ('n' << 8) | 'd',
            LIT = ((int)'l' << 16) | ('i' << 8) | 't',
            LAV = ((int)'l' << 16) | ('a' << 8) | 'v',
            SLV = ((int)'s' << 16) | ('l' << 8) | 'v',
            ALB = ((int)'a' << 16) | ('l' << 8) | 'b',
            SQI = ((int)'s' << 16) | ('q' << 8) | 'i',
            UKR = ((int)'u' << 16) | ('k' << 8) | 'r',
            KAZ = ((int)'k' << 16) | ('a' << 8) | 'z',
            MKD = ((int)'m' << 16) | ('k' << 8) | 'd',
            MAC = ((int)'m' << 16) | ('a' << 8) | 'c',
            MAY = ((int)'m' << 16) | ('a' << 8) | 'y',
            MSA = ((int)'m' << 16) | ('s' << 8) | 'a',

            AKA = ((int)'a' << 16) | ('k' << 8) | 'a',
            AK0 = ((int)'a' << 16) | ('k' << 8),
            TWI = ((int)'t' << 16) | ('w' << 8) | 'i',
            TW0 = ((int)'t' << 16) | ('w' << 8),
            EWE = ((int)'e' << 16) | ('w' << 8) | 'e',
            EE0 = ((int)'e' << 16) | ('e' << 8),
            GAA = ((int)'g' << 16) | ('a' << 8) | 'a',
            NZI = ((int)'n' << 16) | ('z' << 8) | 'i',
            NBL = ((int)'n' << 16) | ('b' << 8) | 'l',
            NSO = ((int)'n' << 16) | ('s' << 8) | 'o',
            SOT = ((int)'s' << 16) | ('o' << 8) | 't',
            ST0 = ((int)'s' << 16) | ('t' << 8),
            SSW = ((int)'s' << 16) | ('s' << 8) | 'w',
            TSO = ((int)'t' << 16) | ('s' << 8) | 'o',
            TS0 = ((int)'t' << 16) | ('s' << 8),
            TSN = ((int)'t' << 16) | ('s' << 8) | 'n',
            TN0 = ((int)'t' << 16) | ('n' << 8),
            VEN = ((int)'v' << 16) | ('e' << 8) | 'n',
            MUL = ((int)'m' << 16) | ('u' << 8) | 'l',
            UZB = ((int)'u' << 16) | ('z' << 8) | 'b',
            UZ0 = ((int)'u' << 16) | ('z' << 8),
            AZE = ((int)'a' << 16) | ('z' << 8) | 'e',
            AZ0 = ((int)'a' << 16) | ('z' << 8),
            MON = ((int)'m' << 16) | ('o' << 8) | 'n',
            MN0 = ((int)'m' << 16) | ('n' << 8),
            BOS = ((int)'b' << 16) | ('o' << 8) | 's',
            BS0 = ((int)'b' << 16) | ('s' << 8),
            BEN = ((int)'b' << 16) | ('e' << 8) | 'n',
            BN0 = ((int)'b' << 16) | ('n' << 8),
            TEL = ((int)'t' << 16) | ('e' << 8) | 'l',
            TE0 = ((int)'t' << 16) | ('e' << 8),
            MAR = ((int)'m' << 16) | ('a' << 8) | 'r',
            MR0 = ((int)'m' << 16) | ('r' << 8),
            KOK = ((int)'k' << 16) | ('o' << 8) | 'k',
            GUJ = ((int)'g' << 16) | ('u' << 8) | 'j',
            GU0 = ((int)'g' << 16) | ('u' << 8),
            KAN = ((int)'k' << 16) | ('a' << 8) | 'n',
            KN0 = ((int)'k' << 16) | ('n' << 8),
            MAL = ((int)'m' << 16) | ('a' << 8) | 'l',
            ML0 = ((int)'m' << 16) | ('l' << 8),
            ORI = ((int)'o' << 16) | ('r' << 8) | 'i',
            OR0 = ((int)'o' << 16) | ('r' << 8),
            PAN = ((int)'p' << 16) | ('a' << 8) | 'n',
            PA0 = ((int)'p' << 16) | ('a' << 8),
            ASM = ((int)'a' << 16) | ('s' << 8) | 'm',
            AS0 = ((int)'a' << 16) | ('s' << 8),
            DAG = ((int)'d' << 16) | ('a' << 8) | 'g',
            XSM = ((int)'x' << 16) | ('s' << 8) | 'm',
            /// <summary>
            /// Digits are packed the same way as letters; since they are not letters, LowerLangCode
            /// passes them through unchanged.
            /// </summary>
            N888 = ((int)'8' << 16) | ('8' << 8) | '8',
            GOS = ((int)'g' << 16) | ('o' << 8) | 's',
            SMO = ((int)'s' << 16) | ('m' << 8) | 'o'
        }

        internal MultipleString()
        { }

        /// <summary>
        /// Lower-cases each packed character that is a letter and repacks the three bytes in their
        /// places, so input in any letter case matches the lower-case enum values. Example:
        /// 0x465241, the bytes 'F', 'R', 'A', becomes 0x667261, which equals FRA.
        /// </summary>
        private static uint LowerLangCode(uint langCode)
        {
            // Holds the three bytes highest first; each mask keeps exactly 8 bits, so every
            // element is in the range 0 to 255.
            char[] a_ch = new char[3];
            // For 0x656E67, masking with 0xFF0000 and shifting right by 16 gives 0x65.
            a_ch[0] = (char)((langCode & (255 << 16)) >> 16);
            a_ch[1] = (char)((langCode & (255 << 8)) >> 8);
            a_ch[2] = (char)(langCode & 255);

            // When both upper bytes are zero the value is returned as given, with no folding and
            // with any bits above bit 23 kept; this is how small values, such as the bare integers
            // stored in MTSSIGroup, reach the search unchanged.
            if ((0 == a_ch[0]) && (0 == a_ch[1]))
                return langCode;

            // Built up from zero, so on this path any input bits above bit 23 are dropped from the
            // result.
            uint ret = 0;
            // j walks 16, 8, 0 in step with i, so each character goes back into the same byte it
            // was taken from.
            for (int i = 0, j = 16; i < 3; i++, j -= 8)
            {
                // Only letters are folded; digits, spaces and punctuation keep their byte value,
                // and a zero third byte stays zero.
                if (Char.IsLetter(a_ch[i]))
                {
                    a_ch[i] = Char.ToLower(a_ch[i]);
                }
                // The char widens to int before the shift, so a byte value up to 255 shifted by 16
                // fits without overflow before the cast to uint.
                ret |= (uint)(a_ch[i] << j);
            }

            // For 0x454E47 the three passes give 0x650000, 0x6E00 and 0x67, OR-ed into 0x656E67.
            return ret;
        }

        /// <summary>
        /// Returns column 0 of the first MTSSIGroup row whose list, columns 1 onward up to the
        /// first -1, contains the folded input, cast to LanguageCode; with no match it returns
        /// LanguageCode.Unknown. Example: 0x465241 folds to 0x667261, which differs from 12, 4 and
        /// FRE in the French row but equals FRA, so the FRE value is returned.
        /// </summary>
        public static LanguageCode MultipleSound(uint iso639LanguageCode)
        {
            // The privilege check runs on every call and before any lookup work.
            Privilege privilegeCheck = new Privilege();
            privilegeCheck.Check();

            int i;
            // Starts at -1 because the loop increments before reading, so the first row examined
            // is row 0.
            int nMaxGroup = -1;
            // Folded once before the loop, since every packed code in the table is stored in lower
            // case.
            uint nLower = LowerLangCode(iso639LanguageCode);

            while (true)
            {
                nMaxGroup++;

                // The all -1 last row is the only thing that stops this loop; a table without it
                // would index past the last row and throw IndexOutOfRangeException.
                if ((-1) == MTSSIGroup[nMaxGroup, 0])
                {
                    break;
                }

                // Columns 1 to 8 are searched, so a row can list at most eight codes, and a row
                // with no -1 among them ends at the array bound.
                for (i = 1; i < 9; i++)
                {
                    // A -1 cell ends the row's list, so later cells in that row are never read.
                    if ((-1) == MTSSIGroup[nMaxGroup, i])
                    {
                        break;
                    }

                    // The uint and int operands are compared as long, so a -1 cell could never
                    // match anyway. Bare integer cells such as 18 are compared as well: input 18
                    // has zero upper bytes, passes LowerLangCode unchanged and matches the first
                    // cell of the ENG row, so the ENG value is returned.
                    if (nLower == MTSSIGroup[nMaxGroup, i])
                    {
                        // Column 0 is the result, so several input codes collapse to one group
                        // value; when a code appears in more than one row, the earliest row wins.
                        return (LanguageCode)MTSSIGroup[nMaxGroup, 0];
                    }
                }
            }

            // Reached only after the sentinel row, meaning no row listed the folded code.
            return LanguageCode.Unknown;
        }

#region HIDDEN_ISO_CODES

        /// <summary>
        /// Each row has nine cells: the result in column 0, then the codes that map to it, padded
        /// with -1, and the final all -1 row marks the end of the table. Rows mix packed enum
        /// values with bare integers, and both are matched by the same equality test. Any new row
        /// must keep nine cells, end its list with -1 unless all eight slots are used, and sit
        /// above the sentinel row.
        /// </summary>
        static private int[,] MTSSIGroup = new int[,] {
            {(int)ISO639LanguageCode.ENG, 18, (int)ISO639LanguageCode.ENG, (int)ISO639LanguageCode.ENM, (int)ISO639LanguageCode.ANG, (int)ISO639LanguageCode.EN0, -1, -1, -1},
            {(int)ISO639LanguageCode.SPA, 3, 25, (int)ISO639LanguageCode.SPA, (int)ISO639LanguageCode.ESL, (int)ISO639LanguageCode.ES0, -1, -1, -1},
            {(int)ISO639LanguageCode.FRE, 12, 4, (int)ISO639LanguageCode.FRE, (int)ISO639LanguageCode.FRA, (int)ISO639LanguageCode.FRM, (int)ISO639LanguageCode.FRO, (int)ISO639LanguageCode.FR0, -1},
            {(int)ISO639LanguageCode.KOR, 1, (int)ISO639LanguageCode.KOR, (int)ISO639LanguageCode.KO0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.JPN, 31, (int)ISO639LanguageCode.JPN, (int)ISO639LanguageCode.JA0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CHI, 28, 29, 30, (int)ISO639LanguageCode.CHI, (int)ISO639LanguageCode.CON, (int)ISO639LanguageCode.ZHO, (int)ISO639LanguageCode.ZH0, -1},
            {(int)ISO639LanguageCode.GER, 13, (int)ISO639LanguageCode.GER, (int)ISO639LanguageCode.DEU, (int)ISO639LanguageCode.GMH, (int)ISO639LanguageCode.GOH, (int)ISO639LanguageCode.GEM, (int)ISO639LanguageCode.DE0, -1},
            {(int)ISO639LanguageCode.ITA, 16, (int)ISO639LanguageCode.ITA, (int)ISO639LanguageCode.IT0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.RUS, 22, (int)ISO639LanguageCode.RUS, (int)ISO639LanguageCode.RU0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.DUT, 10, (int)ISO639LanguageCode.DUT, (int)ISO639LanguageCode.NLA, (int)ISO639LanguageCode.NLD, (int)ISO639LanguageCode.NL0, -1, -1, -1},
            {(int)ISO639LanguageCode.POR, 5, 20, (int)ISO639LanguageCode.POR, (int)ISO639LanguageCode.PT0, (int)ISO639LanguageCode.BRA, -1, -1, -1},
            {(int)ISO639LanguageCode.SWE, 26, (int)ISO639LanguageCode.SWE, (int)ISO639LanguageCode.SVE, (int)ISO639LanguageCode.SV0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.BUL, 6, (int)ISO639LanguageCode.BUL, (int)ISO639LanguageCode.BG0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.HRV, 7, (int)ISO639LanguageCode.SCR, (int)ISO639LanguageCode.HRV, (int)ISO639LanguageCode.HR0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CZE, 8, (int)ISO639LanguageCode.CZE, (int)ISO639LanguageCode.CES, (int)ISO639LanguageCode.CS0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GRE, 14, (int)ISO639LanguageCode.GRE, (int)ISO639LanguageCode.ELL, (int)ISO639LanguageCode.GRC, (int)ISO639LanguageCode.EL0, -1, -1, -1},
            {(int)ISO639LanguageCode.HUN, 15, (int)ISO639LanguageCode.HUN, (int)ISO639LanguageCode.HU0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.POL, 19, (int)ISO639LanguageCode.POL, (int)ISO639LanguageCode.PL0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.RUM, 21, (int)ISO639LanguageCode.RUM, (int)ISO639LanguageCode.RON, (int)ISO639LanguageCode.RO0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TUR, 27, (int)ISO639LanguageCode.TUR, (int)ISO639LanguageCode.OTA, (int)ISO639LanguageCode.TR0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.DAN, 9, (int)ISO639LanguageCode.DAN, (int)ISO639LanguageCode.DA0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.FIN, 11, (int)ISO639LanguageCode.FIN, (int)ISO639LanguageCode.FI0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.NOR, 17, (int)ISO639LanguageCode.NOR, (int)ISO639LanguageCode.NNO, (int)ISO639LanguageCode.NOB, (int)ISO639LanguageCode.NO0, -1, -1, -1},
            {(int)ISO639LanguageCode.SRP, 23, (int)ISO639LanguageCode.SRP, (int)ISO639LanguageCode.SCC, (int)ISO639LanguageCode.SR0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CYM, (int)ISO639LanguageCode.CYM, (int)ISO639LanguageCode.WEL, (int)ISO639LanguageCode.CY0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GDH, (int)ISO639LanguageCode.GDH, (int)ISO639LanguageCode.GLA, (int)ISO639LanguageCode.GAE, (int)ISO639LanguageCode.GD0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.IRI, (int)ISO639LanguageCode.IRI, (int)ISO639LanguageCode.GAI, (int)ISO639LanguageCode.MGA, (int)ISO639LanguageCode.SGA, (int)ISO639LanguageCode.GLE, (int)ISO639LanguageCode.GA0, -1, -1},
            {(int)ISO639LanguageCode.SLK, 24, (int)ISO639LanguageCode.SLK, (int)ISO639LanguageCode.SLO, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MAO, 32, (int)ISO639LanguageCode.MAO, (int)ISO639LanguageCode.MRI, (int)ISO639LanguageCode.MI0, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CMN, 33, (int)ISO639LanguageCode.CMN, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.YUE, 34, (int)ISO639LanguageCode.YUE, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.HIN, 35, (int)ISO639LanguageCode.HIN, (int)ISO639LanguageCode.HI0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.QAA, 41, (int)ISO639LanguageCode.QAA, (int)ISO639LanguageCode.VO, (int)ISO639LanguageCode.ORY, (int)ISO639LanguageCode.ORG, -1, -1, -1},
            {(int)ISO639LanguageCode.QAB, 101, (int)ISO639LanguageCode.QAB, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.QAC, 102, (int)ISO639LanguageCode.QAC, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.AD, 42, (int)ISO639LanguageCode.AD, (int)ISO639LanguageCode.AD0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CAT, 43, (int)ISO639LanguageCode.CAT, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.VAL, 44, (int)ISO639LanguageCode.VAL, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.CHS, (int)ISO639LanguageCode.CHS, -1, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GLG, (int)ISO639LanguageCode.GLG, (int)ISO639LanguageCode.GL0, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.EUS, (int)ISO639LanguageCode.EUS, (int)ISO639LanguageCode.EU0, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TAM, 59, (int)ISO639LanguageCode.TAM, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.EST, 36, (int)ISO639LanguageCode.EST, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.ARA, 39, (int)ISO639LanguageCode.ARA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.PER, 40, (int)ISO639LanguageCode.PER, (int)ISO639LanguageCode.FAS, (int)ISO639LanguageCode.PEO, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.THA, 45, (int)ISO639LanguageCode.THA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.HEB, 46, (int)ISO639LanguageCode.HEB, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.IND, 47, (int)ISO639LanguageCode.IND, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.VIE, 48, (int)ISO639LanguageCode.VIE, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.URD, 49, (int)ISO639LanguageCode.URD, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.AFR, 50, (int)ISO639LanguageCode.AFR, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.ZUL, 51, (int)ISO639LanguageCode.ZUL, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.XHO, 52, (int)ISO639LanguageCode.XHO, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.YOR, 53, (int)ISO639LanguageCode.YOR, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.IGB, 54, (int)ISO639LanguageCode.IGB, (int)ISO639LanguageCode.IBO, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.HAU, 55, (int)ISO639LanguageCode.HAU, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.SWA, 56, (int)ISO639LanguageCode.SWA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.AMH, 58, (int)ISO639LanguageCode.AMH, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.IRA, 60, (int)ISO639LanguageCode.IRA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.FIL, 61, (int)ISO639LanguageCode.FIL, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.LIT, 62, (int)ISO639LanguageCode.LIT, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.LAV, 63, (int)ISO639LanguageCode.LAV, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.SLV, 64, (int)ISO639LanguageCode.SLV, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.ALB, 65, (int)ISO639LanguageCode.ALB, (int)ISO639LanguageCode.SQI, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.UKR, 66, (int)ISO639LanguageCode.UKR, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.KAZ, 67, (int)ISO639LanguageCode.KAZ, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MKD, 68, (int)ISO639LanguageCode.MKD, (int)ISO639LanguageCode.MAC, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MAY, 69, (int)ISO639LanguageCode.MAY, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MSA, 103, (int)ISO639LanguageCode.MSA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.AKA, 73, (int)ISO639LanguageCode.AKA, (int)ISO639LanguageCode.AK0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TWI, 74, (int)ISO639LanguageCode.TWI, (int)ISO639LanguageCode.TW0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.EWE, 75, (int)ISO639LanguageCode.EWE, (int)ISO639LanguageCode.EE0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GAA, 76, (int)ISO639LanguageCode.GAA, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.NZI, 77, (int)ISO639LanguageCode.NZI, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.NBL, 78, (int)ISO639LanguageCode.NBL, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.NSO, 79, (int)ISO639LanguageCode.NSO, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.SOT, 80, (int)ISO639LanguageCode.SOT, (int)ISO639LanguageCode.ST0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.SSW, 81, (int)ISO639LanguageCode.SSW, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TSO, 82, (int)ISO639LanguageCode.TSO, (int)ISO639LanguageCode.TS0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TSN, 83, (int)ISO639LanguageCode.TSN, (int)ISO639LanguageCode.TN0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.VEN, 84, (int)ISO639LanguageCode.VEN, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MUL, (int)ISO639LanguageCode.MUL, -1, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.UZB, 85, (int)ISO639LanguageCode.UZB, (int)ISO639LanguageCode.UZ0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.AZE, 86, (int)ISO639LanguageCode.AZE, (int)ISO639LanguageCode.AZ0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MON, 87, (int)ISO639LanguageCode.MON, (int)ISO639LanguageCode.MN0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.BOS, 88, (int)ISO639LanguageCode.BOS, (int)ISO639LanguageCode.BS0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.BEN, 89, (int)ISO639LanguageCode.BEN, (int)ISO639LanguageCode.BN0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.TEL, 90, (int)ISO639LanguageCode.TEL, (int)ISO639LanguageCode.TE0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MAR, 91, (int)ISO639LanguageCode.MAR, (int)ISO639LanguageCode.MR0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.KOK, 92, (int)ISO639LanguageCode.KOK, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GUJ, 93, (int)ISO639LanguageCode.GUJ, (int)ISO639LanguageCode.GU0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.KAN, 94, (int)ISO639LanguageCode.KAN, (int)ISO639LanguageCode.KN0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.MAL, 95, (int)ISO639LanguageCode.MAL, (int)ISO639LanguageCode.ML0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.ORI, 96, (int)ISO639LanguageCode.ORI, (int)ISO639LanguageCode.OR0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.PAN, 97, (int)ISO639LanguageCode.PAN, (int)ISO639LanguageCode.PA0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.ASM, 98, (int)ISO639LanguageCode.ASM, (int)ISO639LanguageCode.AS0, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.DAG, 99, (int)ISO639LanguageCode.DAG, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.XSM, 100, (int)ISO639LanguageCode.XSM, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.UND, (int)ISO639LanguageCode.UND, -1, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.N888, (int)ISO639LanguageCode.N888, -1, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.GOS, (int)ISO639LanguageCode.GOS, -1, -1, -1, -1, -1, -1, -1},
            {(int)ISO639LanguageCode.SMO, 105, (int)ISO639LanguageCode.SMO, -1, -1, -1, -1, -1, -1},
            {-1, -1, -1, -1, -1, -1, -1, -1, -1}
        };
#endregion
    }
}
