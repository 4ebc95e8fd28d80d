/*
 * Holds the data for a totals report as one object: the list itself carries the detail rows, while
 * a few properties beside it carry header values shared by every row and a keyed set of column
 * definitions. Rows are plain property bags with fixed text fields and a long run of numbered
 * nullable amounts. Nothing here fills, checks or sums them, so every invariant is up to the code
 * that builds the object. Because the type derives from List, callers add and read rows through
 * the usual list members. The header values and columns must be set separately, and Add, Clear or
 * sorting the rows leave them untouched.
 */
using System.Collections.Generic;

namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// Deriving from List&lt;TotalDetail&gt; rather than wrapping one makes the report enumerable,
    /// indexable and countable directly. An empty report is simply a list with Count 0. Nothing
    /// stops the same TotalDetail instance from being added twice, in which case it appears as two
    /// rows that share one set of values.
    /// </summary>
    public class TotalDetails : List<TotalDetails.TotalDetail>
    {
        /// <summary>
        /// Null until the caller sets it; there is one payer for the whole report, not one per row,
        /// so a report that mixes rows from several payers has no place to record that.
        /// </summary>
        public Data.Payer Payer { get; set; }
        /// <summary>
        /// Free text with no checked values; it is null by default, and the type gives no distinct
        /// meaning to an empty string versus null, so readers must handle both.
        /// </summary>
        public string Corrected { get; set; }
        /// <summary>
        /// Get-only and created with the object, so the dictionary itself is never null and cannot
        /// be replaced, but entries can still be added, changed or removed. Keys use the default
        /// ordinal, case-sensitive string comparer, so "A" and "a" are two keys. Add throws
        /// ArgumentException on a duplicate key, while the indexer silently overwrites the existing
        /// entry. Enumeration order is not guaranteed to follow insertion or the Sort value, so any
        /// display order must be imposed by the caller.
        /// </summary>
        public Dictionary<string, Column> Columns { get; } = new Dictionary<string, Column>();

        /// <summary>
        /// Describes one report column with three strings and has no link back to the dictionary
        /// key it is stored under, so the key and these values can drift apart unless the caller
        /// keeps them in step.
        /// </summary>
        public class Column
        {
            /// <summary>
            /// A string, so when compared as text the order is textual, not numeric: "10" comes
            /// before "9" because '1' sorts before '9'. A numeric order needs padded values such as
            /// "09" and "10".
            /// </summary>
            public string Sort { get; set; }
            /// <summary>
            /// Text only; nothing requires it to be set or unique, so two columns can carry the
            /// same description under different keys.
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// Plain text rather than a property reference, so the compiler does not check it
            /// against the members of TotalDetail, and renaming an amount property will not flag a
            /// stale value stored here.
            /// </summary>
            public string AmountField { get; set; }
        }

        /// <summary>
        /// One detail row: identifying text fields followed by amount slots. Every member is an
        /// auto-property with a public setter and no validation, so a new row starts with
        /// RecordNumber 0, every string null and every amount null.
        /// </summary>
        public class TotalDetail
        {
            /// <summary>
            /// An int that defaults to 0, so a row whose number was never set cannot be told apart
            /// from a row numbered 0. Nothing here enforces uniqueness or order of these numbers
            /// across the list.
            /// </summary>
            public int RecordNumber { get; set; }
            /// <summary>
            /// These text fields, down to St2, carry no length, format or presence checks, so
            /// values arrive exactly as the caller set them, including null.
            /// </summary>
            public string Account { get; set; }
            public string Address { get; set; }
            public string Name { get; set; }
            public string Tin { get; set; }
            public string St1 { get; set; }
            public string St2 { get; set; }
            /// <summary>
            /// Amount1 through Amount260 are 260 separate nullable decimals rather than an array,
            /// so the count is fixed at compile time, and reaching one by number needs reflection
            /// or a switch. Null means no value and is distinct from 0. That matters when summing.
            /// With lifted operators, Amount1 + Amount2 where Amount1 is 5 and Amount2 is null
            /// yields null. Enumerable.Sum over the values 5 and null skips the null and returns 5.
            /// </summary>
            public decimal? Amount1 { get; set; }
            public decimal? Amount2 { get; set; }
            public decimal? Amount3 { get; set; }
            public decimal? Amount4 { get; set; }
            public decimal? Amount5 { get; set; }
            public decimal? Amount6 { get; set; }
            public decimal? Amount7 { get; set; }
            public decimal? Amount8 { get; set; }
            public decimal? Amount9 { get; set; }
            public decimal? Amount10 { get; set; }
            public decimal? Amount11 { get; set; }
            public decimal? Amount12 { get; set; }
            public decimal? Amount13 { get; set; }
            public decimal? Amount14 { get; set; }
            public decimal? Amount15 { get; set; }
            public decimal? Amount16 { get; set; }
            public decimal? Amount17 { get; set; }
            public decimal? Amount18 { get; set; }
            public decimal? Amount19 { get; set; }
            public decimal? Amount20 { get; set; }
            public decimal? Amount21 { get; set; }
            public decimal? Amount22 { get; set; }
            public decimal? Amount23 { get; set; }
            public decimal? Amount24 { get; set; }
            public decimal? Amount25 { get; set; }
            public decimal? Amount26 { get; set; }
            public decimal? Amount27 { get; set; }
            public decimal? Amount28 { get; set; }
            public decimal? Amount29 { get; set; }
            public decimal? Amount30 { get; set; }
            public decimal? Amount31 { get; set; }
            public decimal? Amount32 { get; set; }
            public decimal? Amount33 { get; set; }
            public decimal? Amount34 { get; set; }
            public decimal? Amount35 { get; set; }
            public decimal? Amount36 { get; set; }
            public decimal? Amount37 { get; set; }
            public decimal? Amount38 { get; set; }
            public decimal? Amount39 { get; set; }
            public decimal? Amount40 { get; set; }
            public decimal? Amount41 { get; set; }
            public decimal? Amount42 { get; set; }
            public decimal? Amount43 { get; set; }
            public decimal? Amount44 { get; set; }
            public decimal? Amount45 { get; set; }
            public decimal? Amount46 { get; set; }
            public decimal? Amount47 { get; set; }
            public decimal? Amount48 { get; set; }
            public decimal? Amount49 { get; set; }
            public decimal? Amount50 { get; set; }
            public decimal? Amount51 { get; set; }
            public decimal? Amount52 { get; set; }
            public decimal? Amount53 { get; set; }
            public decimal? Amount54 { get; set; }
            public decimal? Amount55 { get; set; }
            public decimal? Amount56 { get; set; }
            public decimal? Amount57 { get; set; }
            public decimal? Amount58 { get; set; }
            public decimal? Amount59 { get; set; }
            public decimal? Amount60 { get; set; }
            public decimal? Amount61 { get; set; }
            public decimal? Amount62 { get; set; }
            public decimal? Amount63 { get; set; }
            public decimal? Amount64 { get; set; }
            public decimal? Amount65 { get; set; }
            public decimal? Amount66 { get; set; }
            public decimal? Amount67 { get; set; }
            public decimal? Amount68 { get; set; }
            public decimal? Amount69 { get; set; }
            public decimal? Amount70 { get; set; }
            public decimal? Amount71 { get; set; }
            public decimal? Amount72 { get; set; }
            public decimal? Amount73 { get; set; }
            public decimal? Amount74 { get; set; }
            public decimal? Amount75 { get; set; }
            public decimal? Amount76 { get; set; }
            public decimal? Amount77 { get; set; }
            public decimal? Amount78 { get; set; }
            public decimal? Amount79 { get; set; }
            public decimal? Amount80 { get; set; }
            public decimal? Amount81 { get; set; }
            public decimal? Amount82 { get; set; }
            public decimal? Amount83 { get; set; }
            public decimal? Amount84 { get; set; }
            public decimal? Amount85 { get; set; }
            public decimal? Amount86 { get; set; }
            public decimal? Amount87 { get; set; }
            public decimal? Amount88 { get; set; }
            public decimal? Amount89 { get; set; }
            public decimal? Amount90 { get; set; }
            public decimal? Amount91 { get; set; }
            public decimal? Amount92 { get; set; }
            public decimal? Amount93 { get; set; }
            public decimal? Amount94 { get; set; }
            public decimal? Amount95 { get; set; }
            public decimal? Amount96 { get; set; }
            public decimal? Amount97 { get; set; }
            public decimal? Amount98 { get; set; }
            public decimal? Amount99 { get; set; }
            public decimal? Amount100 { get; set; }
            public decimal? Amount101 { get; set; }
            public decimal? Amount102 { get; set; }
            public decimal? Amount103 { get; set; }
            public decimal? Amount104 { get; set; }
            public decimal? Amount105 { get; set; }
            public decimal? Amount106 { get; set; }
            public decimal? Amount107 { get; set; }
            public decimal? Amount108 { get; set; }
            public decimal? Amount109 { get; set; }
            public decimal? Amount110 { get; set; }
            public decimal? Amount111 { get; set; }
            public decimal? Amount112 { get; set; }
            public decimal? Amount113 { get; set; }
            public decimal? Amount114 { get; set; }
            public decimal? Amount115 { get; set; }
            public decimal? Amount116 { get; set; }
            public decimal? Amount117 { get; set; }
            public decimal? Amount118 { get; set; }
            public decimal? Amount119 { get; set; }
            public decimal? Amount120 { get; set; }
            public decimal? Amount121 { get; set; }
            public decimal? Amount122 { get; set; }
            public decimal? Amount123 { get; set; }
            public decimal? Amount124 { get; set; }
            public decimal? Amount125 { get; set; }
            public decimal? Amount126 { get; set; }
            public decimal? Amount127 { get; set; }
            public decimal? Amount128 { get; set; }
            public decimal? Amount129 { get; set; }
            public decimal? Amount130 { get; set; }
            public decimal? Amount131 { get; set; }
            public decimal? Amount132 { get; set; }
            public decimal? Amount133 { get; set; }
            public decimal? Amount134 { get; set; }
            public decimal? Amount135 { get; set; }
            public decimal? Amount136 { get; set; }
            public decimal? Amount137 { get; set; }
            public decimal? Amount138 { get; set; }
            public decimal? Amount139 { get; set; }
            public decimal? Amount140 { get; set; }
            public decimal? Amount141 { get; set; }
            public decimal? Amount142 { get; set; }
            public decimal? Amount143 { get; set; }
            public decimal? Amount144 { get; set; }
            public decimal? Amount145 { get; set; }
            public decimal? Amount146 { get; set; }
            public decimal? Amount147 { get; set; }
            public decimal? Amount148 { get; set; }
            public decimal? Amount149 { get; set; }
            public decimal? Amount150 { get; set; }
            public decimal? Amount151 { get; set; }
            public decimal? Amount152 { get; set; }
            public decimal? Amount153 { get; set; }
            public decimal? Amount154 { get; set; }
            public decimal? Amount155 { get; set; }
            public decimal? Amount156 { get; set; }
            public decimal? Amount157 { get; set; }
            public decimal? Amount158 { get; set; }
            public decimal? Amount159 { get; set; }
            public decimal? Amount160 { get; set; }
            public decimal? Amount161 { get; set; }
            public decimal? Amount162 { get; set; }
            public decimal? Amount163 { get; set; }
            public decimal? Amount164 { get; set; }
            public decimal? Amount165 { get; set; }
            public decimal? Amount166 { get; set; }
            public decimal? Amount167 { get; set; }
            public decimal? Amount168 { get; set; }
            public decimal? Amount169 { get; set; }
            public decimal? Amount170 { get; set; }
            public decimal? Amount171 { get; set; }
            public decimal? Amount172 { get; set; }
            public decimal? Amount173 { get; set; }
            public decimal? Amount174 { get; set; }
            public decimal? Amount175 { get; set; }
            public decimal? Amount176 { get; set; }
            public decimal? Amount177 { get; set; }
            public decimal? Amount178 { get; set; }
            public decimal? Amount179 { get; set; }
            public decimal? Amount180 { get; set; }
            public decimal? Amount181 { get; set; }
            public decimal? Amount182 { get; set; }
            public decimal? Amount183 { get; set; }
            public decimal? Amount184 { get; set; }
            public decimal? Amount185 { get; set; }
            public decimal? Amount186 { get; set; }
            public decimal? Amount187 { get; set; }
            public decimal? Amount188 { get; set; }
            public decimal? Amount189 { get; set; }
            public decimal? Amount190 { get; set; }
            public decimal? Amount191 { get; set; }
            public decimal? Amount192 { get; set; }
            public decimal? Amount193 { get; set; }
            public decimal? Amount194 { get; set; }
            public decimal? Amount195 { get; set; }
            public decimal? Amount196 { get; set; }
            public decimal? Amount197 { get; set; }
            public decimal? Amount198 { get; set; }
            public decimal? Amount199 { get; set; }
            public decimal? Amount200 { get; set; }
            public decimal? Amount201 { get; set; }
            public decimal? Amount202 { get; set; }
            public decimal? Amount203 { get; set; }
            public decimal? Amount204 { get; set; }
            public decimal? Amount205 { get; set; }
            public decimal? Amount206 { get; set; }
            public decimal? Amount207 { get; set; }
            public decimal? Amount208 { get; set; }
            public decimal? Amount209 { get; set; }
            public decimal? Amount210 { get; set; }
            public decimal? Amount211 { get; set; }
            public decimal? Amount212 { get; set; }
            public decimal? Amount213 { get; set; }
            public decimal? Amount214 { get; set; }
            public decimal? Amount215 { get; set; }
            public decimal? Amount216 { get; set; }
            public decimal? Amount217 { get; set; }
            public decimal? Amount218 { get; set; }
            public decimal? Amount219 { get; set; }
            public decimal? Amount220 { get; set; }
            public decimal? Amount221 { get; set; }
            public decimal? Amount222 { get; set; }
            public decimal? Amount223 { get; set; }
            public decimal? Amount224 { get; set; }
            public decimal? Amount225 { get; set; }
            public decimal? Amount226 { get; set; }
            public decimal? Amount227 { get; set; }
            public decimal? Amount228 { get; set; }
            public decimal? Amount229 { get; set; }
            public decimal? Amount230 { get; set; }
            public decimal? Amount231 { get; set; }
            public decimal? Amount232 { get; set; }
            public decimal? Amount233 { get; set; }
            public decimal? Amount234 { get; set; }
            public decimal? Amount235 { get; set; }
            public decimal? Amount236 { get; set; }
            public decimal? Amount237 { get; set; }
            public decimal? Amount238 { get; set; }
            public decimal? Amount239 { get; set; }
            public decimal? Amount240 { get; set; }
            public decimal? Amount241 { get; set; }
            public decimal? Amount242 { get; set; }
            public decimal? Amount243 { get; set; }
            public decimal? Amount244 { get; set; }
            public decimal? Amount245 { get; set; }
            public decimal? Amount246 { get; set; }
            public decimal? Amount247 { get; set; }
            public decimal? Amount248 { get; set; }
            public decimal? Amount249 { get; set; }
            public decimal? Amount250 { get; set; }
            public decimal? Amount251 { get; set; }
            public decimal? Amount252 { get; set; }
            public decimal? Amount253 { get; set; }
            public decimal? Amount254 { get; set; }
            public decimal? Amount255 { get; set; }
            public decimal? Amount256 { get; set; }
            public decimal? Amount257 { get; set; }
            public decimal? Amount258 { get; set; }
            public decimal? Amount259 { get; set; }
            /// <summary>
            /// The last slot. A column beyond Amount260 needs a new property here, since no index
            /// or collection backs these fields.
            /// </summary>
            public decimal? Amount260 { get; set; }
        }

    }
}
