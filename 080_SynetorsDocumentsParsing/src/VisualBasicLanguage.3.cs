/*
 * Builds the VisualBasicLanguage production table by making 1257 AddProduction calls on the given
 * Grammar. Each call passes a production number, a left-hand symbol id and the right-hand symbol
 * ids in order, and the production numbers run from 0 to 1256. Left-hand ids run from 250 to 750.
 * Ids below 250 appear only on right-hand sides and get no production here. Repetition is written
 * as a left-recursive list with an empty base rule, and optional parts are written either through
 * a small either-or symbol or as one production per allowed combination. A layered chain from 666
 * up to 704 joins smaller units level by level, and the final rule makes 750 derive the top symbol
 * 250 followed by symbol 3.
 */
namespace Synetors.Documents.Parsing
{
    /// <summary>
    /// Represents the language definition for the VisualBasic language. 
    /// </summary>
	public sealed partial class VisualBasicLanguage : LanguageBase
	{
		/// <summary>
		/// Issues the calls in ascending production-number order and touches nothing but the
		/// grammar argument. An empty array (new int[0]) is an empty right side, so its left symbol
		/// may derive nothing. The first argument rises by one with each call, so a rule inserted
		/// in the middle shifts the number of every rule after it.
		/// </summary>
		private static void CreateProductions(Grammar grammar)
		{
            // 250 is four sections in a fixed order: 251 items, then 252, then 253, then 254.
            // Production 1 also allows a leading 255. Every section may be empty, so 261 268 325
            // 279 is valid but 325 268 is not, because 252 is closed once 253 begins.
            grammar.AddProduction( 0, 250, new int[] { 251, 252, 253, 254 } );
            grammar.AddProduction( 1, 250, new int[] { 255, 251, 252, 253, 254 } );
            grammar.AddProduction( 2, 251, new int[0] );
            // 251 is a left-recursive list. Production 2 is the empty list, 3 appends a 261, and 4
            // appends a 261 followed by a 255 run. For example, 261 255 261 derives as 251 → 251
            // 261 → (251 261 255) 261, with the innermost 251 empty. The same three-rule shape
            // repeats for 252 with 268, 253 with 325 and 254 with 279.
            grammar.AddProduction( 3, 251, new int[] { 251, 261 } );
            grammar.AddProduction( 4, 251, new int[] { 251, 261, 255 } );
            grammar.AddProduction( 5, 252, new int[0] );
            grammar.AddProduction( 6, 252, new int[] { 252, 268 } );
            grammar.AddProduction( 7, 252, new int[] { 252, 268, 255 } );
            grammar.AddProduction( 8, 253, new int[0] );
            grammar.AddProduction( 9, 253, new int[] { 253, 325 } );
            grammar.AddProduction( 10, 253, new int[] { 253, 325, 255 } );
            grammar.AddProduction( 11, 254, new int[0] );
            grammar.AddProduction( 12, 254, new int[] { 254, 279 } );
            grammar.AddProduction( 13, 254, new int[] { 254, 279, 255 } );
            // 255 reaches its content only through 256, which is one or more 257 built
            // left-recursively. Each 257 is a 6 or a 225, so 225 6 225 is a 255. Because 255 can
            // never be empty, the lists above offer it through separate productions (4, 7, 10 and
            // 13) rather than as an empty choice.
            grammar.AddProduction( 14, 255, new int[] { 256 } );
            grammar.AddProduction( 15, 256, new int[] { 257 } );
            grammar.AddProduction( 16, 256, new int[] { 256, 257 } );
            grammar.AddProduction( 17, 257, new int[] { 6 } );
            grammar.AddProduction( 18, 257, new int[] { 225 } );
            // 258 is zero or more 225 (collected by 259) followed by exactly one 6. So 225 225 6
            // and a lone 6 are both a 258, but 6 225 is not, because nothing may follow the 6.
            grammar.AddProduction( 19, 258, new int[] { 259, 6 } );
            grammar.AddProduction( 20, 259, new int[0] );
            grammar.AddProduction( 21, 259, new int[] { 259, 225 } );
            // 260 is nothing or a single 6. It appears between symbols throughout the table, for
            // example after 223 in 318 and before 218 in 300, and marks each spot where one
            // optional 6 may sit.
            grammar.AddProduction( 22, 260, new int[0] );
            grammar.AddProduction( 23, 260, new int[] { 6 } );
            // 261 chooses among 264, 266, 262 and 265. All four begin with 128 and end with a 257,
            // and they differ at the second symbol (72, 162, 39 or 91).
            grammar.AddProduction( 24, 261, new int[] { 264 } );
            grammar.AddProduction( 25, 261, new int[] { 266 } );
            grammar.AddProduction( 26, 261, new int[] { 262 } );
            grammar.AddProduction( 27, 261, new int[] { 265 } );
            // 262 needs a third symbol from 263, which is either 19 or 168. 263 has no empty form,
            // so 128 39 257 alone is not a 262.
            grammar.AddProduction( 28, 262, new int[] { 128, 39, 263, 257 } );
            grammar.AddProduction( 29, 263, new int[] { 19 } );
            grammar.AddProduction( 30, 263, new int[] { 168 } );
            // 264, 265 and 266 each have a short form (128, second symbol, 257) and a long form
            // with a 267 (126 or 125) before the 257. For example, 128 72 126 257 derives through
            // productions 32 and 37, and 128 72 257 through production 31.
            grammar.AddProduction( 31, 264, new int[] { 128, 72, 257 } );
            grammar.AddProduction( 32, 264, new int[] { 128, 72, 267, 257 } );
            grammar.AddProduction( 33, 265, new int[] { 128, 91, 257 } );
            grammar.AddProduction( 34, 265, new int[] { 128, 91, 267, 257 } );
            grammar.AddProduction( 35, 266, new int[] { 128, 162, 257 } );
            grammar.AddProduction( 36, 266, new int[] { 128, 162, 267, 257 } );
            grammar.AddProduction( 37, 267, new int[] { 126 } );
            grammar.AddProduction( 38, 267, new int[] { 125 } );
            // 268 is 89, a 269 and 257. 269 is one 271 followed by zero or more repeats in 270,
            // each repeat being a 318 (223 and an optional 6) and another 271. So 89 271 223 6 271
            // 257 parses, but 89 257 does not.
            grammar.AddProduction( 39, 268, new int[] { 89, 269, 257 } );
            grammar.AddProduction( 40, 269, new int[] { 271, 270 } );
            grammar.AddProduction( 41, 270, new int[0] );
            grammar.AddProduction( 42, 270, new int[] { 270, 318, 271 } );
            grammar.AddProduction( 43, 271, new int[] { 272 } );
            // 271 is either 272 (a 283, 214, an optional 6 and a 340) or 273 (a 333). A 333 can
            // also begin with a 283, through 338, 339, 340, 342 and 282. Inside 273 no 214 follows
            // that 283, so the 214 tells the two apart.
            grammar.AddProduction( 44, 271, new int[] { 273 } );
            grammar.AddProduction( 45, 272, new int[] { 283, 214, 260, 340 } );
            grammar.AddProduction( 46, 273, new int[] { 333 } );
            // 274 is a block made of a 276 head, an optional 255, a 275 body and a 277 tail. The
            // head is 115, a 278 and 257, and the tail repeats 115 after a 65. Body items are 279,
            // which can itself be a 274 (production 57), so these blocks nest to any depth.
            grammar.AddProduction( 47, 274, new int[] { 276, 275, 277 } );
            grammar.AddProduction( 48, 274, new int[] { 276, 255, 275, 277 } );
            grammar.AddProduction( 49, 275, new int[0] );
            grammar.AddProduction( 50, 275, new int[] { 275, 279 } );
            grammar.AddProduction( 51, 275, new int[] { 275, 279, 255 } );
            grammar.AddProduction( 52, 276, new int[] { 115, 278, 257 } );
            grammar.AddProduction( 53, 277, new int[] { 65, 115, 257 } );
            // 278 is one 282 followed by any number of 224-separated parts. After a 224 a part may
            // be a 282 or a 286, but the first part must be a 282. For example, 282 224 286 224
            // 282 derives through production 55 on top of production 56.
            grammar.AddProduction( 54, 278, new int[] { 282 } );
            grammar.AddProduction( 55, 278, new int[] { 278, 224, 282 } );
            grammar.AddProduction( 56, 278, new int[] { 278, 224, 286 } );
            // 279 is a 274 or a 280. 280 is a 349 or a 281, and 281 (productions 61 to 65) picks
            // 368, 363, 374, 354 or 382. Productions 432 and 497 let 353 and 381 reach 281 too, so
            // the same five forms serve as items in several bodies.
            grammar.AddProduction( 57, 279, new int[] { 274 } );
            grammar.AddProduction( 58, 279, new int[] { 280 } );
            grammar.AddProduction( 59, 280, new int[] { 349 } );
            grammar.AddProduction( 60, 280, new int[] { 281 } );
            grammar.AddProduction( 61, 281, new int[] { 368 } );
            grammar.AddProduction( 62, 281, new int[] { 363 } );
            grammar.AddProduction( 63, 281, new int[] { 374 } );
            grammar.AddProduction( 64, 281, new int[] { 354 } );
            grammar.AddProduction( 65, 281, new int[] { 382 } );
            // 282 is a one-step wrapper around 283 that adds no symbols. 283 is 228, 227 or any
            // symbol that 284 accepts.
            grammar.AddProduction( 66, 282, new int[] { 283 } );
            grammar.AddProduction( 67, 283, new int[] { 228 } );
            grammar.AddProduction( 68, 283, new int[] { 227 } );
            grammar.AddProduction( 69, 283, new int[] { 284 } );
            // 284 lists 34 single symbols, productions 70 to 103. Each of them is also in the 286
            // list, so a symbol such as 19 is a 283 through 284 and also a 286. 285 (productions
            // 104 and 105) accepts either route.
            grammar.AddProduction( 70, 284, new int[] { 10 } );
            grammar.AddProduction( 71, 284, new int[] { 14 } );
            grammar.AddProduction( 72, 284, new int[] { 16 } );
            grammar.AddProduction( 73, 284, new int[] { 17 } );
            grammar.AddProduction( 74, 284, new int[] { 18 } );
            grammar.AddProduction( 75, 284, new int[] { 19 } );
            grammar.AddProduction( 76, 284, new int[] { 21 } );
            grammar.AddProduction( 77, 284, new int[] { 39 } );
            grammar.AddProduction( 78, 284, new int[] { 50 } );
            grammar.AddProduction( 79, 284, new int[] { 56 } );
            grammar.AddProduction( 80, 284, new int[] { 59 } );
            grammar.AddProduction( 81, 284, new int[] { 67 } );
            grammar.AddProduction( 82, 284, new int[] { 72 } );
            grammar.AddProduction( 83, 284, new int[] { 77 } );
            grammar.AddProduction( 84, 284, new int[] { 85 } );
            grammar.AddProduction( 85, 284, new int[] { 91 } );
            grammar.AddProduction( 86, 284, new int[] { 95 } );
            grammar.AddProduction( 87, 284, new int[] { 96 } );
            grammar.AddProduction( 88, 284, new int[] { 99 } );
            grammar.AddProduction( 89, 284, new int[] { 100 } );
            grammar.AddProduction( 90, 284, new int[] { 101 } );
            grammar.AddProduction( 91, 284, new int[] { 108 } );
            grammar.AddProduction( 92, 284, new int[] { 125 } );
            grammar.AddProduction( 93, 284, new int[] { 132 } );
            grammar.AddProduction( 94, 284, new int[] { 133 } );
            grammar.AddProduction( 95, 284, new int[] { 137 } );
            grammar.AddProduction( 96, 284, new int[] { 139 } );
            grammar.AddProduction( 97, 284, new int[] { 158 } );
            grammar.AddProduction( 98, 284, new int[] { 162 } );
            grammar.AddProduction( 99, 284, new int[] { 167 } );
            grammar.AddProduction( 100, 284, new int[] { 168 } );
            grammar.AddProduction( 101, 284, new int[] { 178 } );
            grammar.AddProduction( 102, 284, new int[] { 179 } );
            grammar.AddProduction( 103, 284, new int[] { 185 } );
            // 285 is a 283 or a 286, so it covers 227, 228 and every symbol in 286. Rules such as
            // 407, 438, 627 and 648 use it after a 224 or before a 216, where this wider set is
            // accepted.
            grammar.AddProduction( 104, 285, new int[] { 283 } );
            grammar.AddProduction( 105, 285, new int[] { 286 } );
            // 286 has 183 single-symbol alternatives, productions 106 to 288, covering each id
            // from 8 through 191 except 79. The ids 131 and 132 are entered out of numeric order
            // (productions 228 and 229). This affects only the production numbers, not the set
            // accepted.
            grammar.AddProduction( 106, 286, new int[] { 8 } );
            grammar.AddProduction( 107, 286, new int[] { 9 } );
            grammar.AddProduction( 108, 286, new int[] { 10 } );
            grammar.AddProduction( 109, 286, new int[] { 11 } );
            grammar.AddProduction( 110, 286, new int[] { 12 } );
            grammar.AddProduction( 111, 286, new int[] { 13 } );
            grammar.AddProduction( 112, 286, new int[] { 14 } );
            grammar.AddProduction( 113, 286, new int[] { 15 } );
            grammar.AddProduction( 114, 286, new int[] { 16 } );
            grammar.AddProduction( 115, 286, new int[] { 17 } );
            grammar.AddProduction( 116, 286, new int[] { 18 } );
            grammar.AddProduction( 117, 286, new int[] { 19 } );
            grammar.AddProduction( 118, 286, new int[] { 20 } );
            grammar.AddProduction( 119, 286, new int[] { 21 } );
            grammar.AddProduction( 120, 286, new int[] { 22 } );
            grammar.AddProduction( 121, 286, new int[] { 23 } );
            grammar.AddProduction( 122, 286, new int[] { 24 } );
            grammar.AddProduction( 123, 286, new int[] { 25 } );
            grammar.AddProduction( 124, 286, new int[] { 26 } );
            grammar.AddProduction( 125, 286, new int[] { 27 } );
            grammar.AddProduction( 126, 286, new int[] { 28 } );
            grammar.AddProduction( 127, 286, new int[] { 29 } );
            grammar.AddProduction( 128, 286, new int[] { 30 } );
            grammar.AddProduction( 129, 286, new int[] { 31 } );
            grammar.AddProduction( 130, 286, new int[] { 32 } );
            grammar.AddProduction( 131, 286, new int[] { 33 } );
            grammar.AddProduction( 132, 286, new int[] { 34 } );
            grammar.AddProduction( 133, 286, new int[] { 35 } );
            grammar.AddProduction( 134, 286, new int[] { 36 } );
            grammar.AddProduction( 135, 286, new int[] { 37 } );
            grammar.AddProduction( 136, 286, new int[] { 38 } );
            grammar.AddProduction( 137, 286, new int[] { 39 } );
            grammar.AddProduction( 138, 286, new int[] { 40 } );
            grammar.AddProduction( 139, 286, new int[] { 41 } );
            grammar.AddProduction( 140, 286, new int[] { 42 } );
            grammar.AddProduction( 141, 286, new int[] { 43 } );
            grammar.AddProduction( 142, 286, new int[] { 44 } );
            grammar.AddProduction( 143, 286, new int[] { 45 } );
            grammar.AddProduction( 144, 286, new int[] { 46 } );
            grammar.AddProduction( 145, 286, new int[] { 47 } );
            grammar.AddProduction( 146, 286, new int[] { 48 } );
            grammar.AddProduction( 147, 286, new int[] { 49 } );
            grammar.AddProduction( 148, 286, new int[] { 50 } );
            grammar.AddProduction( 149, 286, new int[] { 51 } );
            grammar.AddProduction( 150, 286, new int[] { 52 } );
            grammar.AddProduction( 151, 286, new int[] { 53 } );
            grammar.AddProduction( 152, 286, new int[] { 54 } );
            grammar.AddProduction( 153, 286, new int[] { 55 } );
            grammar.AddProduction( 154, 286, new int[] { 56 } );
            grammar.AddProduction( 155, 286, new int[] { 57 } );
            grammar.AddProduction( 156, 286, new int[] { 58 } );
            grammar.AddProduction( 157, 286, new int[] { 59 } );
            grammar.AddProduction( 158, 286, new int[] { 60 } );
            grammar.AddProduction( 159, 286, new int[] { 61 } );
            grammar.AddProduction( 160, 286, new int[] { 62 } );
            grammar.AddProduction( 161, 286, new int[] { 63 } );
            grammar.AddProduction( 162, 286, new int[] { 64 } );
            grammar.AddProduction( 163, 286, new int[] { 65 } );
            grammar.AddProduction( 164, 286, new int[] { 66 } );
            grammar.AddProduction( 165, 286, new int[] { 67 } );
            grammar.AddProduction( 166, 286, new int[] { 68 } );
            grammar.AddProduction( 167, 286, new int[] { 69 } );
            grammar.AddProduction( 168, 286, new int[] { 70 } );
            grammar.AddProduction( 169, 286, new int[] { 71 } );
            grammar.AddProduction( 170, 286, new int[] { 72 } );
            grammar.AddProduction( 171, 286, new int[] { 73 } );
            grammar.AddProduction( 172, 286, new int[] { 74 } );
            grammar.AddProduction( 173, 286, new int[] { 75 } );
            grammar.AddProduction( 174, 286, new int[] { 76 } );
            grammar.AddProduction( 175, 286, new int[] { 77 } );
            grammar.AddProduction( 176, 286, new int[] { 78 } );
            grammar.AddProduction( 177, 286, new int[] { 80 } );
            grammar.AddProduction( 178, 286, new int[] { 81 } );
            grammar.AddProduction( 179, 286, new int[] { 82 } );
            grammar.AddProduction( 180, 286, new int[] { 83 } );
            grammar.AddProduction( 181, 286, new int[] { 84 } );
            grammar.AddProduction( 182, 286, new int[] { 85 } );
            grammar.AddProduction( 183, 286, new int[] { 86 } );
            grammar.AddProduction( 184, 286, new int[] { 87 } );
            grammar.AddProduction( 185, 286, new int[] { 88 } );
            grammar.AddProduction( 186, 286, new int[] { 89 } );
            grammar.AddProduction( 187, 286, new int[] { 90 } );
            grammar.AddProduction( 188, 286, new int[] { 91 } );
            grammar.AddProduction( 189, 286, new int[] { 92 } );
            grammar.AddProduction( 190, 286, new int[] { 93 } );
            grammar.AddProduction( 191, 286, new int[] { 94 } );
            grammar.AddProduction( 192, 286, new int[] { 95 } );
            grammar.AddProduction( 193, 286, new int[] { 96 } );
            grammar.AddProduction( 194, 286, new int[] { 97 } );
            grammar.AddProduction( 195, 286, new int[] { 98 } );
            grammar.AddProduction( 196, 286, new int[] { 99 } );
            grammar.AddProduction( 197, 286, new int[] { 100 } );
            grammar.AddProduction( 198, 286, new int[] { 101 } );
            grammar.AddProduction( 199, 286, new int[] { 102 } );
            grammar.AddProduction( 200, 286, new int[] { 103 } );
            grammar.AddProduction( 201, 286, new int[] { 104 } );
            grammar.AddProduction( 202, 286, new int[] { 105 } );
            grammar.AddProduction( 203, 286, new int[] { 106 } );
            grammar.AddProduction( 204, 286, new int[] { 107 } );
            grammar.AddProduction( 205, 286, new int[] { 108 } );
            grammar.AddProduction( 206, 286, new int[] { 109 } );
            grammar.AddProduction( 207, 286, new int[] { 110 } );
            grammar.AddProduction( 208, 286, new int[] { 111 } );
            grammar.AddProduction( 209, 286, new int[] { 112 } );
            grammar.AddProduction( 210, 286, new int[] { 113 } );
            grammar.AddProduction( 211, 286, new int[] { 114 } );
            grammar.AddProduction( 212, 286, new int[] { 115 } );
            grammar.AddProduction( 213, 286, new int[] { 116 } );
            grammar.AddProduction( 214, 286, new int[] { 117 } );
            grammar.AddProduction( 215, 286, new int[] { 118 } );
            grammar.AddProduction( 216, 286, new int[] { 119 } );
            grammar.AddProduction( 217, 286, new int[] { 120 } );
            grammar.AddProduction( 218, 286, new int[] { 121 } );
            grammar.AddProduction( 219, 286, new int[] { 122 } );
            grammar.AddProduction( 220, 286, new int[] { 123 } );
            grammar.AddProduction( 221, 286, new int[] { 124 } );
            grammar.AddProduction( 222, 286, new int[] { 125 } );
            grammar.AddProduction( 223, 286, new int[] { 126 } );
            grammar.AddProduction( 224, 286, new int[] { 127 } );
            grammar.AddProduction( 225, 286, new int[] { 128 } );
            grammar.AddProduction( 226, 286, new int[] { 129 } );
            grammar.AddProduction( 227, 286, new int[] { 130 } );
            grammar.AddProduction( 228, 286, new int[] { 132 } );
            grammar.AddProduction( 229, 286, new int[] { 131 } );
            grammar.AddProduction( 230, 286, new int[] { 133 } );
            grammar.AddProduction( 231, 286, new int[] { 134 } );
            grammar.AddProduction( 232, 286, new int[] { 135 } );
            grammar.AddProduction( 233, 286, new int[] { 136 } );
            grammar.AddProduction( 234, 286, new int[] { 137 } );
            grammar.AddProduction( 235, 286, new int[] { 138 } );
            grammar.AddProduction( 236, 286, new int[] { 139 } );
            grammar.AddProduction( 237, 286, new int[] { 140 } );
            grammar.AddProduction( 238, 286, new int[] { 141 } );
            grammar.AddProduction( 239, 286, new int[] { 142 } );
            grammar.AddProduction( 240, 286, new int[] { 143 } );
            grammar.AddProduction( 241, 286, new int[] { 144 } );
            grammar.AddProduction( 242, 286, new int[] { 145 } );
            grammar.AddProduction( 243, 286, new int[] { 146 } );
            grammar.AddProduction( 244, 286, new int[] { 147 } );
            grammar.AddProduction( 245, 286, new int[] { 148 } );
            grammar.AddProduction( 246, 286, new int[] { 149 } );
            grammar.AddProduction( 247, 286, new int[] { 150 } );
            grammar.AddProduction( 248, 286, new int[] { 151 } );
            grammar.AddProduction( 249, 286, new int[] { 152 } );
            grammar.AddProduction( 250, 286, new int[] { 153 } );
            grammar.AddProduction( 251, 286, new int[] { 154 } );
            grammar.AddProduction( 252, 286, new int[] { 155 } );
            grammar.AddProduction( 253, 286, new int[] { 156 } );
            grammar.AddProduction( 254, 286, new int[] { 157 } );
            grammar.AddProduction( 255, 286, new int[] { 158 } );
            grammar.AddProduction( 256, 286, new int[] { 159 } );
            grammar.AddProduction( 257, 286, new int[] { 160 } );
            grammar.AddProduction( 258, 286, new int[] { 161 } );
            grammar.AddProduction( 259, 286, new int[] { 162 } );
            grammar.AddProduction( 260, 286, new int[] { 163 } );
            grammar.AddProduction( 261, 286, new int[] { 164 } );
            grammar.AddProduction( 262, 286, new int[] { 165 } );
            grammar.AddProduction( 263, 286, new int[] { 166 } );
            grammar.AddProduction( 264, 286, new int[] { 167 } );
            grammar.AddProduction( 265, 286, new int[] { 168 } );
            grammar.AddProduction( 266, 286, new int[] { 169 } );
            grammar.AddProduction( 267, 286, new int[] { 170 } );
            grammar.AddProduction( 268, 286, new int[] { 171 } );
            grammar.AddProduction( 269, 286, new int[] { 172 } );
            grammar.AddProduction( 270, 286, new int[] { 173 } );
            grammar.AddProduction( 271, 286, new int[] { 174 } );
            grammar.AddProduction( 272, 286, new int[] { 175 } );
            grammar.AddProduction( 273, 286, new int[] { 176 } );
            grammar.AddProduction( 274, 286, new int[] { 177 } );
            grammar.AddProduction( 275, 286, new int[] { 178 } );
            grammar.AddProduction( 276, 286, new int[] { 179 } );
            grammar.AddProduction( 277, 286, new int[] { 180 } );
            grammar.AddProduction( 278, 286, new int[] { 181 } );
            grammar.AddProduction( 279, 286, new int[] { 182 } );
            grammar.AddProduction( 280, 286, new int[] { 183 } );
            grammar.AddProduction( 281, 286, new int[] { 184 } );
            grammar.AddProduction( 282, 286, new int[] { 185 } );
            grammar.AddProduction( 283, 286, new int[] { 186 } );
            grammar.AddProduction( 284, 286, new int[] { 187 } );
            grammar.AddProduction( 285, 286, new int[] { 188 } );
            grammar.AddProduction( 286, 286, new int[] { 189 } );
            grammar.AddProduction( 287, 286, new int[] { 190 } );
            grammar.AddProduction( 288, 286, new int[] { 191 } );
            // 287 picks one of seven forms: 288, 290, 293, 292, 294, 296 or 295. 288 and 290 wrap
            // 289 and 291. 292, 293, 295 and 296 are each a single symbol, and 294 is 229 or 230.
            grammar.AddProduction( 289, 287, new int[] { 288 } );
            grammar.AddProduction( 290, 287, new int[] { 290 } );
            grammar.AddProduction( 291, 287, new int[] { 293 } );
            grammar.AddProduction( 292, 287, new int[] { 292 } );
            grammar.AddProduction( 293, 287, new int[] { 294 } );
            grammar.AddProduction( 294, 287, new int[] { 296 } );
            grammar.AddProduction( 295, 287, new int[] { 295 } );
            grammar.AddProduction( 296, 288, new int[] { 289 } );
            // 289 and 291 both start with 249 and allow an optional 246 in the middle. They differ
            // only in the last symbol: 247 for 289 and 248 for 291. So 249 246 247 is a 289 by
            // production 298, and 249 248 is a 291 by production 300.
            grammar.AddProduction( 297, 289, new int[] { 249, 247 } );
            grammar.AddProduction( 298, 289, new int[] { 249, 246, 247 } );
            grammar.AddProduction( 299, 290, new int[] { 291 } );
            grammar.AddProduction( 300, 291, new int[] { 249, 248 } );
            grammar.AddProduction( 301, 291, new int[] { 249, 246, 248 } );
            grammar.AddProduction( 302, 292, new int[] { 73 } );
            grammar.AddProduction( 303, 293, new int[] { 172 } );
            grammar.AddProduction( 304, 294, new int[] { 229 } );
            grammar.AddProduction( 305, 294, new int[] { 230 } );
            grammar.AddProduction( 306, 295, new int[] { 120 } );
            grammar.AddProduction( 307, 296, new int[] { 244 } );
            // 297 is nothing or a 298, and 298 is one or more 299. Each 299 is one of 20 single
            // symbols (productions 312 to 331). No order or repeat limit is set, so 143 143 is as
            // valid as 143 142. 351 and 357 use the optional 297, while 385 and 386 use 298 and so
            // need at least one 299.
            grammar.AddProduction( 308, 297, new int[0] );
            grammar.AddProduction( 309, 297, new int[] { 298 } );
            grammar.AddProduction( 310, 298, new int[] { 299 } );
            grammar.AddProduction( 311, 298, new int[] { 298, 299 } );
            grammar.AddProduction( 312, 299, new int[] { 143 } );
            grammar.AddProduction( 313, 299, new int[] { 142 } );
            grammar.AddProduction( 314, 299, new int[] { 76 } );
            grammar.AddProduction( 315, 299, new int[] { 140 } );
            grammar.AddProduction( 316, 299, new int[] { 154 } );
            grammar.AddProduction( 317, 299, new int[] { 111 } );
            grammar.AddProduction( 318, 299, new int[] { 121 } );
            grammar.AddProduction( 319, 299, new int[] { 155 } );
            grammar.AddProduction( 320, 299, new int[] { 135 } );
            grammar.AddProduction( 321, 299, new int[] { 122 } );
            grammar.AddProduction( 322, 299, new int[] { 136 } );
            grammar.AddProduction( 323, 299, new int[] { 134 } );
            grammar.AddProduction( 324, 299, new int[] { 138 } );
            grammar.AddProduction( 325, 299, new int[] { 57 } );
            grammar.AddProduction( 326, 299, new int[] { 145 } );
            grammar.AddProduction( 327, 299, new int[] { 189 } );
            grammar.AddProduction( 328, 299, new int[] { 54 } );
            grammar.AddProduction( 329, 299, new int[] { 190 } );
            grammar.AddProduction( 330, 299, new int[] { 187 } );
            grammar.AddProduction( 331, 299, new int[] { 116 } );
            // 300 is 217, an optional 6, 124, one 302, more 302 items each after a 223, another
            // optional 6, and 218. Each 302 is an optional 6 and a 283, with an optional 303 (90
            // or 133) before the 283 and an optional 304 after it. Productions 335 to 338 spell
            // out those four combinations.
            grammar.AddProduction( 332, 300, new int[] { 217, 260, 124, 302, 301, 260, 218 } );
            grammar.AddProduction( 333, 301, new int[0] );
            grammar.AddProduction( 334, 301, new int[] { 301, 223, 302 } );
            grammar.AddProduction( 335, 302, new int[] { 260, 283 } );
            grammar.AddProduction( 336, 302, new int[] { 260, 283, 304 } );
            grammar.AddProduction( 337, 302, new int[] { 260, 303, 283 } );
            grammar.AddProduction( 338, 302, new int[] { 260, 303, 283, 304 } );
            grammar.AddProduction( 339, 303, new int[] { 90 } );
            grammar.AddProduction( 340, 303, new int[] { 133 } );
            // 304 is either 305, which is 15 and one 310, or 306, which is 15 and a 219 … 220
            // group of 309 items separated by 223. Each 310 is a 333, 117, 164 or 36. For example,
            // 15 219 117 223 36 220 is a 306 with two items.
            grammar.AddProduction( 341, 304, new int[] { 305 } );
            grammar.AddProduction( 342, 304, new int[] { 306 } );
            grammar.AddProduction( 343, 305, new int[] { 15, 310 } );
            grammar.AddProduction( 344, 306, new int[] { 15, 219, 307, 260, 220 } );
            grammar.AddProduction( 345, 307, new int[] { 309, 308 } );
            grammar.AddProduction( 346, 308, new int[0] );
            grammar.AddProduction( 347, 308, new int[] { 308, 223, 309 } );
            grammar.AddProduction( 348, 309, new int[] { 260, 310 } );
            grammar.AddProduction( 349, 310, new int[] { 314 } );
            grammar.AddProduction( 350, 310, new int[] { 311 } );
            grammar.AddProduction( 351, 310, new int[] { 313 } );
            grammar.AddProduction( 352, 310, new int[] { 312 } );
            grammar.AddProduction( 353, 311, new int[] { 117 } );
            grammar.AddProduction( 354, 312, new int[] { 36 } );
            grammar.AddProduction( 355, 313, new int[] { 164 } );
            grammar.AddProduction( 356, 314, new int[] { 333 } );
            // 315 (15 and a 650) and 316 (15, an optional 319 run and a 333) both start with 15. A
            // 650 begins with 117, which no 333 can begin with, so 468 can offer both without the
            // two matching the same input. 317 is an optional 6 and a 704, and 318 is 223 and an
            // optional 6.
            grammar.AddProduction( 357, 315, new int[] { 15, 650 } );
            grammar.AddProduction( 358, 316, new int[] { 15, 319, 333 } );
            grammar.AddProduction( 359, 317, new int[] { 260, 704 } );
            grammar.AddProduction( 360, 318, new int[] { 223, 260 } );
            // 319 is nothing or one or more 321. Each 321 is 213, a 322, 215 and an optional 6.
            // 322 is one or more 324 separated by 223, with an optional 6 before the 215, and each
            // 324 is an optional 6, a 339 and an optional 639.
            grammar.AddProduction( 361, 319, new int[0] );
            grammar.AddProduction( 362, 319, new int[] { 320 } );
            grammar.AddProduction( 363, 320, new int[] { 321 } );
            grammar.AddProduction( 364, 320, new int[] { 320, 321 } );
            grammar.AddProduction( 365, 321, new int[] { 213, 322, 215, 260 } );
            grammar.AddProduction( 366, 322, new int[] { 324, 323, 260 } );
            grammar.AddProduction( 367, 323, new int[0] );
            grammar.AddProduction( 368, 323, new int[] { 323, 223, 324 } );
            grammar.AddProduction( 369, 324, new int[] { 260, 339 } );
            grammar.AddProduction( 370, 324, new int[] { 260, 339, 639 } );
            // 325 is one or more 327 followed by a 257. Unlike 321, each 327 item (330) needs a
            // 331 prefix, which is 17 or 110 followed by 225, and its optional 6 comes before the
            // 215. So 213 17 225 339 215 257 is a 325, but 213 339 215 257 is not.
            grammar.AddProduction( 371, 325, new int[] { 326, 257 } );
            grammar.AddProduction( 372, 326, new int[] { 327 } );
            grammar.AddProduction( 373, 326, new int[] { 326, 327 } );
            grammar.AddProduction( 374, 327, new int[] { 213, 328, 260, 215 } );
            grammar.AddProduction( 375, 328, new int[] { 330, 329 } );
            grammar.AddProduction( 376, 329, new int[0] );
            grammar.AddProduction( 377, 329, new int[] { 329, 223, 330 } );
            grammar.AddProduction( 378, 330, new int[] { 260, 331, 339 } );
            grammar.AddProduction( 379, 330, new int[] { 260, 331, 339, 639 } );
            grammar.AddProduction( 380, 331, new int[] { 332, 225 } );
            grammar.AddProduction( 381, 332, new int[] { 17 } );
            grammar.AddProduction( 382, 332, new int[] { 110 } );
            // 333 is a 338, optionally followed by a 335, which is one or more 336. Each 336 is
            // 217, an optional 6, any number of 223 each with an optional 6, and 218. So 338 217
            // 223 223 218 is a 333, and these groups can hold only 223 and 6.
            grammar.AddProduction( 383, 333, new int[] { 334 } );
            grammar.AddProduction( 384, 333, new int[] { 338 } );
            grammar.AddProduction( 385, 334, new int[] { 338, 335 } );
            grammar.AddProduction( 386, 335, new int[] { 336 } );
            grammar.AddProduction( 387, 335, new int[] { 335, 336 } );
            grammar.AddProduction( 388, 336, new int[] { 217, 260, 337, 218 } );
            grammar.AddProduction( 389, 337, new int[0] );
            grammar.AddProduction( 390, 337, new int[] { 337, 223, 260 } );
            // 338 is a 339 or a 347, and 347 is a 338 followed by 222. Through this left recursion
            // any number of 222 may trail, as in 339 222 222. 339 is a 340 or one of the 16 single
            // symbols of 348.
            grammar.AddProduction( 391, 338, new int[] { 339 } );
            grammar.AddProduction( 392, 338, new int[] { 347 } );
            grammar.AddProduction( 393, 339, new int[] { 340 } );
            grammar.AddProduction( 394, 339, new int[] { 348 } );
            // 340 is a chain of 341 parts joined by 224, extended left-recursively by production
            // 397. It starts with a 342 or with 82 224 341. Later parts may be a 342, a bare 286
            // or a 286 followed by a 344, so the wider 286 set is allowed only after a 224.
            grammar.AddProduction( 395, 340, new int[] { 342 } );
            grammar.AddProduction( 396, 340, new int[] { 82, 224, 341 } );
            grammar.AddProduction( 397, 340, new int[] { 340, 224, 341 } );
            grammar.AddProduction( 398, 341, new int[] { 342 } );
            grammar.AddProduction( 399, 341, new int[] { 286 } );
            grammar.AddProduction( 400, 341, new int[] { 286, 344 } );
            // 342 is a 282 or a 343, and 343 is a 283 followed by a 344. 344 has the same outer
            // shape as 300 (217, optional 6, 124, items separated by 223, optional 6, 218). Its
            // items (346), however, are an optional 6 and a 333.
            grammar.AddProduction( 401, 342, new int[] { 282 } );
            grammar.AddProduction( 402, 342, new int[] { 343 } );
            grammar.AddProduction( 403, 343, new int[] { 283, 344 } );
            grammar.AddProduction( 404, 344, new int[] { 217, 260, 124, 346, 345, 260, 218 } );
            grammar.AddProduction( 405, 345, new int[0] );
            grammar.AddProduction( 406, 345, new int[] { 345, 223, 346 } );
            grammar.AddProduction( 407, 346, new int[] { 260, 333 } );
            grammar.AddProduction( 408, 347, new int[] { 338, 222 } );
            // 348 lists 16 single symbols (productions 409 to 424), none of which derives further
            // here. So a 339 reached through 348 is exactly one symbol.
            grammar.AddProduction( 409, 348, new int[] { 23 } );
            grammar.AddProduction( 410, 348, new int[] { 151 } );
            grammar.AddProduction( 411, 348, new int[] { 180 } );
            grammar.AddProduction( 412, 348, new int[] { 156 } );
            grammar.AddProduction( 413, 348, new int[] { 176 } );
            grammar.AddProduction( 414, 348, new int[] { 93 } );
            grammar.AddProduction( 415, 348, new int[] { 177 } );
            grammar.AddProduction( 416, 348, new int[] { 105 } );
            grammar.AddProduction( 417, 348, new int[] { 157 } );
            grammar.AddProduction( 418, 348, new int[] { 61 } );
            grammar.AddProduction( 419, 348, new int[] { 52 } );
            grammar.AddProduction( 420, 348, new int[] { 123 } );
            grammar.AddProduction( 421, 348, new int[] { 20 } );
            grammar.AddProduction( 422, 348, new int[] { 51 } );
            grammar.AddProduction( 423, 348, new int[] { 34 } );
            grammar.AddProduction( 424, 348, new int[] { 163 } );
            // 349 follows the 274 block shape: a 351 head, an optional 255, a 350 body of 353
            // items each optionally followed by 255, and a 352 tail. The head is the optional 319
            // and 297 runs, 110, a 283 and 257, and the tail is 65 110 257. 354, 363, 368 and 374
            // repeat this outline with 36, 164, 66 and 94.
            grammar.AddProduction( 425, 349, new int[] { 351, 350, 352 } );
            grammar.AddProduction( 426, 349, new int[] { 351, 255, 350, 352 } );
            grammar.AddProduction( 427, 350, new int[0] );
            grammar.AddProduction( 428, 350, new int[] { 350, 353 } );
            grammar.AddProduction( 429, 350, new int[] { 350, 353, 255 } );
            grammar.AddProduction( 430, 351, new int[] { 319, 297, 110, 283, 257 } );
            grammar.AddProduction( 431, 352, new int[] { 65, 110, 257 } );
            // 353 picks one of eight item forms: 281, 385, 386, 400, 403, 429, 455 or 452. Through
            // 281 the blocks 354, 363, 368 and 374 can nest inside a 349 body.
            grammar.AddProduction( 432, 353, new int[] { 281 } );
            grammar.AddProduction( 433, 353, new int[] { 385 } );
            grammar.AddProduction( 434, 353, new int[] { 386 } );
            grammar.AddProduction( 435, 353, new int[] { 400 } );
            grammar.AddProduction( 436, 353, new int[] { 403 } );
            grammar.AddProduction( 437, 353, new int[] { 429 } );
            grammar.AddProduction( 438, 353, new int[] { 455 } );
            grammar.AddProduction( 439, 353, new int[] { 452 } );
            // 354 uses six productions to place an optional 359 and optional 255 runs after its
            // 357 head. The options are none, 359, 255, 359 255, 255 359, and 255 359 255. The
            // body is a 355 list of 360 items and then a 356 list of 362 items. Every 360
            // therefore comes before the first 362, and both lists may be empty.
            grammar.AddProduction( 440, 354, new int[] { 357, 355, 356, 358 } );
            grammar.AddProduction( 441, 354, new int[] { 357, 359, 355, 356, 358 } );
            grammar.AddProduction( 442, 354, new int[] { 357, 255, 355, 356, 358 } );
            grammar.AddProduction( 443, 354, new int[] { 357, 359, 255, 355, 356, 358 } );
            grammar.AddProduction( 444, 354, new int[] { 357, 255, 359, 355, 356, 358 } );
            grammar.AddProduction( 445, 354, new int[] { 357, 255, 359, 255, 355, 356, 358 } );
            grammar.AddProduction( 446, 355, new int[0] );
            grammar.AddProduction( 447, 355, new int[] { 355, 360 } );
            grammar.AddProduction( 448, 355, new int[] { 355, 360, 255 } );
            grammar.AddProduction( 449, 356, new int[0] );
            grammar.AddProduction( 450, 356, new int[] { 356, 362 } );
            grammar.AddProduction( 451, 356, new int[] { 356, 362, 255 } );
            // 357 mirrors 351 with 36 in place of 110 and adds a variant with a 300 before the
            // 257. 359 is 92, a 338 and 257. 360 is 88, a 361 list of 338 separated by 318, and
            // 257. 362 is a 353 or a 469.
            grammar.AddProduction( 452, 357, new int[] { 319, 297, 36, 283, 257 } );
            grammar.AddProduction( 453, 357, new int[] { 319, 297, 36, 283, 300, 257 } );
            grammar.AddProduction( 454, 358, new int[] { 65, 36, 257 } );
            grammar.AddProduction( 455, 359, new int[] { 92, 338, 257 } );
            grammar.AddProduction( 456, 360, new int[] { 88, 361, 257 } );
            grammar.AddProduction( 457, 361, new int[] { 338 } );
            grammar.AddProduction( 458, 361, new int[] { 361, 318, 338 } );
            grammar.AddProduction( 459, 362, new int[] { 353 } );
            grammar.AddProduction( 460, 362, new int[] { 469 } );
            // 363 has the outline of 354 without the 359 slot, so only one optional 255 placement
            // exists (production 462). Its 366 head uses 164 and may carry a 300, and its body
            // takes 360 items before 362 items.
            grammar.AddProduction( 461, 363, new int[] { 366, 364, 365, 367 } );
            grammar.AddProduction( 462, 363, new int[] { 366, 255, 364, 365, 367 } );
            grammar.AddProduction( 463, 364, new int[0] );
            grammar.AddProduction( 464, 364, new int[] { 364, 360 } );
            grammar.AddProduction( 465, 364, new int[] { 364, 360, 255 } );
            grammar.AddProduction( 466, 365, new int[0] );
            grammar.AddProduction( 467, 365, new int[] { 365, 362 } );
            grammar.AddProduction( 468, 365, new int[] { 365, 362, 255 } );
            grammar.AddProduction( 469, 366, new int[] { 319, 297, 164, 283, 257 } );
            grammar.AddProduction( 470, 366, new int[] { 319, 297, 164, 283, 300, 257 } );
            grammar.AddProduction( 471, 367, new int[] { 65, 164, 257 } );
            // 368 holds a 369 list of 372 items between its 370 head and 371 tail. Its head uses
            // 66 and offers an optional 316 where 357 and 366 offer a 300. Each 372 is an optional
            // 319 run, a 283, an optional 373 (214 and a 317) and 257, for example 283 214 704
            // 257.
            grammar.AddProduction( 472, 368, new int[] { 370, 369, 371 } );
            grammar.AddProduction( 473, 368, new int[] { 370, 255, 369, 371 } );
            grammar.AddProduction( 474, 369, new int[0] );
            grammar.AddProduction( 475, 369, new int[] { 369, 372 } );
            grammar.AddProduction( 476, 369, new int[] { 369, 372, 255 } );
            grammar.AddProduction( 477, 370, new int[] { 319, 297, 66, 283, 257 } );
            grammar.AddProduction( 478, 370, new int[] { 319, 297, 66, 283, 316, 257 } );
            grammar.AddProduction( 479, 371, new int[] { 65, 66, 257 } );
            grammar.AddProduction( 480, 372, new int[] { 319, 283, 257 } );
            grammar.AddProduction( 481, 372, new int[] { 319, 283, 373, 257 } );
            grammar.AddProduction( 482, 373, new int[] { 214, 317 } );
            // 374 has two body lists: 375 holds 379 items and 376 holds 381 items, and every 379
            // comes first. A 379 is shaped like a 360 but led by 92. A 381 is a 281 or one of the
            // one-line forms 473 to 477, which end in 257 and have no body.
            grammar.AddProduction( 483, 374, new int[] { 377, 375, 376, 378 } );
            grammar.AddProduction( 484, 374, new int[] { 377, 255, 375, 376, 378 } );
            grammar.AddProduction( 485, 375, new int[0] );
            grammar.AddProduction( 486, 375, new int[] { 375, 379 } );
            grammar.AddProduction( 487, 375, new int[] { 375, 379, 255 } );
            grammar.AddProduction( 488, 376, new int[0] );
            grammar.AddProduction( 489, 376, new int[] { 376, 381 } );
            grammar.AddProduction( 490, 376, new int[] { 376, 381, 255 } );
            grammar.AddProduction( 491, 377, new int[] { 319, 297, 94, 283, 257 } );
            grammar.AddProduction( 492, 377, new int[] { 319, 297, 94, 283, 300, 257 } );
            grammar.AddProduction( 493, 378, new int[] { 65, 94, 257 } );
            grammar.AddProduction( 494, 379, new int[] { 92, 380, 257 } );
            grammar.AddProduction( 495, 380, new int[] { 338 } );
            grammar.AddProduction( 496, 380, new int[] { 380, 318, 338 } );
            grammar.AddProduction( 497, 381, new int[] { 281 } );
            grammar.AddProduction( 498, 381, new int[] { 476 } );
            grammar.AddProduction( 499, 381, new int[] { 474 } );
            grammar.AddProduction( 500, 381, new int[] { 475 } );
            grammar.AddProduction( 501, 381, new int[] { 477 } );
            grammar.AddProduction( 502, 381, new int[] { 473 } );
            // 382 is a 383 or a 384 followed by 257. Both start with the optional 319 and 297 runs
            // and 55. 383 then continues with a 434 (led by 165) and 384 with a 443 (led by 78).
            grammar.AddProduction( 503, 382, new int[] { 383, 257 } );
            grammar.AddProduction( 504, 382, new int[] { 384, 257 } );
            grammar.AddProduction( 505, 383, new int[] { 319, 297, 55, 434 } );
            grammar.AddProduction( 506, 384, new int[] { 319, 297, 55, 443 } );
            // 385 and 386 both need at least one 299 after the optional 319 run. 386 adds a 387
            // list before its 257, so 299 283 257 matches 386 and 299 257 matches 385.
            grammar.AddProduction( 507, 385, new int[] { 319, 298, 257 } );
            grammar.AddProduction( 508, 386, new int[] { 319, 298, 387, 257 } );
            // 387 is one or more 389 separated by 318. Each 389 is a 390 (one or more 391
            // separated by 318), optionally followed by a 315, a 373, a 316, or a 316 then a 373.
            // For example, 283 223 283 214 704 can be one 389 whose 390 holds two 391 and whose
            // 373 is 214 704.
            grammar.AddProduction( 509, 387, new int[] { 389, 388 } );
            grammar.AddProduction( 510, 388, new int[0] );
            grammar.AddProduction( 511, 388, new int[] { 388, 318, 389 } );
            grammar.AddProduction( 512, 389, new int[] { 390 } );
            grammar.AddProduction( 513, 389, new int[] { 390, 315 } );
            grammar.AddProduction( 514, 389, new int[] { 390, 373 } );
            grammar.AddProduction( 515, 389, new int[] { 390, 316 } );
            grammar.AddProduction( 516, 389, new int[] { 390, 316, 373 } );
            grammar.AddProduction( 517, 390, new int[] { 391 } );
            grammar.AddProduction( 518, 390, new int[] { 390, 318, 391 } );
            // 391 is a 283 with an optional 392 suffix: 222, a 393, or 222 then a 393. A 393 is a
            // 335 or a 394, and a 394 is a 395 optionally followed by a 335. 395 is 217, one or
            // more 397 separated by 223, an optional 6 and 218, so a 395 is never empty.
            grammar.AddProduction( 519, 391, new int[] { 283 } );
            grammar.AddProduction( 520, 391, new int[] { 283, 392 } );
            grammar.AddProduction( 521, 392, new int[] { 222 } );
            grammar.AddProduction( 522, 392, new int[] { 393 } );
            grammar.AddProduction( 523, 392, new int[] { 222, 393 } );
            grammar.AddProduction( 524, 393, new int[] { 335 } );
            grammar.AddProduction( 525, 393, new int[] { 394 } );
            grammar.AddProduction( 526, 394, new int[] { 395 } );
            grammar.AddProduction( 527, 394, new int[] { 395, 335 } );
            grammar.AddProduction( 528, 395, new int[] { 217, 396, 260, 218 } );
            grammar.AddProduction( 529, 396, new int[] { 397 } );
            grammar.AddProduction( 530, 396, new int[] { 396, 223, 397 } );
            // 397 is a 398 (just a 317) or a 399 (an optional 6, 230, 171 and a 704). For example,
            // 217 704 223 230 171 704 218 is a 395 holding one item of each kind.
            grammar.AddProduction( 531, 397, new int[] { 398 } );
            grammar.AddProduction( 532, 397, new int[] { 399 } );
            grammar.AddProduction( 533, 398, new int[] { 317 } );
            grammar.AddProduction( 534, 399, new int[] { 260, 230, 171, 704 } );
            // 400 allows a 297 run both before and after its 40, then a 401 list and 257. 401
            // separates its 402 items with an optional 6 followed by 223, the reverse order of
            // 318. Each 402 needs a 373, so 40 283 257 is not a 400, but 40 283 214 704 257 is.
            grammar.AddProduction( 535, 400, new int[] { 319, 297, 40, 297, 401, 257 } );
            grammar.AddProduction( 536, 401, new int[] { 402 } );
            grammar.AddProduction( 537, 401, new int[] { 401, 260, 223, 402 } );
            grammar.AddProduction( 538, 402, new int[] { 283, 373 } );
            grammar.AddProduction( 539, 402, new int[] { 283, 316, 373 } );
            grammar.AddProduction( 540, 403, new int[] { 415 } );
            grammar.AddProduction( 541, 403, new int[] { 404, 257 } );
            grammar.AddProduction( 542, 404, new int[] { 319, 297, 70, 283, 408 } );
            grammar.AddProduction( 543, 404, new int[] { 319, 297, 70, 283, 408, 405 } );
            grammar.AddProduction( 544, 405, new int[] { 88, 406 } );
            grammar.AddProduction( 545, 406, new int[] { 407 } );
            grammar.AddProduction( 546, 406, new int[] { 406, 260, 223, 407 } );
            grammar.AddProduction( 547, 407, new int[] { 340, 224, 285 } );
            grammar.AddProduction( 548, 408, new int[0] );
            grammar.AddProduction( 549, 408, new int[] { 409 } );
            grammar.AddProduction( 550, 408, new int[] { 316 } );
            // 409 is 217 … 218 around an optional 410 list, with an optional 6 before the 218, so
            // its smallest form is 217 218. 410 separates its 412 items with a bare 223. Each 412
            // is an optional 6, an optional 319 run, any number of 414 (24, 22, 129 or 137), a
            // 391, and then an optional 316 and an optional 373 in that order.
            grammar.AddProduction( 551, 409, new int[] { 217, 260, 218 } );
            grammar.AddProduction( 552, 409, new int[] { 217, 410, 260, 218 } );
            grammar.AddProduction( 553, 410, new int[] { 412, 411 } );
            grammar.AddProduction( 554, 411, new int[0] );
            grammar.AddProduction( 555, 411, new int[] { 411, 223, 412 } );
            grammar.AddProduction( 556, 412, new int[] { 260, 319, 413, 391 } );
            grammar.AddProduction( 557, 412, new int[] { 260, 319, 413, 391, 373 } );
            grammar.AddProduction( 558, 412, new int[] { 260, 319, 413, 391, 316 } );
            grammar.AddProduction( 559, 412, new int[] { 260, 319, 413, 391, 316, 373 } );
            grammar.AddProduction( 560, 413, new int[0] );
            grammar.AddProduction( 561, 413, new int[] { 413, 414 } );
            grammar.AddProduction( 562, 414, new int[] { 24 } );
            grammar.AddProduction( 563, 414, new int[] { 22 } );
            grammar.AddProduction( 564, 414, new int[] { 129 } );
            grammar.AddProduction( 565, 414, new int[] { 137 } );
            // 415 is a block whose 417 head always has 50, 70, a 283 and a 316, with an optional
            // 405 before its 257. Its tail 418 is 65 70 257. Its body holds 419 items with
            // optional 255 runs, and each 419 is one of the nested blocks 420, 423 or 426.
            grammar.AddProduction( 566, 415, new int[] { 417, 416, 418 } );
            grammar.AddProduction( 567, 415, new int[] { 417, 255, 416, 418 } );
            grammar.AddProduction( 568, 416, new int[0] );
            grammar.AddProduction( 569, 416, new int[] { 416, 419 } );
            grammar.AddProduction( 570, 416, new int[] { 416, 419, 255 } );
            grammar.AddProduction( 571, 417, new int[] { 319, 297, 50, 70, 283, 316, 257 } );
            grammar.AddProduction( 572, 417, new int[] { 319, 297, 50, 70, 283, 316, 405, 257 } );
            grammar.AddProduction( 573, 418, new int[] { 65, 70, 257 } );
            grammar.AddProduction( 574, 419, new int[] { 420 } );
            grammar.AddProduction( 575, 419, new int[] { 423 } );
            grammar.AddProduction( 576, 419, new int[] { 426 } );
            // 420, 423 and 426 share one outline: a head, a 258, a 478 body and a tail. Each head
            // is an optional 319 run, then 8, 148 or 144, then a 409. Each tail is 65, the same
            // symbol and 257. Because 258 comes after the head, the head must be closed by a 6,
            // and any 225 must come before that 6.
            grammar.AddProduction( 577, 420, new int[] { 421, 258, 478, 422 } );
            grammar.AddProduction( 578, 421, new int[] { 319, 8, 409 } );
            grammar.AddProduction( 579, 422, new int[] { 65, 8, 257 } );
            grammar.AddProduction( 580, 423, new int[] { 424, 258, 478, 425 } );
            grammar.AddProduction( 581, 424, new int[] { 319, 148, 409 } );
            grammar.AddProduction( 582, 425, new int[] { 65, 148, 257 } );
            grammar.AddProduction( 583, 426, new int[] { 427, 258, 478, 428 } );
            grammar.AddProduction( 584, 427, new int[] { 319, 144, 409 } );
            grammar.AddProduction( 585, 428, new int[] { 65, 144, 257 } );
            // 429 has six forms: the blocks 430 and 439, and 444 to 447, which are followed by 257
            // here because they do not supply one themselves. In 430 and 439 the head is followed
            // by 258 and a 478 body. Their tails 432 and 441 add 257 after 433 (65 165) or 442 (65
            // 78).
            grammar.AddProduction( 586, 429, new int[] { 430 } );
            grammar.AddProduction( 587, 429, new int[] { 439 } );
            grammar.AddProduction( 588, 429, new int[] { 444, 257 } );
            grammar.AddProduction( 589, 429, new int[] { 445, 257 } );
            grammar.AddProduction( 590, 429, new int[] { 446, 257 } );
            grammar.AddProduction( 591, 429, new int[] { 447, 257 } );
            grammar.AddProduction( 592, 430, new int[] { 431, 258, 478, 432 } );
            grammar.AddProduction( 593, 431, new int[] { 319, 297, 434 } );
            grammar.AddProduction( 594, 431, new int[] { 319, 297, 434, 435 } );
            grammar.AddProduction( 595, 432, new int[] { 433, 257 } );
            grammar.AddProduction( 596, 433, new int[] { 65, 165 } );
            // 434 is 165 and a 283, then an optional 300 and an optional 409, with the 300 first
            // when both occur. 435 is a 436 (86 and a 437 list) or a 405. Each 438 joins 113, 114,
            // 107 or a 283 to a 285 through 224, and items are separated by 318.
            grammar.AddProduction( 597, 434, new int[] { 165, 283 } );
            grammar.AddProduction( 598, 434, new int[] { 165, 283, 409 } );
            grammar.AddProduction( 599, 434, new int[] { 165, 283, 300 } );
            grammar.AddProduction( 600, 434, new int[] { 165, 283, 300, 409 } );
            grammar.AddProduction( 601, 435, new int[] { 436 } );
            grammar.AddProduction( 602, 435, new int[] { 405 } );
            grammar.AddProduction( 603, 436, new int[] { 86, 437 } );
            grammar.AddProduction( 604, 437, new int[] { 438 } );
            grammar.AddProduction( 605, 437, new int[] { 437, 318, 438 } );
            grammar.AddProduction( 606, 438, new int[] { 113, 224, 285 } );
            grammar.AddProduction( 607, 438, new int[] { 114, 224, 285 } );
            grammar.AddProduction( 608, 438, new int[] { 107, 224, 285 } );
            grammar.AddProduction( 609, 438, new int[] { 283, 224, 285 } );
            grammar.AddProduction( 610, 439, new int[] { 440, 258, 478, 441 } );
            grammar.AddProduction( 611, 440, new int[] { 319, 297, 443 } );
            grammar.AddProduction( 612, 440, new int[] { 319, 297, 443, 435 } );
            grammar.AddProduction( 613, 441, new int[] { 442, 257 } );
            grammar.AddProduction( 614, 442, new int[] { 65, 78 } );
            // 443 is 78 and a 283 followed by any subset of 300, 409 and 316 in that fixed order.
            // Productions 615 to 622 list all eight subsets. 78 283 409 316 matches 619, but 78
            // 283 316 409 matches nothing, because 316 may not come before 409.
            grammar.AddProduction( 615, 443, new int[] { 78, 283 } );
            grammar.AddProduction( 616, 443, new int[] { 78, 283, 316 } );
            grammar.AddProduction( 617, 443, new int[] { 78, 283, 409 } );
            grammar.AddProduction( 618, 443, new int[] { 78, 283, 300 } );
            grammar.AddProduction( 619, 443, new int[] { 78, 283, 409, 316 } );
            grammar.AddProduction( 620, 443, new int[] { 78, 283, 300, 316 } );
            grammar.AddProduction( 621, 443, new int[] { 78, 283, 300, 409 } );
            grammar.AddProduction( 622, 443, new int[] { 78, 283, 300, 409, 316 } );
            // 444 and 445 add 112 and a second 297 run before a 434 or 443, with an optional 435
            // after it. Their 257 comes from 429. 474 and 475 build the 434 and 443 forms with the
            // 257 included but without the 112 part.
            grammar.AddProduction( 623, 444, new int[] { 319, 297, 112, 297, 434 } );
            grammar.AddProduction( 624, 444, new int[] { 319, 297, 112, 297, 434, 435 } );
            grammar.AddProduction( 625, 445, new int[] { 319, 297, 112, 297, 443 } );
            grammar.AddProduction( 626, 445, new int[] { 319, 297, 112, 297, 443, 435 } );
            // 446 and 447 open with a 448 (optional runs, 53 and an optional 449 of 14, 178 or
            // 18), a 165 or 78, a 283 and a required 450 (103 and a 288). After that come optional
            // parts in a fixed order: 451 (11 and a 288) and 409 for 446, giving four productions.
            // For 447 the parts are 451, 409 and 316, giving eight.
            grammar.AddProduction( 627, 446, new int[] { 448, 165, 283, 450 } );
            grammar.AddProduction( 628, 446, new int[] { 448, 165, 283, 450, 409 } );
            grammar.AddProduction( 629, 446, new int[] { 448, 165, 283, 450, 451 } );
            grammar.AddProduction( 630, 446, new int[] { 448, 165, 283, 450, 451, 409 } );
            grammar.AddProduction( 631, 447, new int[] { 448, 78, 283, 450 } );
            grammar.AddProduction( 632, 447, new int[] { 448, 78, 283, 450, 316 } );
            grammar.AddProduction( 633, 447, new int[] { 448, 78, 283, 450, 409 } );
            grammar.AddProduction( 634, 447, new int[] { 448, 78, 283, 450, 451 } );
            grammar.AddProduction( 635, 447, new int[] { 448, 78, 283, 450, 409, 316 } );
            grammar.AddProduction( 636, 447, new int[] { 448, 78, 283, 450, 451, 316 } );
            grammar.AddProduction( 637, 447, new int[] { 448, 78, 283, 450, 451, 409 } );
            grammar.AddProduction( 638, 447, new int[] { 448, 78, 283, 450, 451, 409, 316 } );
            grammar.AddProduction( 639, 448, new int[] { 319, 297, 53 } );
            grammar.AddProduction( 640, 448, new int[] { 319, 297, 53, 449 } );
            grammar.AddProduction( 641, 449, new int[] { 14 } );
            grammar.AddProduction( 642, 449, new int[] { 178 } );
            grammar.AddProduction( 643, 449, new int[] { 18 } );
            grammar.AddProduction( 644, 450, new int[] { 103, 288 } );
            grammar.AddProduction( 645, 451, new int[] { 11, 288 } );
            // 452 is 453 258 478 454. The head 453 is the optional runs, 165 and 117 with an
            // optional 409, and the tail is 65 165 257. A 434 also opens with 165, but a 117
            // cannot begin a 283, so the symbol after 165 tells a 452 apart from a 430.
            grammar.AddProduction( 646, 452, new int[] { 453, 258, 478, 454 } );
            grammar.AddProduction( 647, 453, new int[] { 319, 297, 165, 117 } );
            grammar.AddProduction( 648, 453, new int[] { 319, 297, 165, 117, 409 } );
            grammar.AddProduction( 649, 454, new int[] { 65, 165, 257 } );
            // 455 is the block 456 or one of the one-line forms 467 and 468. 456 follows its 458
            // head with 258 and then 457, a list of 460 items with optional 255 runs, not the 478
            // body used elsewhere. 459 closes it with 65 141 257.
            grammar.AddProduction( 650, 455, new int[] { 456 } );
            grammar.AddProduction( 651, 455, new int[] { 467 } );
            grammar.AddProduction( 652, 455, new int[] { 468 } );
            grammar.AddProduction( 653, 456, new int[] { 458, 258, 457, 459 } );
            grammar.AddProduction( 654, 457, new int[0] );
            grammar.AddProduction( 655, 457, new int[] { 457, 460 } );
            grammar.AddProduction( 656, 457, new int[] { 457, 460, 255 } );
            // 458 is 141 and a 283 after the optional runs, followed by any subset of 409, 316 and
            // 405 in that order; productions 657 to 664 list all eight. Each 460 item is a nested
            // block, either 461 (led by 80) or 464 (led by 153 with an optional 409).
            grammar.AddProduction( 657, 458, new int[] { 319, 297, 141, 283 } );
            grammar.AddProduction( 658, 458, new int[] { 319, 297, 141, 283, 405 } );
            grammar.AddProduction( 659, 458, new int[] { 319, 297, 141, 283, 316 } );
            grammar.AddProduction( 660, 458, new int[] { 319, 297, 141, 283, 409 } );
            grammar.AddProduction( 661, 458, new int[] { 319, 297, 141, 283, 316, 405 } );
            grammar.AddProduction( 662, 458, new int[] { 319, 297, 141, 283, 409, 405 } );
            grammar.AddProduction( 663, 458, new int[] { 319, 297, 141, 283, 409, 316 } );
            grammar.AddProduction( 664, 458, new int[] { 319, 297, 141, 283, 409, 316, 405 } );
            grammar.AddProduction( 665, 459, new int[] { 65, 141, 257 } );
            grammar.AddProduction( 666, 460, new int[] { 461 } );
            grammar.AddProduction( 667, 460, new int[] { 464 } );
            grammar.AddProduction( 668, 461, new int[] { 462, 258, 478, 463 } );
            grammar.AddProduction( 669, 462, new int[] { 319, 297, 80 } );
            grammar.AddProduction( 670, 463, new int[] { 65, 80, 257 } );
            grammar.AddProduction( 671, 464, new int[] { 465, 258, 478, 466 } );
            grammar.AddProduction( 672, 465, new int[] { 319, 297, 153 } );
            grammar.AddProduction( 673, 465, new int[] { 319, 297, 153, 409 } );
            grammar.AddProduction( 674, 466, new int[] { 65, 153, 257 } );
            // 467 puts 112 and a second 297 run before 141 and a 283. Then come any subset of 409,
            // 316 and 405 in that order and a closing 257, eight productions from 675 to 682.
            grammar.AddProduction( 675, 467, new int[] { 319, 297, 112, 297, 141, 283, 257 } );
            grammar.AddProduction( 676, 467, new int[] { 319, 297, 112, 297, 141, 283, 405, 257 } );
            grammar.AddProduction( 677, 467, new int[] { 319, 297, 112, 297, 141, 283, 316, 257 } );
            grammar.AddProduction( 678, 467, new int[] { 319, 297, 112, 297, 141, 283, 409, 257 } );
            grammar.AddProduction( 679, 467, new int[] { 319, 297, 112, 297, 141, 283, 316, 405, 257 } );
            grammar.AddProduction( 680, 467, new int[] { 319, 297, 112, 297, 141, 283, 409, 405, 257 } );
            grammar.AddProduction( 681, 467, new int[] { 319, 297, 112, 297, 141, 283, 409, 316, 257 } );
            grammar.AddProduction( 682, 467, new int[] { 319, 297, 112, 297, 141, 283, 409, 316, 405, 257 } );
            // 468 has twenty productions (683 to 702) for what may sit between the 283 and the
            // 257. The order is fixed: an optional 409; then nothing, 316, 315, 373, or 316 373;
            // then an optional 405. That gives 2 × 5 × 2 = 20. 315 never appears with 316 or with
            // 373, so 283 315 373 257 matches no production.
            grammar.AddProduction( 683, 468, new int[] { 319, 297, 141, 283, 257 } );
            grammar.AddProduction( 684, 468, new int[] { 319, 297, 141, 283, 405, 257 } );
            grammar.AddProduction( 685, 468, new int[] { 319, 297, 141, 283, 373, 257 } );
            grammar.AddProduction( 686, 468, new int[] { 319, 297, 141, 283, 316, 257 } );
            grammar.AddProduction( 687, 468, new int[] { 319, 297, 141, 283, 409, 257 } );
            grammar.AddProduction( 688, 468, new int[] { 319, 297, 141, 283, 315, 257 } );
            grammar.AddProduction( 689, 468, new int[] { 319, 297, 141, 283, 373, 405, 257 } );
            grammar.AddProduction( 690, 468, new int[] { 319, 297, 141, 283, 316, 405, 257 } );
            grammar.AddProduction( 691, 468, new int[] { 319, 297, 141, 283, 409, 405, 257 } );
            grammar.AddProduction( 692, 468, new int[] { 319, 297, 141, 283, 316, 373, 257 } );
            grammar.AddProduction( 693, 468, new int[] { 319, 297, 141, 283, 409, 373, 257 } );
            grammar.AddProduction( 694, 468, new int[] { 319, 297, 141, 283, 409, 316, 257 } );
            grammar.AddProduction( 695, 468, new int[] { 319, 297, 141, 283, 315, 405, 257 } );
            grammar.AddProduction( 696, 468, new int[] { 319, 297, 141, 283, 409, 315, 257 } );
            grammar.AddProduction( 697, 468, new int[] { 319, 297, 141, 283, 409, 315, 405, 257 } );
            grammar.AddProduction( 698, 468, new int[] { 319, 297, 141, 283, 316, 373, 405, 257 } );
            grammar.AddProduction( 699, 468, new int[] { 319, 297, 141, 283, 409, 373, 405, 257 } );
            grammar.AddProduction( 700, 468, new int[] { 319, 297, 141, 283, 409, 316, 405, 257 } );
            grammar.AddProduction( 701, 468, new int[] { 319, 297, 141, 283, 409, 316, 373, 257 } );
            grammar.AddProduction( 702, 468, new int[] { 319, 297, 141, 283, 409, 316, 373, 405, 257 } );
            // 469 is 470 258 478 471. Its head 470 is the optional runs, 127, one 472 symbol and a
            // required 409, optionally followed by a 316, and its tail is 65 127 257. 472 lists 24
            // single symbols, and 12, 130 and 191 among them are also joining symbols in the 699
            // to 701 levels.
            grammar.AddProduction( 703, 469, new int[] { 470, 258, 478, 471 } );
            grammar.AddProduction( 704, 470, new int[] { 319, 297, 127, 472, 409 } );
            grammar.AddProduction( 705, 470, new int[] { 319, 297, 127, 472, 409, 316 } );
            grammar.AddProduction( 706, 471, new int[] { 65, 127, 257 } );
            grammar.AddProduction( 707, 472, new int[] { 208 } );
            grammar.AddProduction( 708, 472, new int[] { 209 } );
            grammar.AddProduction( 709, 472, new int[] { 207 } );
            grammar.AddProduction( 710, 472, new int[] { 210 } );
            grammar.AddProduction( 711, 472, new int[] { 211 } );
            grammar.AddProduction( 712, 472, new int[] { 206 } );
            grammar.AddProduction( 713, 472, new int[] { 104 } );
            grammar.AddProduction( 714, 472, new int[] { 109 } );
            grammar.AddProduction( 715, 472, new int[] { 12 } );
            grammar.AddProduction( 716, 472, new int[] { 130 } );
            grammar.AddProduction( 717, 472, new int[] { 191 } );
            grammar.AddProduction( 718, 472, new int[] { 212 } );
            grammar.AddProduction( 719, 472, new int[] { 204 } );
            grammar.AddProduction( 720, 472, new int[] { 205 } );
            grammar.AddProduction( 721, 472, new int[] { 214 } );
            grammar.AddProduction( 722, 472, new int[] { 201 } );
            grammar.AddProduction( 723, 472, new int[] { 215 } );
            grammar.AddProduction( 724, 472, new int[] { 213 } );
            grammar.AddProduction( 725, 472, new int[] { 197 } );
            grammar.AddProduction( 726, 472, new int[] { 199 } );
            grammar.AddProduction( 727, 472, new int[] { 119 } );
            grammar.AddProduction( 728, 472, new int[] { 99 } );
            grammar.AddProduction( 729, 472, new int[] { 96 } );
            grammar.AddProduction( 730, 472, new int[] { 46 } );
            // 473 to 477 are the one-line forms that 381 selects. 473 has the shape of 385, and
            // 474 and 475 are a 434 or a 443 with the optional runs in front and 257 after. 476 is
            // 404 without the 405. 477 is 141 and a 283, an optional 409 then an optional 316, and
            // 257.
            grammar.AddProduction( 731, 473, new int[] { 319, 298, 257 } );
            grammar.AddProduction( 732, 474, new int[] { 319, 297, 434, 257 } );
            grammar.AddProduction( 733, 475, new int[] { 319, 297, 443, 257 } );
            grammar.AddProduction( 734, 476, new int[] { 319, 297, 70, 283, 408, 257 } );
            grammar.AddProduction( 735, 477, new int[] { 319, 297, 141, 283, 257 } );
            grammar.AddProduction( 736, 477, new int[] { 319, 297, 141, 283, 316, 257 } );
            grammar.AddProduction( 737, 477, new int[] { 319, 297, 141, 283, 409, 257 } );
            grammar.AddProduction( 738, 477, new int[] { 319, 297, 141, 283, 409, 316, 257 } );
            // 478 is an optional leading 255 followed by 479, which is zero or more 480 items,
            // each optionally followed by 255. Because 479 can be empty, a body may hold nothing,
            // or only a 255 run. Each 480 is a 484 or a 485, and a 485 is 230 or a 283 followed by
            // 225.
            grammar.AddProduction( 739, 478, new int[] { 479 } );
            grammar.AddProduction( 740, 478, new int[] { 255, 479 } );
            grammar.AddProduction( 741, 479, new int[0] );
            grammar.AddProduction( 742, 479, new int[] { 479, 480 } );
            grammar.AddProduction( 743, 479, new int[] { 479, 480, 255 } );
            grammar.AddProduction( 744, 480, new int[] { 484 } );
            grammar.AddProduction( 745, 480, new int[] { 485 } );
            // 481 is one or more 483 separated by bare 225, with no optional 6 between them. For
            // example, 87 704 169 483 225 483 is a complete 523.
            grammar.AddProduction( 746, 481, new int[] { 483, 482 } );
            grammar.AddProduction( 747, 482, new int[0] );
            grammar.AddProduction( 748, 482, new int[] { 482, 225, 483 } );
            // 483 picks one of eight forms: 487, 495, 499, 511, 522, 563, 585 or 603. 484 lists
            // twelve forms, each ending in 257 through its last part, and through production 769
            // also any 483 followed by 257. So a 483 used as a body item is closed by 257, while
            // inside 481 it is separated by 225.
            grammar.AddProduction( 749, 483, new int[] { 487 } );
            grammar.AddProduction( 750, 483, new int[] { 495 } );
            grammar.AddProduction( 751, 483, new int[] { 499 } );
            grammar.AddProduction( 752, 483, new int[] { 511 } );
            grammar.AddProduction( 753, 483, new int[] { 522 } );
            grammar.AddProduction( 754, 483, new int[] { 563 } );
            grammar.AddProduction( 755, 483, new int[] { 585 } );
            grammar.AddProduction( 756, 483, new int[] { 603 } );
            grammar.AddProduction( 757, 484, new int[] { 551 } );
            grammar.AddProduction( 758, 484, new int[] { 548 } );
            grammar.AddProduction( 759, 484, new int[] { 550 } );
            grammar.AddProduction( 760, 484, new int[] { 555 } );
            grammar.AddProduction( 761, 484, new int[] { 561 } );
            grammar.AddProduction( 762, 484, new int[] { 512 } );
            grammar.AddProduction( 763, 484, new int[] { 525 } );
            grammar.AddProduction( 764, 484, new int[] { 492 } );
            grammar.AddProduction( 765, 484, new int[] { 564 } );
            grammar.AddProduction( 766, 484, new int[] { 608 } );
            grammar.AddProduction( 767, 484, new int[] { 545 } );
            grammar.AddProduction( 768, 484, new int[] { 489 } );
            grammar.AddProduction( 769, 484, new int[] { 483, 257 } );
            grammar.AddProduction( 770, 485, new int[] { 486, 225 } );
            grammar.AddProduction( 771, 486, new int[] { 230 } );
            grammar.AddProduction( 772, 486, new int[] { 283 } );
            // 487 is 159, 57 or 40 followed by the 387 list that 386 uses. For example, 40 283 214
            // 704 is a 487, through 389 → 390 373. 489 is a block: 188 and a 704, 257, a 478 body
            // and the tail 65 188 257.
            grammar.AddProduction( 773, 487, new int[] { 488, 387 } );
            grammar.AddProduction( 774, 488, new int[] { 159 } );
            grammar.AddProduction( 775, 488, new int[] { 57 } );
            grammar.AddProduction( 776, 488, new int[] { 40 } );
            grammar.AddProduction( 777, 489, new int[] { 490, 257, 478, 491 } );
            grammar.AddProduction( 778, 490, new int[] { 188, 704 } );
            grammar.AddProduction( 779, 491, new int[] { 65, 188, 257 } );
            // 492 places its 257 inside its head: 493 already ends with 257 after 166 and a 704.
            // So 492 is 493, a 478 body and 494 (65 166 257), with no 257 in between.
            grammar.AddProduction( 780, 492, new int[] { 493, 478, 494 } );
            grammar.AddProduction( 781, 493, new int[] { 166, 704, 257 } );
            grammar.AddProduction( 782, 494, new int[] { 65, 166, 257 } );
            // 495 is 496, 497 or 498. 496 is 144 and a 282 with an optional 639. 497 and 498 are 8
            // or 148 followed by two 704 separated by a bare 223, for example 8 704 223 704.
            grammar.AddProduction( 783, 495, new int[] { 496 } );
            grammar.AddProduction( 784, 495, new int[] { 497 } );
            grammar.AddProduction( 785, 495, new int[] { 498 } );
            grammar.AddProduction( 786, 496, new int[] { 144, 282 } );
            grammar.AddProduction( 787, 496, new int[] { 144, 282, 639 } );
            grammar.AddProduction( 788, 497, new int[] { 8, 704, 223, 704 } );
            grammar.AddProduction( 789, 498, new int[] { 148, 704, 223, 704 } );
            // 499 selects one of eleven forms. 500 to 509 are each a 666, one joining symbol and a
            // 317. The joining symbols are, in order, 214, 195, 193, 196, 194, 202, 200, 192, 198
            // and 203, so 666 214 704 is a 500. 510 is 108, an optional 226, a 639, 214 and a 704.
            grammar.AddProduction( 790, 499, new int[] { 500 } );
            grammar.AddProduction( 791, 499, new int[] { 501 } );
            grammar.AddProduction( 792, 499, new int[] { 502 } );
            grammar.AddProduction( 793, 499, new int[] { 503 } );
            grammar.AddProduction( 794, 499, new int[] { 504 } );
            grammar.AddProduction( 795, 499, new int[] { 505 } );
            grammar.AddProduction( 796, 499, new int[] { 506 } );
            grammar.AddProduction( 797, 499, new int[] { 507 } );
            grammar.AddProduction( 798, 499, new int[] { 508 } );
            grammar.AddProduction( 799, 499, new int[] { 509 } );
            grammar.AddProduction( 800, 499, new int[] { 510 } );
            grammar.AddProduction( 801, 500, new int[] { 666, 214, 317 } );
            grammar.AddProduction( 802, 501, new int[] { 666, 195, 317 } );
            grammar.AddProduction( 803, 502, new int[] { 666, 193, 317 } );
            grammar.AddProduction( 804, 503, new int[] { 666, 196, 317 } );
            grammar.AddProduction( 805, 504, new int[] { 666, 194, 317 } );
            grammar.AddProduction( 806, 505, new int[] { 666, 202, 317 } );
            grammar.AddProduction( 807, 506, new int[] { 666, 200, 317 } );
            grammar.AddProduction( 808, 507, new int[] { 666, 192, 317 } );
            grammar.AddProduction( 809, 508, new int[] { 666, 198, 317 } );
            grammar.AddProduction( 810, 509, new int[] { 666, 203, 317 } );
            grammar.AddProduction( 811, 510, new int[] { 108, 639, 214, 704 } );
            grammar.AddProduction( 812, 510, new int[] { 108, 226, 639, 214, 704 } );
            // 511 is a 612, optionally preceded by 25.
            grammar.AddProduction( 813, 511, new int[] { 612 } );
            grammar.AddProduction( 814, 511, new int[] { 25, 612 } );
            // 512 is a block: a 514 head, zero or more 516 clauses, an optional 519 clause and the
            // tail 65 87 257. Each clause is a leader, 257 and a 478 body. The leaders are 87 704
            // with an optional 169, then 64 or 63 87 with a 704 and an optional 169, then 63
            // alone. So a bare 63 can only lead the last clause.
            grammar.AddProduction( 815, 512, new int[] { 514, 513, 521 } );
            grammar.AddProduction( 816, 512, new int[] { 514, 513, 519, 521 } );
            grammar.AddProduction( 817, 513, new int[0] );
            grammar.AddProduction( 818, 513, new int[] { 513, 516 } );
            grammar.AddProduction( 819, 514, new int[] { 515, 257, 478 } );
            grammar.AddProduction( 820, 515, new int[] { 87, 704 } );
            grammar.AddProduction( 821, 515, new int[] { 87, 704, 169 } );
            grammar.AddProduction( 822, 516, new int[] { 517, 257, 478 } );
            grammar.AddProduction( 823, 517, new int[] { 518, 704 } );
            grammar.AddProduction( 824, 517, new int[] { 518, 704, 169 } );
            grammar.AddProduction( 825, 518, new int[] { 64 } );
            grammar.AddProduction( 826, 518, new int[] { 63, 87 } );
            grammar.AddProduction( 827, 519, new int[] { 520, 257, 478 } );
            grammar.AddProduction( 828, 520, new int[] { 63 } );
            grammar.AddProduction( 829, 521, new int[] { 65, 87, 257 } );
            // 522 is the one-line counterpart of 512. 523 is 87, a 704, a required 169 and a 481,
            // optionally followed by a 524, which is 63 and another 481. It has no 257 or tail of
            // its own.
            grammar.AddProduction( 830, 522, new int[] { 523 } );
            grammar.AddProduction( 831, 522, new int[] { 523, 524 } );
            grammar.AddProduction( 832, 523, new int[] { 87, 704, 169, 481 } );
            grammar.AddProduction( 833, 524, new int[] { 520, 481 } );
            // 525 is a block: a 527 head (152, an optional 26, a 704 and 257), an optional 255,
            // zero or more 529 clauses, an optional 542 clause and the tail 65 152 257.
            // Productions 834 to 837 cover the four combinations of 255 and 542. A 542 is 26 63,
            // 257 and a body, and it comes after every 529.
            grammar.AddProduction( 834, 525, new int[] { 527, 526, 528 } );
            grammar.AddProduction( 835, 525, new int[] { 527, 526, 542, 528 } );
            grammar.AddProduction( 836, 525, new int[] { 527, 255, 526, 528 } );
            grammar.AddProduction( 837, 525, new int[] { 527, 255, 526, 542, 528 } );
            grammar.AddProduction( 838, 526, new int[0] );
            grammar.AddProduction( 839, 526, new int[] { 526, 529 } );
            grammar.AddProduction( 840, 527, new int[] { 152, 704, 257 } );
            grammar.AddProduction( 841, 527, new int[] { 152, 26, 704, 257 } );
            grammar.AddProduction( 842, 528, new int[] { 65, 152, 257 } );
            grammar.AddProduction( 843, 529, new int[] { 530, 257, 478 } );
            // Each 529 is 26, a 531 list, 257 and a body. 531 separates its 532 items with 223 and
            // an optional 6. A 532 is a 704, a 704 171 704 range, or one of 214, 201, 213, 215,
            // 199 or 197 followed by a 317, optionally preceded by 541 (97 and an optional 6). For
            // example, 26 97 214 704 223 704 171 704 is a 530.
            grammar.AddProduction( 844, 530, new int[] { 26, 531 } );
            grammar.AddProduction( 845, 531, new int[] { 532 } );
            grammar.AddProduction( 846, 531, new int[] { 531, 223, 260, 532 } );
            grammar.AddProduction( 847, 532, new int[] { 533 } );
            grammar.AddProduction( 848, 532, new int[] { 534 } );
            grammar.AddProduction( 849, 532, new int[] { 535 } );
            grammar.AddProduction( 850, 532, new int[] { 536 } );
            grammar.AddProduction( 851, 532, new int[] { 537 } );
            grammar.AddProduction( 852, 532, new int[] { 538 } );
            grammar.AddProduction( 853, 532, new int[] { 539 } );
            grammar.AddProduction( 854, 532, new int[] { 540 } );
            grammar.AddProduction( 855, 533, new int[] { 704 } );
            grammar.AddProduction( 856, 534, new int[] { 704, 171, 704 } );
            grammar.AddProduction( 857, 535, new int[] { 214, 317 } );
            grammar.AddProduction( 858, 535, new int[] { 541, 214, 317 } );
            grammar.AddProduction( 859, 536, new int[] { 201, 317 } );
            grammar.AddProduction( 860, 536, new int[] { 541, 201, 317 } );
            grammar.AddProduction( 861, 537, new int[] { 213, 317 } );
            grammar.AddProduction( 862, 537, new int[] { 541, 213, 317 } );
            grammar.AddProduction( 863, 538, new int[] { 215, 317 } );
            grammar.AddProduction( 864, 538, new int[] { 541, 215, 317 } );
            grammar.AddProduction( 865, 539, new int[] { 199, 317 } );
            grammar.AddProduction( 866, 539, new int[] { 541, 199, 317 } );
            grammar.AddProduction( 867, 540, new int[] { 197, 317 } );
            grammar.AddProduction( 868, 540, new int[] { 541, 197, 317 } );
            grammar.AddProduction( 869, 541, new int[] { 97, 260 } );
            grammar.AddProduction( 870, 542, new int[] { 543, 257, 478 } );
            grammar.AddProduction( 871, 543, new int[] { 26, 544 } );
            grammar.AddProduction( 872, 544, new int[] { 63 } );
            // 545 is 186 and a 704, 257, a body and 65 186 257. 548, 550 and 551 all open with 60.
            // 548 closes with 549 (106 257), 550 puts a 552 right after the 60, and 551 ends with
            // 106 and a 552. A 552 is 179 or 186, a 704 and its own 257, so no form has a 552 at
            // both ends.
            grammar.AddProduction( 873, 545, new int[] { 546, 257, 478, 547 } );
            grammar.AddProduction( 874, 546, new int[] { 186, 704 } );
            grammar.AddProduction( 875, 547, new int[] { 65, 186, 257 } );
            grammar.AddProduction( 876, 548, new int[] { 60, 257, 478, 549 } );
            grammar.AddProduction( 877, 549, new int[] { 106, 257 } );
            grammar.AddProduction( 878, 550, new int[] { 60, 552, 478, 549 } );
            grammar.AddProduction( 879, 551, new int[] { 60, 257, 478, 106, 552 } );
            grammar.AddProduction( 880, 552, new int[] { 553 } );
            grammar.AddProduction( 881, 552, new int[] { 554 } );
            grammar.AddProduction( 882, 553, new int[] { 179, 704, 257 } );
            grammar.AddProduction( 883, 554, new int[] { 186, 704, 257 } );
            // 555 is 556, a body and 559. 556 is 75, a 558 (a 282 with an optional 392, then an
            // optional 316), 214, a 317, 171, a 704, an optional 557 (160 and a 704) and 257. 559
            // is 118, an optional 560 list of 704 separated by an optional 6 then 223, and 257.
            // 561 shares 558 and 559, but its head is 75 62 558 90 317 257.
            grammar.AddProduction( 884, 555, new int[] { 556, 478, 559 } );
            grammar.AddProduction( 885, 556, new int[] { 75, 558, 214, 317, 171, 704, 257 } );
            grammar.AddProduction( 886, 556, new int[] { 75, 558, 214, 317, 171, 704, 557, 257 } );
            grammar.AddProduction( 887, 557, new int[] { 160, 704 } );
            grammar.AddProduction( 888, 558, new int[] { 282 } );
            grammar.AddProduction( 889, 558, new int[] { 282, 316 } );
            grammar.AddProduction( 890, 558, new int[] { 282, 392 } );
            grammar.AddProduction( 891, 558, new int[] { 282, 392, 316 } );
            grammar.AddProduction( 892, 559, new int[] { 118, 257 } );
            grammar.AddProduction( 893, 559, new int[] { 118, 560, 257 } );
            grammar.AddProduction( 894, 560, new int[] { 704 } );
            grammar.AddProduction( 895, 560, new int[] { 560, 260, 223, 704 } );
            grammar.AddProduction( 896, 561, new int[] { 562, 478, 559 } );
            grammar.AddProduction( 897, 562, new int[] { 75, 62, 558, 90, 317, 257 } );
            // 563 chooses among 574, 575, 576, 582 and 584, each a short form with no body or
            // tail. These are reached from 483 through production 754.
            grammar.AddProduction( 898, 563, new int[] { 574 } );
            grammar.AddProduction( 899, 563, new int[] { 575 } );
            grammar.AddProduction( 900, 563, new int[] { 576 } );
            grammar.AddProduction( 901, 563, new int[] { 582 } );
            grammar.AddProduction( 902, 563, new int[] { 584 } );
            // 564 is a block: a head (174, 257, a body), zero or more 568 clauses, an optional 571
            // clause (74, 257, a body) and the tail 65 174 257. Each 568 starts with a 569: 27,
            // optionally a 282 with an optional 316 after it, and optionally a 570 (184 and a
            // 704). 316 may appear only after a 282, so 27 316 is not a 569.
            grammar.AddProduction( 903, 564, new int[] { 566, 565, 573 } );
            grammar.AddProduction( 904, 564, new int[] { 566, 565, 571, 573 } );
            grammar.AddProduction( 905, 565, new int[0] );
            grammar.AddProduction( 906, 565, new int[] { 565, 568 } );
            grammar.AddProduction( 907, 566, new int[] { 567, 257, 478 } );
            grammar.AddProduction( 908, 567, new int[] { 174 } );
            grammar.AddProduction( 909, 568, new int[] { 569, 257, 478 } );
            grammar.AddProduction( 910, 569, new int[] { 27 } );
            grammar.AddProduction( 911, 569, new int[] { 27, 570 } );
            grammar.AddProduction( 912, 569, new int[] { 27, 282 } );
            grammar.AddProduction( 913, 569, new int[] { 27, 282, 570 } );
            grammar.AddProduction( 914, 569, new int[] { 27, 282, 316 } );
            grammar.AddProduction( 915, 569, new int[] { 27, 282, 316, 570 } );
            grammar.AddProduction( 916, 570, new int[] { 184, 704 } );
            grammar.AddProduction( 917, 571, new int[] { 572, 257, 478 } );
            grammar.AddProduction( 918, 572, new int[] { 74 } );
            grammar.AddProduction( 919, 573, new int[] { 65, 174, 257 } );
            // 574 is 170 with an optional 704, and 575 is 69 with a required 704. Every 576 form
            // starts with 581, which is 126 69. It then takes 84 with a 283, 84 209 230, 84 230,
            // or 149 118.
            grammar.AddProduction( 920, 574, new int[] { 170 } );
            grammar.AddProduction( 921, 574, new int[] { 170, 704 } );
            grammar.AddProduction( 922, 575, new int[] { 69, 704 } );
            grammar.AddProduction( 923, 576, new int[] { 577 } );
            grammar.AddProduction( 924, 576, new int[] { 578 } );
            grammar.AddProduction( 925, 576, new int[] { 579 } );
            grammar.AddProduction( 926, 576, new int[] { 580 } );
            grammar.AddProduction( 927, 577, new int[] { 581, 84, 283 } );
            grammar.AddProduction( 928, 578, new int[] { 581, 84, 209, 230 } );
            grammar.AddProduction( 929, 579, new int[] { 581, 84, 230 } );
            grammar.AddProduction( 930, 580, new int[] { 581, 149, 118 } );
            grammar.AddProduction( 931, 581, new int[] { 126, 69 } );
            // 582 is 149 followed by 118, and 584 is 149 followed by a 486 (230 or a 283). 580
            // also ends in 149 118, but only after its 126 69 prefix.
            grammar.AddProduction( 932, 582, new int[] { 149, 583 } );
            grammar.AddProduction( 933, 583, new int[] { 118 } );
            grammar.AddProduction( 934, 584, new int[] { 149, 486 } );
            // 585 picks one of six forms: 84 and a 486; 71 and one of 60, 75, 186, 152, 165, 78,
            // 141 or 174; 41 and one of 60, 75 or 186; 161 alone; 65 alone; or 150 with an
            // optional 704. Each symbol after 71 or 41 also leads a form above, for example 60 in
            // 548.
            grammar.AddProduction( 935, 585, new int[] { 586 } );
            grammar.AddProduction( 936, 585, new int[] { 587 } );
            grammar.AddProduction( 937, 585, new int[] { 596 } );
            grammar.AddProduction( 938, 585, new int[] { 600 } );
            grammar.AddProduction( 939, 585, new int[] { 601 } );
            grammar.AddProduction( 940, 585, new int[] { 602 } );
            grammar.AddProduction( 941, 586, new int[] { 84, 486 } );
            grammar.AddProduction( 942, 587, new int[] { 588 } );
            grammar.AddProduction( 943, 587, new int[] { 589 } );
            grammar.AddProduction( 944, 587, new int[] { 590 } );
            grammar.AddProduction( 945, 587, new int[] { 591 } );
            grammar.AddProduction( 946, 587, new int[] { 592 } );
            grammar.AddProduction( 947, 587, new int[] { 593 } );
            grammar.AddProduction( 948, 587, new int[] { 594 } );
            grammar.AddProduction( 949, 587, new int[] { 595 } );
            grammar.AddProduction( 950, 588, new int[] { 71, 60 } );
            grammar.AddProduction( 951, 589, new int[] { 71, 75 } );
            grammar.AddProduction( 952, 590, new int[] { 71, 186 } );
            grammar.AddProduction( 953, 591, new int[] { 71, 152 } );
            grammar.AddProduction( 954, 592, new int[] { 71, 165 } );
            grammar.AddProduction( 955, 593, new int[] { 71, 78 } );
            grammar.AddProduction( 956, 594, new int[] { 71, 141 } );
            grammar.AddProduction( 957, 595, new int[] { 71, 174 } );
            grammar.AddProduction( 958, 596, new int[] { 597 } );
            grammar.AddProduction( 959, 596, new int[] { 598 } );
            grammar.AddProduction( 960, 596, new int[] { 599 } );
            grammar.AddProduction( 961, 597, new int[] { 41, 60 } );
            grammar.AddProduction( 962, 598, new int[] { 41, 75 } );
            grammar.AddProduction( 963, 599, new int[] { 41, 186 } );
            grammar.AddProduction( 964, 600, new int[] { 161 } );
            grammar.AddProduction( 965, 601, new int[] { 65 } );
            grammar.AddProduction( 966, 602, new int[] { 150 } );
            grammar.AddProduction( 967, 602, new int[] { 150, 704 } );
            // 603 is 146 and a 606, 146 139 and a 606, or 68 and a 606. A 606 is one 704 followed
            // by any number of 223 317 pairs, so 146 704 223 704 223 6 704 is a 604.
            grammar.AddProduction( 968, 603, new int[] { 604 } );
            grammar.AddProduction( 969, 603, new int[] { 605 } );
            grammar.AddProduction( 970, 603, new int[] { 607 } );
            grammar.AddProduction( 971, 604, new int[] { 146, 606 } );
            grammar.AddProduction( 972, 605, new int[] { 146, 139, 606 } );
            grammar.AddProduction( 973, 606, new int[] { 704 } );
            grammar.AddProduction( 974, 606, new int[] { 606, 223, 317 } );
            grammar.AddProduction( 975, 607, new int[] { 68, 606 } );
            // 608 is 609, 257, a body and 65 181 257. 609 is 181 followed by 611, which is either
            // a 387 list (as in 386 and 487) or a single 704.
            grammar.AddProduction( 976, 608, new int[] { 609, 257, 478, 610 } );
            grammar.AddProduction( 977, 609, new int[] { 181, 611 } );
            grammar.AddProduction( 978, 610, new int[] { 65, 181, 257 } );
            grammar.AddProduction( 979, 611, new int[] { 387 } );
            grammar.AddProduction( 980, 611, new int[] { 704 } );
            // 612 is the unit that the 666 level builds on, with seven forms. 613 covers a 287, a
            // 704 inside 217 … 218, one of 107, 114 or 113, a 342, or 617, which puts a 9 before
            // another 612. So 9 9 342 is a 613, through two nested 617.
            grammar.AddProduction( 981, 612, new int[] { 613 } );
            grammar.AddProduction( 982, 612, new int[] { 618 } );
            grammar.AddProduction( 983, 612, new int[] { 627 } );
            grammar.AddProduction( 984, 612, new int[] { 631 } );
            grammar.AddProduction( 985, 612, new int[] { 632 } );
            grammar.AddProduction( 986, 612, new int[] { 649 } );
            grammar.AddProduction( 987, 612, new int[] { 665 } );
            grammar.AddProduction( 988, 613, new int[] { 287 } );
            grammar.AddProduction( 989, 613, new int[] { 614 } );
            grammar.AddProduction( 990, 613, new int[] { 615 } );
            grammar.AddProduction( 991, 613, new int[] { 616 } );
            grammar.AddProduction( 992, 613, new int[] { 617 } );
            grammar.AddProduction( 993, 614, new int[] { 217, 704, 218 } );
            grammar.AddProduction( 994, 615, new int[] { 107 } );
            grammar.AddProduction( 995, 615, new int[] { 114 } );
            grammar.AddProduction( 996, 615, new int[] { 113 } );
            grammar.AddProduction( 997, 616, new int[] { 342 } );
            grammar.AddProduction( 998, 617, new int[] { 9, 612 } );
            // 619 is 81 and a 620 inside 217 … 218. A 620 is a 333 or a 621 chain, and each link
            // of that chain is followed by a 622. A 622 is 217, 124, zero or more pairs of an
            // optional 6 and a 223, an optional 6, and 218, so 217 124 223 223 218 is valid. 625
            // is 79 with 217 218 around an optional 283.
            grammar.AddProduction( 999, 618, new int[] { 619 } );
            grammar.AddProduction( 1000, 618, new int[] { 625 } );
            grammar.AddProduction( 1001, 619, new int[] { 81, 217, 620, 218 } );
            grammar.AddProduction( 1002, 620, new int[] { 333 } );
            grammar.AddProduction( 1003, 620, new int[] { 621 } );
            grammar.AddProduction( 1004, 621, new int[] { 283, 622 } );
            grammar.AddProduction( 1005, 621, new int[] { 82, 224, 285, 622 } );
            grammar.AddProduction( 1006, 621, new int[] { 621, 224, 285, 622 } );
            grammar.AddProduction( 1007, 621, new int[] { 340, 224, 285, 622 } );
            grammar.AddProduction( 1008, 622, new int[] { 217, 124, 623, 260, 218 } );
            grammar.AddProduction( 1009, 623, new int[0] );
            grammar.AddProduction( 1010, 623, new int[] { 623, 624 } );
            grammar.AddProduction( 1011, 624, new int[] { 260, 223 } );
            grammar.AddProduction( 1012, 625, new int[] { 79, 217, 218 } );
            grammar.AddProduction( 1013, 625, new int[] { 79, 217, 626, 218 } );
            grammar.AddProduction( 1014, 626, new int[] { 283 } );
            // 627 is a 224 and a 285, optionally preceded by a 628 and optionally followed by a
            // 344 and then a 222. The eight productions 1015 to 1022 cover every combination. A
            // 628 is a 612, a 348 symbol, or 82 224 341, so 612 224 285 222 matches 1020 and a
            // bare 224 285 matches 1015.
            grammar.AddProduction( 1015, 627, new int[] { 224, 285 } );
            grammar.AddProduction( 1016, 627, new int[] { 224, 285, 222 } );
            grammar.AddProduction( 1017, 627, new int[] { 224, 285, 344 } );
            grammar.AddProduction( 1018, 627, new int[] { 628, 224, 285 } );
            grammar.AddProduction( 1019, 627, new int[] { 224, 285, 344, 222 } );
            grammar.AddProduction( 1020, 627, new int[] { 628, 224, 285, 222 } );
            grammar.AddProduction( 1021, 627, new int[] { 628, 224, 285, 344 } );
            grammar.AddProduction( 1022, 627, new int[] { 628, 224, 285, 344, 222 } );
            grammar.AddProduction( 1023, 628, new int[] { 629 } );
            grammar.AddProduction( 1024, 628, new int[] { 630 } );
            grammar.AddProduction( 1025, 629, new int[] { 612 } );
            grammar.AddProduction( 1026, 630, new int[] { 348 } );
            grammar.AddProduction( 1027, 630, new int[] { 82, 224, 341 } );
            // 631 is 221 and a 285, with an optional leading 612. 632 is a 633, or a 612 followed
            // by a 639. Because 612 → 632 → 612 639 is left-recursive, a 612 can carry any number
            // of 639 groups, as in 342 639 639.
            grammar.AddProduction( 1028, 631, new int[] { 221, 285 } );
            grammar.AddProduction( 1029, 631, new int[] { 612, 221, 285 } );
            grammar.AddProduction( 1030, 632, new int[] { 633 } );
            grammar.AddProduction( 1031, 632, new int[] { 612, 639 } );
            // 634, 635 and 636 are 58, 173 or 46 followed by 217, a 704, 223, a 333 and 218, with
            // no optional 6 anywhere. 637 is one 638 symbol (16 choices) with a single 704 inside
            // 217 … 218.
            grammar.AddProduction( 1032, 633, new int[] { 634 } );
            grammar.AddProduction( 1033, 633, new int[] { 635 } );
            grammar.AddProduction( 1034, 633, new int[] { 636 } );
            grammar.AddProduction( 1035, 633, new int[] { 637 } );
            grammar.AddProduction( 1036, 634, new int[] { 58, 217, 704, 223, 333, 218 } );
            grammar.AddProduction( 1037, 635, new int[] { 173, 217, 704, 223, 333, 218 } );
            grammar.AddProduction( 1038, 636, new int[] { 46, 217, 704, 223, 333, 218 } );
            grammar.AddProduction( 1039, 637, new int[] { 638, 217, 704, 218 } );
            grammar.AddProduction( 1040, 638, new int[] { 28 } );
            grammar.AddProduction( 1041, 638, new int[] { 29 } );
            grammar.AddProduction( 1042, 638, new int[] { 30 } );
            grammar.AddProduction( 1043, 638, new int[] { 31 } );
            grammar.AddProduction( 1044, 638, new int[] { 33 } );
            grammar.AddProduction( 1045, 638, new int[] { 32 } );
            grammar.AddProduction( 1046, 638, new int[] { 35 } );
            grammar.AddProduction( 1047, 638, new int[] { 37 } );
            grammar.AddProduction( 1048, 638, new int[] { 38 } );
            grammar.AddProduction( 1049, 638, new int[] { 42 } );
            grammar.AddProduction( 1050, 638, new int[] { 43 } );
            grammar.AddProduction( 1051, 638, new int[] { 44 } );
            grammar.AddProduction( 1052, 638, new int[] { 45 } );
            grammar.AddProduction( 1053, 638, new int[] { 47 } );
            grammar.AddProduction( 1054, 638, new int[] { 48 } );
            grammar.AddProduction( 1055, 638, new int[] { 49 } );
            // 639 is 217 … 218 with an optional 6 after the 217, holding nothing, a 640, or a 640
            // and a trailing 6. A 640 starts with a real item (645 then more items in 641), or
            // with the empty 646 and then 642, which needs at least one 223. So 640 is never
            // empty, and the empty case is left to production 1056. For example, 217 223 223 218
            // has three empty items.
            grammar.AddProduction( 1056, 639, new int[] { 217, 260, 218 } );
            grammar.AddProduction( 1057, 639, new int[] { 217, 260, 640, 218 } );
            grammar.AddProduction( 1058, 639, new int[] { 217, 260, 640, 643, 218 } );
            grammar.AddProduction( 1059, 640, new int[] { 645, 641 } );
            grammar.AddProduction( 1060, 640, new int[] { 646, 642 } );
            grammar.AddProduction( 1061, 641, new int[0] );
            grammar.AddProduction( 1062, 641, new int[] { 641, 223, 260, 644 } );
            grammar.AddProduction( 1063, 642, new int[] { 223, 260, 644 } );
            grammar.AddProduction( 1064, 642, new int[] { 642, 223, 260, 644 } );
            // 643 is the single 6 allowed after the last 640 item. A 645 is a plain 704 or a 648,
            // which is a 285, 216 and a 317. For example, 217 704 223 285 216 704 218 is a 639
            // whose second item is a 648.
            grammar.AddProduction( 1065, 643, new int[] { 6 } );
            grammar.AddProduction( 1066, 644, new int[] { 646 } );
            grammar.AddProduction( 1067, 644, new int[] { 645 } );
            grammar.AddProduction( 1068, 645, new int[] { 647 } );
            grammar.AddProduction( 1069, 645, new int[] { 648 } );
            grammar.AddProduction( 1070, 646, new int[0] );
            grammar.AddProduction( 1071, 647, new int[] { 704 } );
            grammar.AddProduction( 1072, 648, new int[] { 285, 216, 317 } );
            // 650 is 117 and a 338 with an optional 639 and then an optional 651, giving four
            // productions. A 651 is a 652 (188 and a 653 list inside 219 … 220) or a 658 (77 and a
            // 659). 663 is 117, a 338, a 393 and a 659, and 664 is 117 followed directly by a 652.
            grammar.AddProduction( 1073, 649, new int[] { 650 } );
            grammar.AddProduction( 1074, 649, new int[] { 663 } );
            grammar.AddProduction( 1075, 649, new int[] { 659 } );
            grammar.AddProduction( 1076, 649, new int[] { 664 } );
            grammar.AddProduction( 1077, 650, new int[] { 117, 338 } );
            grammar.AddProduction( 1078, 650, new int[] { 117, 338, 651 } );
            grammar.AddProduction( 1079, 650, new int[] { 117, 338, 639 } );
            grammar.AddProduction( 1080, 650, new int[] { 117, 338, 639, 651 } );
            grammar.AddProduction( 1081, 651, new int[] { 652 } );
            grammar.AddProduction( 1082, 651, new int[] { 658 } );
            grammar.AddProduction( 1083, 652, new int[] { 188, 219, 653, 220 } );
            // 653 is one or more 655 separated by 223, with an optional 6 before the 220. A 655 is
            // a 317, or an optional 6, an optional 101, 224, a 285, 214 and a 704. For example,
            // 188 219 224 285 214 704 223 704 220 is a 652 holding one item of each kind.
            grammar.AddProduction( 1084, 653, new int[] { 655, 654, 260 } );
            grammar.AddProduction( 1085, 654, new int[0] );
            grammar.AddProduction( 1086, 654, new int[] { 654, 223, 655 } );
            grammar.AddProduction( 1087, 655, new int[] { 656 } );
            grammar.AddProduction( 1088, 655, new int[] { 657 } );
            grammar.AddProduction( 1089, 656, new int[] { 260, 224, 285, 214, 704 } );
            grammar.AddProduction( 1090, 656, new int[] { 260, 101, 224, 285, 214, 704 } );
            grammar.AddProduction( 1091, 657, new int[] { 317 } );
            grammar.AddProduction( 1092, 658, new int[] { 77, 659 } );
            // 659 is 219 … 220, either empty apart from an optional 6 or holding 662 items
            // separated by 223. Each 662 is an optional 6 and either a 704 or another 659, so
            // these groups nest. For example, 219 219 704 220 223 704 220 is a 659 whose first
            // item is itself a 659.
            grammar.AddProduction( 1093, 659, new int[] { 219, 260, 220 } );
            grammar.AddProduction( 1094, 659, new int[] { 219, 660, 260, 220 } );
            grammar.AddProduction( 1095, 660, new int[] { 662, 661 } );
            grammar.AddProduction( 1096, 661, new int[0] );
            grammar.AddProduction( 1097, 661, new int[] { 661, 223, 662 } );
            grammar.AddProduction( 1098, 662, new int[] { 260, 704 } );
            grammar.AddProduction( 1099, 662, new int[] { 260, 659 } );
            grammar.AddProduction( 1100, 663, new int[] { 117, 338, 393, 659 } );
            grammar.AddProduction( 1101, 664, new int[] { 117, 652 } );
            // 665 is 87 followed by a 217 … 218 group holding two or three 317 separated by 223,
            // with an optional 6 before the 218. Four items match neither production.
            grammar.AddProduction( 1102, 665, new int[] { 87, 217, 317, 223, 317, 260, 218 } );
            grammar.AddProduction( 1103, 665, new int[] { 87, 217, 317, 223, 317, 223, 317, 260, 218 } );
            // 666 is a 612 with any number of leading 208, 209 or 119, so 208 119 612 is a 666.
            // Because 667 to 669 recurse on 666 and not on a higher level, a prefix binds only to
            // the 666 right after it. So 208 612 212 612 groups as (208 612) 212 612.
            grammar.AddProduction( 1104, 666, new int[] { 612 } );
            grammar.AddProduction( 1105, 666, new int[] { 667 } );
            grammar.AddProduction( 1106, 666, new int[] { 668 } );
            grammar.AddProduction( 1107, 666, new int[] { 669 } );
            grammar.AddProduction( 1108, 667, new int[] { 208, 666 } );
            grammar.AddProduction( 1109, 668, new int[] { 209, 666 } );
            grammar.AddProduction( 1110, 669, new int[] { 119, 666 } );
            // 670 joins 666 items with 212, each followed by an optional 6. The recursion is on
            // the left, so 666 212 666 212 666 groups as ((666 212 666) 212 666).
            grammar.AddProduction( 1111, 670, new int[] { 666 } );
            grammar.AddProduction( 1112, 670, new int[] { 671 } );
            grammar.AddProduction( 1113, 671, new int[] { 670, 212, 672 } );
            grammar.AddProduction( 1114, 672, new int[] { 260, 666 } );
            // 673 joins 670 items left-recursively with 207, 210, 211 or 109, each followed by an
            // optional 6. Because 670 sits below 673, 666 212 666 207 666 groups as (666 212 666)
            // 207 666.
            grammar.AddProduction( 1115, 673, new int[] { 670 } );
            grammar.AddProduction( 1116, 673, new int[] { 674 } );
            grammar.AddProduction( 1117, 673, new int[] { 675 } );
            grammar.AddProduction( 1118, 673, new int[] { 676 } );
            grammar.AddProduction( 1119, 673, new int[] { 677 } );
            grammar.AddProduction( 1120, 674, new int[] { 673, 207, 678 } );
            grammar.AddProduction( 1121, 675, new int[] { 673, 210, 678 } );
            grammar.AddProduction( 1122, 676, new int[] { 673, 211, 678 } );
            grammar.AddProduction( 1123, 677, new int[] { 673, 109, 678 } );
            grammar.AddProduction( 1124, 678, new int[] { 260, 670 } );
            // 679 is one level higher, joining 673 items with 208, 209 or 206. The same 208 and
            // 209 also act as prefixes in 667 and 668. So 612 208 208 612 reads as a 679, then
            // 208, then a 666 that is 208 612.
            grammar.AddProduction( 1125, 679, new int[] { 673 } );
            grammar.AddProduction( 1126, 679, new int[] { 680 } );
            grammar.AddProduction( 1127, 679, new int[] { 681 } );
            grammar.AddProduction( 1128, 679, new int[] { 682 } );
            grammar.AddProduction( 1129, 680, new int[] { 679, 208, 683 } );
            grammar.AddProduction( 1130, 681, new int[] { 679, 209, 683 } );
            grammar.AddProduction( 1131, 682, new int[] { 679, 206, 683 } );
            grammar.AddProduction( 1132, 683, new int[] { 260, 673 } );
            // 684 is right-recursive: 685 and 686 are a 679, 204 or 205, an optional 6 and a 684.
            // So 679 204 679 204 679 groups as 679 204 (679 204 679).
            grammar.AddProduction( 1133, 684, new int[] { 679 } );
            grammar.AddProduction( 1134, 684, new int[] { 685 } );
            grammar.AddProduction( 1135, 684, new int[] { 686 } );
            grammar.AddProduction( 1136, 685, new int[] { 679, 204, 260, 684 } );
            grammar.AddProduction( 1137, 686, new int[] { 679, 205, 260, 684 } );
            // 687 joins 684 items left-recursively with 213, 215, 199, 197, 97, 98 or 104. 692 is
            // a separate form: 175, a 687, 97, an optional 6 and a 333 instead of a 684. So 97 is
            // both a joining symbol (693) and part of 692.
            grammar.AddProduction( 1138, 687, new int[] { 684 } );
            grammar.AddProduction( 1139, 687, new int[] { 688 } );
            grammar.AddProduction( 1140, 687, new int[] { 689 } );
            grammar.AddProduction( 1141, 687, new int[] { 690 } );
            grammar.AddProduction( 1142, 687, new int[] { 691 } );
            grammar.AddProduction( 1143, 687, new int[] { 692 } );
            grammar.AddProduction( 1144, 687, new int[] { 693 } );
            grammar.AddProduction( 1145, 687, new int[] { 694 } );
            grammar.AddProduction( 1146, 687, new int[] { 695 } );
            grammar.AddProduction( 1147, 688, new int[] { 687, 213, 260, 684 } );
            grammar.AddProduction( 1148, 689, new int[] { 687, 215, 260, 684 } );
            grammar.AddProduction( 1149, 690, new int[] { 687, 199, 260, 684 } );
            grammar.AddProduction( 1150, 691, new int[] { 687, 197, 260, 684 } );
            grammar.AddProduction( 1151, 692, new int[] { 175, 687, 97, 260, 333 } );
            grammar.AddProduction( 1152, 693, new int[] { 687, 97, 260, 684 } );
            grammar.AddProduction( 1153, 694, new int[] { 687, 98, 260, 684 } );
            grammar.AddProduction( 1154, 695, new int[] { 687, 104, 260, 684 } );
            // 696 is right-recursive like 684: a 687, 214 or 201, an optional 6 and another 696.
            // So 687 214 687 214 687 groups as 687 214 (687 214 687).
            grammar.AddProduction( 1155, 696, new int[] { 687 } );
            grammar.AddProduction( 1156, 696, new int[] { 697 } );
            grammar.AddProduction( 1157, 696, new int[] { 698 } );
            grammar.AddProduction( 1158, 697, new int[] { 687, 214, 260, 696 } );
            grammar.AddProduction( 1159, 698, new int[] { 687, 201, 260, 696 } );
            // 699 to 703 are five left-recursive levels joined by 12, 191, 130, 13 and 131 in that
            // order, each allowing an optional 6 after the joining symbol. Lower levels group
            // first, so 696 12 696 131 696 groups as ((696 12 696) 131 696).
            grammar.AddProduction( 1160, 699, new int[] { 696 } );
            grammar.AddProduction( 1161, 699, new int[] { 699, 12, 260, 696 } );
            grammar.AddProduction( 1162, 700, new int[] { 699 } );
            grammar.AddProduction( 1163, 700, new int[] { 700, 191, 260, 699 } );
            grammar.AddProduction( 1164, 701, new int[] { 700 } );
            grammar.AddProduction( 1165, 701, new int[] { 701, 130, 260, 700 } );
            grammar.AddProduction( 1166, 702, new int[] { 701 } );
            grammar.AddProduction( 1167, 702, new int[] { 702, 13, 260, 701 } );
            grammar.AddProduction( 1168, 703, new int[] { 702 } );
            grammar.AddProduction( 1169, 703, new int[] { 703, 131, 260, 702 } );
            // 704 is a 703 chain, a 705 or a 713. A 705 is 165 with an optional 409 and a 483, or
            // 78 with an optional 409 and another 704. It can also be a 710 or 711, which follow
            // their head with 258 and a body and end in 433 or 442 without the 257 that 432 and
            // 441 add.
            grammar.AddProduction( 1170, 704, new int[] { 703 } );
            grammar.AddProduction( 1171, 704, new int[] { 705 } );
            grammar.AddProduction( 1172, 704, new int[] { 713 } );
            grammar.AddProduction( 1173, 705, new int[] { 706 } );
            grammar.AddProduction( 1174, 705, new int[] { 708 } );
            grammar.AddProduction( 1175, 705, new int[] { 710 } );
            grammar.AddProduction( 1176, 705, new int[] { 711 } );
            grammar.AddProduction( 1177, 706, new int[] { 707, 483 } );
            grammar.AddProduction( 1178, 707, new int[] { 165 } );
            grammar.AddProduction( 1179, 707, new int[] { 165, 409 } );
            grammar.AddProduction( 1180, 708, new int[] { 709, 704 } );
            grammar.AddProduction( 1181, 709, new int[] { 78 } );
            grammar.AddProduction( 1182, 709, new int[] { 78, 409 } );
            grammar.AddProduction( 1183, 710, new int[] { 707, 258, 478, 433 } );
            grammar.AddProduction( 1184, 711, new int[] { 712, 258, 478, 442 } );
            grammar.AddProduction( 1185, 712, new int[] { 78 } );
            grammar.AddProduction( 1186, 712, new int[] { 78, 316 } );
            grammar.AddProduction( 1187, 712, new int[] { 78, 409 } );
            grammar.AddProduction( 1188, 712, new int[] { 78, 409, 316 } );
            // 713 is a 715 followed by any number of 725 parts, each after an optional 6. A 716 is
            // 77 and 719 items separated by 223, and each 719 is an optional 6, a 283, an optional
            // 316, 90 and a 317. So 77 283 90 704 223 283 316 90 704 is a 716 with two items.
            grammar.AddProduction( 1189, 713, new int[] { 715, 714 } );
            grammar.AddProduction( 1190, 714, new int[0] );
            grammar.AddProduction( 1191, 714, new int[] { 714, 260, 725 } );
            grammar.AddProduction( 1192, 715, new int[] { 716 } );
            grammar.AddProduction( 1193, 715, new int[] { 720 } );
            grammar.AddProduction( 1194, 716, new int[] { 77, 717 } );
            grammar.AddProduction( 1195, 717, new int[] { 719, 718 } );
            grammar.AddProduction( 1196, 718, new int[0] );
            grammar.AddProduction( 1197, 718, new int[] { 718, 223, 719 } );
            grammar.AddProduction( 1198, 719, new int[] { 260, 283, 90, 317 } );
            grammar.AddProduction( 1199, 719, new int[] { 260, 283, 316, 90, 317 } );
            // 720 is 10, one 719, zero or more 725 parts, an optional 6, 95 and a 722, which is
            // one or more 317 separated by 223. A 725 may be any of thirteen kinds: 716, 720, 726
            // to 729, 735 to 739, 743 or 744.
            grammar.AddProduction( 1200, 720, new int[] { 10, 719, 721, 260, 95, 722 } );
            grammar.AddProduction( 1201, 721, new int[0] );
            grammar.AddProduction( 1202, 721, new int[] { 721, 260, 725 } );
            grammar.AddProduction( 1203, 722, new int[] { 724, 723 } );
            grammar.AddProduction( 1204, 723, new int[0] );
            grammar.AddProduction( 1205, 723, new int[] { 723, 223, 724 } );
            grammar.AddProduction( 1206, 724, new int[] { 317 } );
            grammar.AddProduction( 1207, 725, new int[] { 716 } );
            grammar.AddProduction( 1208, 725, new int[] { 720 } );
            grammar.AddProduction( 1209, 725, new int[] { 726 } );
            grammar.AddProduction( 1210, 725, new int[] { 727 } );
            grammar.AddProduction( 1211, 725, new int[] { 728 } );
            grammar.AddProduction( 1212, 725, new int[] { 729 } );
            grammar.AddProduction( 1213, 725, new int[] { 735 } );
            grammar.AddProduction( 1214, 725, new int[] { 736 } );
            grammar.AddProduction( 1215, 725, new int[] { 737 } );
            grammar.AddProduction( 1216, 725, new int[] { 738 } );
            grammar.AddProduction( 1217, 725, new int[] { 739 } );
            grammar.AddProduction( 1218, 725, new int[] { 743 } );
            grammar.AddProduction( 1219, 725, new int[] { 744 } );
            // 726 is 152 and a 317, 727 is 59 alone, and 728 is 185 and a 317. 729 is 132 21 and a
            // list of 732 separated by 223. Each 732 is a 317 with an optional 16, or a 317
            // followed by 56, as in 132 21 704 16 223 704 56.
            grammar.AddProduction( 1220, 726, new int[] { 152, 317 } );
            grammar.AddProduction( 1221, 727, new int[] { 59 } );
            grammar.AddProduction( 1222, 728, new int[] { 185, 317 } );
            grammar.AddProduction( 1223, 729, new int[] { 132, 21, 730 } );
            grammar.AddProduction( 1224, 730, new int[] { 732, 731 } );
            grammar.AddProduction( 1225, 731, new int[0] );
            grammar.AddProduction( 1226, 731, new int[] { 731, 223, 732 } );
            grammar.AddProduction( 1227, 732, new int[] { 733 } );
            grammar.AddProduction( 1228, 732, new int[] { 734 } );
            grammar.AddProduction( 1229, 733, new int[] { 317 } );
            grammar.AddProduction( 1230, 733, new int[] { 317, 16 } );
            grammar.AddProduction( 1231, 734, new int[] { 317, 56 } );
            // 735 and 736 are 167, with an optional 186, before a 317, and 737 and 738 are the
            // same with 158. 739 is 102 and a 740 list of 742 separated by 223. Each 742 is an
            // optional 6, a 283, and an optional 316 then an optional 373.
            grammar.AddProduction( 1232, 735, new int[] { 167, 317 } );
            grammar.AddProduction( 1233, 736, new int[] { 167, 186, 317 } );
            grammar.AddProduction( 1234, 737, new int[] { 158, 317 } );
            grammar.AddProduction( 1235, 738, new int[] { 158, 186, 317 } );
            grammar.AddProduction( 1236, 739, new int[] { 102, 740 } );
            grammar.AddProduction( 1237, 740, new int[] { 742, 741 } );
            grammar.AddProduction( 1238, 741, new int[0] );
            grammar.AddProduction( 1239, 741, new int[] { 741, 223, 742 } );
            grammar.AddProduction( 1240, 742, new int[] { 260, 283 } );
            grammar.AddProduction( 1241, 742, new int[] { 260, 283, 373 } );
            grammar.AddProduction( 1242, 742, new int[] { 260, 283, 316 } );
            grammar.AddProduction( 1243, 742, new int[] { 260, 283, 316, 373 } );
            // 743 is 85, then either directly 21 (production 1244) or a 740 list and then 21
            // (production 1245), each time with an optional 6 before the 21. Both continue with
            // another 740, an optional 6, 95 and a 722.
            grammar.AddProduction( 1244, 743, new int[] { 85, 260, 21, 740, 260, 95, 722 } );
            grammar.AddProduction( 1245, 743, new int[] { 85, 740, 260, 21, 740, 260, 95, 722 } );
            // 745 is 100, a 719, an optional 6, optionally a nested 744 with an optional 6 after
            // it, then 126 and a 746. A 746 is one or more 748 joined by 12, and each 748 is 317
            // 67 317. So 100 283 90 704 126 704 67 704 is a 745.
            grammar.AddProduction( 1246, 744, new int[] { 745 } );
            grammar.AddProduction( 1247, 744, new int[] { 749 } );
            grammar.AddProduction( 1248, 745, new int[] { 100, 719, 260, 126, 746 } );
            grammar.AddProduction( 1249, 745, new int[] { 100, 719, 260, 744, 260, 126, 746 } );
            grammar.AddProduction( 1250, 746, new int[] { 748, 747 } );
            grammar.AddProduction( 1251, 747, new int[0] );
            grammar.AddProduction( 1252, 747, new int[] { 747, 12, 748 } );
            grammar.AddProduction( 1253, 748, new int[] { 317, 67, 317 } );
            // 749 prefixes the 745 shape with 85 and appends an optional 6, 95 and a 740 list.
            // Because 745 and 749 may hold a 744 before their 126, these forms nest, and each
            // nested 744 needs its own 126 and 746.
            grammar.AddProduction( 1254, 749, new int[] { 85, 100, 719, 260, 126, 746, 260, 95, 740 } );
            grammar.AddProduction( 1255, 749, new int[] { 85, 100, 719, 260, 744, 260, 126, 746, 260, 95, 740 } );
            // 750 appears on no right-hand side, and this is its only production, so no other rule
            // derives it. It requires a complete 250 followed by symbol 3. 250 appears in no other
            // right-hand side, so this rule is the only way to reach it.
            grammar.AddProduction( 1256, 750, new int[] { 250, 3 } );
        }
	}
}
