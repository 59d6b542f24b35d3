/*
 * Fills a Grammar with a fixed table of 787 productions, one AddProduction call per rule. Each
 * call passes a production number, a head symbol and an int array holding the body symbols in
 * order. Production numbers climb by one from 0 to 786 in call order. Head symbols lie between 182
 * and 539, while smaller values occur only inside bodies, so this table never gives them rules of
 * their own. Optional parts are spelled out as extra productions, and most repetition is written
 * as a left-recursive rule over a list symbol that may be empty. The Grammar passed in is the only
 * state the code touches.
 */
namespace Synetors.Documents.Parsing
{
	using System.CodeDom;
	using System.CodeDom.Compiler;
	using Synetors.Documents;
	
	
    public sealed partial class CSharpLanguage : LanguageBase
    {
		/// <summary>
		/// Adds every rule in turn to the grammar argument and returns nothing, so its only effect
		/// is what AddProduction records. Each body array is created fresh inside its own call.
		/// Production numbers match call order, so inserting a rule in the middle while keeping the
		/// sequence gapless means renumbering every later call.
		/// </summary>
		private static void CreateProductions(Grammar grammar)
		{
			// Production 0 gives head 182 the body 185 187 183 184; the last call in this method
			// (786) puts 182 in front of 3.
			grammar.AddProduction(0, 182, new int[] { 185, 187, 183, 184 });
			// Empty body: 183 may derive nothing, which makes the list built by the next rule
			// optional.
			grammar.AddProduction(1, 183, new int[] {  });
			// Left recursion: 183 grows by one 504 per step, so three items derive as 183 → 183
			// 504 → 183 504 504 → 183 504 504 504 → 504 504 504 once the empty rule ends it.
			grammar.AddProduction(2, 183, new int[] { 183, 504 });
			// 184 uses the same empty-plus-left-recursive pattern, here over 402.
			grammar.AddProduction(3, 184, new int[] {  });
			grammar.AddProduction(4, 184, new int[] { 184, 402 });
			// 185 is a one-symbol wrapper whose only body is the list symbol 186, a zero-or-more
			// run of 395.
			grammar.AddProduction(5, 185, new int[] { 186 });
			grammar.AddProduction(6, 186, new int[] {  });
			grammar.AddProduction(7, 186, new int[] { 186, 395 });
			// 187 wraps 188 in the same way; 188 is a zero-or-more run of 399.
			grammar.AddProduction(8, 187, new int[] { 188 });
			grammar.AddProduction(9, 188, new int[] {  });
			grammar.AddProduction(10, 188, new int[] { 188, 399 });
			// 189 has six single-symbol alternatives, each a head defined just below it.
			grammar.AddProduction(11, 189, new int[] { 192 });
			grammar.AddProduction(12, 189, new int[] { 198 });
			grammar.AddProduction(13, 189, new int[] { 194 });
			grammar.AddProduction(14, 189, new int[] { 190 });
			grammar.AddProduction(15, 189, new int[] { 195 });
			grammar.AddProduction(16, 189, new int[] { 193 });
			grammar.AddProduction(17, 190, new int[] { 191 });
			// 191 appears twice, with and without 173 between 175 and 174; the optional middle
			// symbol is written as a second production instead of a nullable symbol.
			grammar.AddProduction(18, 191, new int[] { 175, 174 });
			grammar.AddProduction(19, 191, new int[] { 175, 173, 174 });
			grammar.AddProduction(20, 192, new int[] { 39 });
			grammar.AddProduction(21, 193, new int[] { 57 });
			grammar.AddProduction(22, 194, new int[] { 170 });
			grammar.AddProduction(23, 194, new int[] { 169 });
			// 195 splits into 196 and 197, which repeat the two-form pattern of 191 with their own
			// symbols.
			grammar.AddProduction(24, 195, new int[] { 196 });
			grammar.AddProduction(25, 195, new int[] { 197 });
			grammar.AddProduction(26, 196, new int[] { 178, 177 });
			grammar.AddProduction(27, 196, new int[] { 178, 176, 177 });
			grammar.AddProduction(28, 197, new int[] { 181, 180 });
			grammar.AddProduction(29, 197, new int[] { 181, 179, 180 });
			grammar.AddProduction(30, 198, new int[] { 80 });
			// 199 joins two name-like parts with 166: a 201 on the left and a full 205 on the
			// right.
			grammar.AddProduction(31, 199, new int[] { 201, 166, 205 });
			// 200 is a 202 followed by the bracketed argument list 217.
			grammar.AddProduction(32, 200, new int[] { 202, 217 });
			// 201 and 205 both reach 202, so a bare 202 can be read either as 201 or, through 205,
			// as a 205.
			grammar.AddProduction(33, 201, new int[] { 202 });
			// 202 is 168 or any one of the nineteen terminals listed under 203.
			grammar.AddProduction(34, 202, new int[] { 168 });
			grammar.AddProduction(35, 202, new int[] { 203 });
			grammar.AddProduction(36, 203, new int[] { 93 });
			grammar.AddProduction(37, 203, new int[] { 94 });
			grammar.AddProduction(38, 203, new int[] { 95 });
			grammar.AddProduction(39, 203, new int[] { 97 });
			grammar.AddProduction(40, 203, new int[] { 98 });
			grammar.AddProduction(41, 203, new int[] { 99 });
			grammar.AddProduction(42, 203, new int[] { 101 });
			grammar.AddProduction(43, 203, new int[] { 102 });
			grammar.AddProduction(44, 203, new int[] { 103 });
			grammar.AddProduction(45, 203, new int[] { 104 });
			grammar.AddProduction(46, 203, new int[] { 105 });
			grammar.AddProduction(47, 203, new int[] { 106 });
			grammar.AddProduction(48, 203, new int[] { 109 });
			grammar.AddProduction(49, 203, new int[] { 110 });
			grammar.AddProduction(50, 203, new int[] { 114 });
			grammar.AddProduction(51, 203, new int[] { 115 });
			grammar.AddProduction(52, 203, new int[] { 116 });
			grammar.AddProduction(53, 203, new int[] { 118 });
			grammar.AddProduction(54, 203, new int[] { 119 });
			// 204 starts from 205 or 199 and then extends left-recursively with 159 205 pairs,
			// e.g. 205 159 205 159 205.
			grammar.AddProduction(55, 204, new int[] { 205 });
			grammar.AddProduction(56, 204, new int[] { 199 });
			grammar.AddProduction(57, 204, new int[] { 204, 159, 205 });
			grammar.AddProduction(58, 205, new int[] { 201 });
			grammar.AddProduction(59, 205, new int[] { 200 });
			// 206 is a plain wrapper over 207.
			grammar.AddProduction(60, 206, new int[] { 207 });
			// 207 is a 208 followed by the bracket group 209.
			grammar.AddProduction(61, 207, new int[] { 208, 209 });
			grammar.AddProduction(62, 208, new int[] { 201 });
			// This form mirrors production 31 with 201 on both sides of 166.
			grammar.AddProduction(63, 208, new int[] { 201, 166, 201 });
			// Left recursion through 207: a finished 207 can be extended by 159 and another 201,
			// which then needs its own 209.
			grammar.AddProduction(64, 208, new int[] { 207, 159, 201 });
			// 209 encloses 210 in 153 … 154; since 210 may be empty, 153 154 and 153 158 158 154
			// both match.
			grammar.AddProduction(65, 209, new int[] { 153, 210, 154 });
			grammar.AddProduction(66, 210, new int[] {  });
			grammar.AddProduction(67, 210, new int[] { 210, 158 });
			// 211 is two 154 in a row; it appears below as an operator inside 272 and among the
			// 462 alternatives.
			grammar.AddProduction(68, 211, new int[] { 154, 154 });
			// 212 is either a plain 213 or the 474 form, which appends one or more 476 groups to a
			// 213.
			grammar.AddProduction(69, 212, new int[] { 213 });
			grammar.AddProduction(70, 212, new int[] { 474 });
			grammar.AddProduction(71, 213, new int[] { 33 });
			// 216 = 213 156, so 213 → 216 → 213 156 is left-recursive and lets 156 repeat, e.g.
			// 213 156 156.
			grammar.AddProduction(72, 213, new int[] { 216 });
			grammar.AddProduction(73, 213, new int[] { 214 });
			grammar.AddProduction(74, 213, new int[] { 204 });
			grammar.AddProduction(75, 213, new int[] { 522 });
			// 214 lists eight terminals plus 215, which adds eight more single terminals.
			grammar.AddProduction(76, 214, new int[] { 42 });
			grammar.AddProduction(77, 214, new int[] { 32 });
			grammar.AddProduction(78, 214, new int[] { 28 });
			grammar.AddProduction(79, 214, new int[] { 23 });
			grammar.AddProduction(80, 214, new int[] { 18 });
			grammar.AddProduction(81, 214, new int[] { 58 });
			grammar.AddProduction(82, 214, new int[] { 75 });
			grammar.AddProduction(83, 214, new int[] { 90 });
			grammar.AddProduction(84, 214, new int[] { 215 });
			grammar.AddProduction(85, 215, new int[] { 69 });
			grammar.AddProduction(86, 215, new int[] { 20 });
			grammar.AddProduction(87, 215, new int[] { 71 });
			grammar.AddProduction(88, 215, new int[] { 87 });
			grammar.AddProduction(89, 215, new int[] { 49 });
			grammar.AddProduction(90, 215, new int[] { 83 });
			grammar.AddProduction(91, 215, new int[] { 54 });
			grammar.AddProduction(92, 215, new int[] { 84 });
			grammar.AddProduction(93, 216, new int[] { 213, 156 });
			// 217 requires at least one 212 between 153 and 154; each further 212 is preceded by
			// 158 via 218.
			grammar.AddProduction(94, 217, new int[] { 153, 212, 218, 154 });
			grammar.AddProduction(95, 218, new int[] {  });
			grammar.AddProduction(96, 218, new int[] { 218, 158, 212 });
			// 219 is either 220 or the 234 group, whose bodies all begin with 56.
			grammar.AddProduction(97, 219, new int[] { 220 });
			grammar.AddProduction(98, 219, new int[] { 234 });
			// 220 has eighteen alternatives. Several of them (240, 241, 242, 250, 251 and 527
			// through 524) begin with 219 or 220 again, so suffixes can be chained left to right
			// onto one base.
			grammar.AddProduction(99, 220, new int[] { 189 });
			grammar.AddProduction(100, 220, new int[] { 205 });
			grammar.AddProduction(101, 220, new int[] { 249 });
			grammar.AddProduction(102, 220, new int[] { 242 });
			grammar.AddProduction(103, 220, new int[] { 241 });
			grammar.AddProduction(104, 220, new int[] { 240 });
			grammar.AddProduction(105, 220, new int[] { 252 });
			grammar.AddProduction(106, 220, new int[] { 236 });
			grammar.AddProduction(107, 220, new int[] { 250 });
			grammar.AddProduction(108, 220, new int[] { 251 });
			grammar.AddProduction(109, 220, new int[] { 245 });
			grammar.AddProduction(110, 220, new int[] { 228 });
			grammar.AddProduction(111, 220, new int[] { 253 });
			grammar.AddProduction(112, 220, new int[] { 237 });
			grammar.AddProduction(113, 220, new int[] { 254 });
			grammar.AddProduction(114, 220, new int[] { 239 });
			grammar.AddProduction(115, 220, new int[] { 290 });
			grammar.AddProduction(116, 220, new int[] { 524 });
			// 221 is 162 163 with nothing between, or 162 223 163 with a non-empty list.
			grammar.AddProduction(117, 221, new int[] { 162, 163 });
			grammar.AddProduction(118, 221, new int[] { 162, 223, 163 });
			grammar.AddProduction(119, 222, new int[] { 164, 223, 165 });
			// 223 holds one or more 225 separated by 158; 224 supplies each further 158 225 pair.
			grammar.AddProduction(120, 223, new int[] { 225, 224 });
			grammar.AddProduction(121, 224, new int[] {  });
			grammar.AddProduction(122, 224, new int[] { 224, 158, 225 });
			grammar.AddProduction(123, 225, new int[] { 226 });
			// 225 may carry a 227 prefix (a 201 followed by 167) before its 226.
			grammar.AddProduction(124, 225, new int[] { 227, 226 });
			grammar.AddProduction(125, 226, new int[] { 332 });
			// 226 lets 332 be preceded by 67 or by 60, but never by both, since no body has the
			// two together.
			grammar.AddProduction(126, 226, new int[] { 67, 332 });
			grammar.AddProduction(127, 226, new int[] { 60, 332 });
			grammar.AddProduction(128, 227, new int[] { 201, 167 });
			// 228 is 56 followed by the brace group 229.
			grammar.AddProduction(129, 228, new int[] { 56, 229 });
			grammar.AddProduction(130, 229, new int[] { 160, 161 });
			grammar.AddProduction(131, 229, new int[] { 160, 230, 161 });
			// The third 229 form accepts a trailing 158 just before 161.
			grammar.AddProduction(132, 229, new int[] { 160, 230, 158, 161 });
			grammar.AddProduction(133, 230, new int[] { 232, 231 });
			grammar.AddProduction(134, 231, new int[] {  });
			grammar.AddProduction(135, 231, new int[] { 231, 158, 232 });
			// 232 is a 201, a 242, or a 233 (201 137) followed by a 332.
			grammar.AddProduction(136, 232, new int[] { 201 });
			grammar.AddProduction(137, 232, new int[] { 242 });
			grammar.AddProduction(138, 232, new int[] { 233, 332 });
			grammar.AddProduction(139, 233, new int[] { 201, 137 });
			// 234 has four forms, all starting with 56. The last two need 213 and 222, then zero
			// or more 476 via 235, and optionally a 477.
			grammar.AddProduction(140, 234, new int[] { 56, 474, 477 });
			grammar.AddProduction(141, 234, new int[] { 56, 476, 477 });
			grammar.AddProduction(142, 234, new int[] { 56, 213, 222, 235 });
			grammar.AddProduction(143, 234, new int[] { 56, 213, 222, 235, 477 });
			grammar.AddProduction(144, 235, new int[] {  });
			grammar.AddProduction(145, 235, new int[] { 235, 476 });
			grammar.AddProduction(146, 236, new int[] { 17 });
			// 237 and 239 share one shape: a terminal, then 162, one operand, then 163; 237 takes
			// a 332 and 239 takes a 212.
			grammar.AddProduction(147, 237, new int[] { 24, 162, 332, 163 });
			grammar.AddProduction(148, 238, new int[] { 478 });
			grammar.AddProduction(149, 239, new int[] { 29, 162, 212, 163 });
			// 240 and 241 attach a 222 or a 221 group to the thing on their left, and 242 joins a
			// following 205 with 159. Each one feeds back into 220, so the three can be mixed in
			// one chain.
			grammar.AddProduction(150, 240, new int[] { 220, 222 });
			grammar.AddProduction(151, 241, new int[] { 219, 221 });
			grammar.AddProduction(152, 242, new int[] { 219, 159, 205 });
			grammar.AddProduction(153, 242, new int[] { 214, 159, 205 });
			grammar.AddProduction(154, 242, new int[] { 199, 159, 205 });
			// 243 = 201 137 244, where 244 is a 332 or a 246; 248 collects these between 160 and
			// 161.
			grammar.AddProduction(155, 243, new int[] { 201, 137, 244 });
			grammar.AddProduction(156, 244, new int[] { 332 });
			grammar.AddProduction(157, 244, new int[] { 246 });
			// 245 is 56 213 followed by 246, by 221, or by 221 then 246.
			grammar.AddProduction(158, 245, new int[] { 56, 213, 246 });
			grammar.AddProduction(159, 245, new int[] { 56, 213, 221 });
			grammar.AddProduction(160, 245, new int[] { 56, 213, 221, 246 });
			// 246 is 247 or 238, and 238 is the 478 group reached through 477; both use 160 … 161
			// with 158 separators.
			grammar.AddProduction(161, 246, new int[] { 247 });
			grammar.AddProduction(162, 246, new int[] { 238 });
			grammar.AddProduction(163, 247, new int[] { 160, 161 });
			grammar.AddProduction(164, 247, new int[] { 160, 248, 161 });
			// As in 229, the third 247 form tolerates a trailing 158 before 161.
			grammar.AddProduction(165, 247, new int[] { 160, 248, 158, 161 });
			grammar.AddProduction(166, 248, new int[] { 243 });
			grammar.AddProduction(167, 248, new int[] { 248, 158, 243 });
			// 249 is a single 332 between 162 and 163.
			grammar.AddProduction(168, 249, new int[] { 162, 332, 163 });
			// 250 and 251 add one trailing terminal (140 or 142) after a 219.
			grammar.AddProduction(169, 250, new int[] { 219, 140 });
			grammar.AddProduction(170, 251, new int[] { 219, 142 });
			grammar.AddProduction(171, 252, new int[] { 78 });
			// 253 takes either a 212 or a 206 between 162 and 163 after 82.
			grammar.AddProduction(172, 253, new int[] { 82, 162, 212, 163 });
			grammar.AddProduction(173, 253, new int[] { 82, 162, 206, 163 });
			grammar.AddProduction(174, 254, new int[] { 85, 162, 332, 163 });
			// 255 is 219 or one of eight prefix forms. Each prefix form re-enters 255 on its
			// right, so prefixes nest: 151 151 219 derives as 256 → 151 255 → 151 256 → 151 151
			// 255 → 151 151 219.
			grammar.AddProduction(175, 255, new int[] { 219 });
			grammar.AddProduction(176, 255, new int[] { 262 });
			grammar.AddProduction(177, 255, new int[] { 259 });
			grammar.AddProduction(178, 255, new int[] { 258 });
			grammar.AddProduction(179, 255, new int[] { 256 });
			grammar.AddProduction(180, 255, new int[] { 261 });
			grammar.AddProduction(181, 255, new int[] { 260 });
			grammar.AddProduction(182, 255, new int[] { 257 });
			grammar.AddProduction(183, 255, new int[] { 525 });
			grammar.AddProduction(184, 256, new int[] { 151, 255 });
			// 257 puts a 212 between 162 and 163 ahead of another 255.
			grammar.AddProduction(185, 257, new int[] { 162, 212, 163, 255 });
			grammar.AddProduction(186, 258, new int[] { 150, 255 });
			grammar.AddProduction(187, 259, new int[] { 143, 255 });
			grammar.AddProduction(188, 260, new int[] { 142, 255 });
			grammar.AddProduction(189, 261, new int[] { 140, 255 });
			grammar.AddProduction(190, 262, new int[] { 141, 255 });
			// 263 is left-recursive over 255 with operators 139, 144 and 138; a 139 b 144 c groups
			// as (a 139 b) 144 c, because only the left operand may be a 263.
			grammar.AddProduction(191, 263, new int[] { 255 });
			grammar.AddProduction(192, 263, new int[] { 266 });
			grammar.AddProduction(193, 263, new int[] { 264 });
			grammar.AddProduction(194, 263, new int[] { 265 });
			grammar.AddProduction(195, 264, new int[] { 263, 139, 255 });
			grammar.AddProduction(196, 265, new int[] { 263, 144, 255 });
			grammar.AddProduction(197, 266, new int[] { 263, 138, 255 });
			// 267 repeats the left-recursive pattern one level up: operators 141 and 143 join a
			// 267 to a 263.
			grammar.AddProduction(198, 267, new int[] { 263 });
			grammar.AddProduction(199, 267, new int[] { 268 });
			grammar.AddProduction(200, 267, new int[] { 269 });
			grammar.AddProduction(201, 268, new int[] { 267, 141, 263 });
			grammar.AddProduction(202, 269, new int[] { 267, 143, 263 });
			// 270 is right-recursive: the left operand is a 267 and the right is a 270, so x 152 y
			// 152 z groups as x 152 (y 152 z).
			grammar.AddProduction(203, 270, new int[] { 267 });
			grammar.AddProduction(204, 270, new int[] { 271 });
			grammar.AddProduction(205, 270, new int[] { 272 });
			grammar.AddProduction(206, 271, new int[] { 267, 152, 270 });
			// 272 uses the two-symbol 211 as its operator.
			grammar.AddProduction(207, 272, new int[] { 267, 211, 270 });
			// 273 is left-recursive over 270 with six operators; 274 (16) and 277 (52) take a 212
			// as their right operand instead of a 270.
			grammar.AddProduction(208, 273, new int[] { 270 });
			grammar.AddProduction(209, 273, new int[] { 278 });
			grammar.AddProduction(210, 273, new int[] { 275 });
			grammar.AddProduction(211, 273, new int[] { 279 });
			grammar.AddProduction(212, 273, new int[] { 276 });
			grammar.AddProduction(213, 273, new int[] { 277 });
			grammar.AddProduction(214, 273, new int[] { 274 });
			grammar.AddProduction(215, 274, new int[] { 273, 16, 212 });
			grammar.AddProduction(216, 275, new int[] { 273, 154, 270 });
			grammar.AddProduction(217, 276, new int[] { 273, 124, 270 });
			grammar.AddProduction(218, 277, new int[] { 273, 52, 212 });
			grammar.AddProduction(219, 278, new int[] { 273, 153, 270 });
			grammar.AddProduction(220, 279, new int[] { 273, 122, 270 });
			// 280 is right-recursive again: 281 and 282 put a 273 before 127 or 128 and a whole
			// 280 after it.
			grammar.AddProduction(221, 280, new int[] { 273 });
			grammar.AddProduction(222, 280, new int[] { 281 });
			grammar.AddProduction(223, 280, new int[] { 282 });
			grammar.AddProduction(224, 281, new int[] { 273, 127, 280 });
			grammar.AddProduction(225, 282, new int[] { 273, 128, 280 });
			// From 283 to 287 each level follows L → L op (level below), each with a single
			// operator: 146, 149, 148, 145, 147. Lower levels therefore bind tighter.
			grammar.AddProduction(226, 283, new int[] { 280 });
			grammar.AddProduction(227, 283, new int[] { 283, 146, 280 });
			grammar.AddProduction(228, 284, new int[] { 283 });
			grammar.AddProduction(229, 284, new int[] { 284, 149, 283 });
			grammar.AddProduction(230, 285, new int[] { 284 });
			grammar.AddProduction(231, 285, new int[] { 285, 148, 284 });
			grammar.AddProduction(232, 286, new int[] { 285 });
			grammar.AddProduction(233, 286, new int[] { 286, 145, 285 });
			grammar.AddProduction(234, 287, new int[] { 286 });
			grammar.AddProduction(235, 287, new int[] { 287, 147, 286 });
			// 288 is right-recursive around 155, so a 155 b 155 c groups as a 155 (b 155 c).
			grammar.AddProduction(236, 288, new int[] { 287 });
			grammar.AddProduction(237, 288, new int[] { 287, 155, 288 });
			// The second 289 form has five symbols, 288 156 332 167 332, and both inner operands
			// are full 332.
			grammar.AddProduction(238, 289, new int[] { 288 });
			grammar.AddProduction(239, 289, new int[] { 288, 156, 332, 167, 332 });
			// 290 is 30 followed by a 336, with an optional 297 between them.
			grammar.AddProduction(240, 290, new int[] { 30, 336 });
			grammar.AddProduction(241, 290, new int[] { 30, 297, 336 });
			// 291 picks between 292 (a 201 before 125) and 293 (a 294 before 125); each then takes
			// a 301, which is a 332 or a 336.
			grammar.AddProduction(242, 291, new int[] { 292 });
			grammar.AddProduction(243, 291, new int[] { 293 });
			grammar.AddProduction(244, 292, new int[] { 201, 125, 301 });
			grammar.AddProduction(245, 293, new int[] { 294, 125, 301 });
			grammar.AddProduction(246, 294, new int[] { 297 });
			grammar.AddProduction(247, 294, new int[] { 295 });
			// 295 is 162 163, or 162 then one or more 201 separated by 158 (via 296) then 163.
			grammar.AddProduction(248, 295, new int[] { 162, 163 });
			grammar.AddProduction(249, 295, new int[] { 162, 201, 296, 163 });
			grammar.AddProduction(250, 296, new int[] {  });
			grammar.AddProduction(251, 296, new int[] { 296, 158, 201 });
			// 297 has no empty form: its list needs at least one 299 before any 158 299 pairs.
			grammar.AddProduction(252, 297, new int[] { 162, 299, 298, 163 });
			grammar.AddProduction(253, 298, new int[] {  });
			grammar.AddProduction(254, 298, new int[] { 298, 158, 299 });
			// 299 is 212 201, optionally led by a 300 (67 or 60).
			grammar.AddProduction(255, 299, new int[] { 212, 201 });
			grammar.AddProduction(256, 299, new int[] { 300, 212, 201 });
			grammar.AddProduction(257, 300, new int[] { 67 });
			grammar.AddProduction(258, 300, new int[] { 60 });
			grammar.AddProduction(259, 301, new int[] { 332 });
			grammar.AddProduction(260, 301, new int[] { 336 });
			// 302 starts with one 306, then 303 adds a zero-or-more run of 305 clauses (via 304)
			// and ends with a 316.
			grammar.AddProduction(261, 302, new int[] { 306, 303 });
			grammar.AddProduction(262, 303, new int[] { 304, 316 });
			// The second 303 form adds 319, which is 104 202 followed by another full 303, so the
			// chain can repeat.
			grammar.AddProduction(263, 303, new int[] { 304, 316, 319 });
			grammar.AddProduction(264, 304, new int[] {  });
			grammar.AddProduction(265, 304, new int[] { 304, 305 });
			grammar.AddProduction(266, 305, new int[] { 306 });
			grammar.AddProduction(267, 305, new int[] { 307 });
			grammar.AddProduction(268, 305, new int[] { 308 });
			grammar.AddProduction(269, 305, new int[] { 309 });
			grammar.AddProduction(270, 305, new int[] { 311 });
			// 306 has an optional 212 before its 202; the rule is written twice instead of using a
			// nullable symbol.
			grammar.AddProduction(271, 306, new int[] { 101, 202, 48, 332 });
			grammar.AddProduction(272, 306, new int[] { 101, 212, 202, 48, 332 });
			grammar.AddProduction(273, 307, new int[] { 106, 202, 137, 332 });
			grammar.AddProduction(274, 308, new int[] { 119, 332 });
			// 309 has two independent optional parts, a 212 after 105 and a trailing 310, which
			// gives four productions (275–278).
			grammar.AddProduction(275, 309, new int[] { 105, 202, 48, 332, 109, 332, 99, 332 });
			grammar.AddProduction(276, 309, new int[] { 105, 202, 48, 332, 109, 332, 99, 332, 310 });
			grammar.AddProduction(277, 309, new int[] { 105, 212, 202, 48, 332, 109, 332, 99, 332 });
			grammar.AddProduction(278, 309, new int[] { 105, 212, 202, 48, 332, 109, 332, 99, 332, 310 });
			grammar.AddProduction(279, 310, new int[] { 104, 202 });
			// 311 is 110 followed by one or more 313 separated by 158 via 312.
			grammar.AddProduction(280, 311, new int[] { 110, 312 });
			grammar.AddProduction(281, 312, new int[] { 313 });
			grammar.AddProduction(282, 312, new int[] { 312, 158, 313 });
			// 313 is 314 or 315; 314 is a 332 optionally followed by 95, and 315 needs 98 after
			// its 332.
			grammar.AddProduction(283, 313, new int[] { 314 });
			grammar.AddProduction(284, 313, new int[] { 315 });
			grammar.AddProduction(285, 314, new int[] { 332 });
			grammar.AddProduction(286, 314, new int[] { 332, 95 });
			grammar.AddProduction(287, 315, new int[] { 332, 98 });
			// 316 ends the chain with either 317 (115 332) or 318 (103 332 97 332).
			grammar.AddProduction(288, 316, new int[] { 317 });
			grammar.AddProduction(289, 316, new int[] { 318 });
			grammar.AddProduction(290, 317, new int[] { 115, 332 });
			grammar.AddProduction(291, 318, new int[] { 103, 332, 97, 332 });
			grammar.AddProduction(292, 319, new int[] { 104, 202, 303 });
			// 320 has eleven alternatives, each 255 op 332. The right side is a full 332, which
			// can itself be a 320, so a 137 b 137 c groups as a 137 (b 137 c).
			grammar.AddProduction(293, 320, new int[] { 321 });
			grammar.AddProduction(294, 320, new int[] { 322 });
			grammar.AddProduction(295, 320, new int[] { 323 });
			grammar.AddProduction(296, 320, new int[] { 324 });
			grammar.AddProduction(297, 320, new int[] { 325 });
			grammar.AddProduction(298, 320, new int[] { 326 });
			grammar.AddProduction(299, 320, new int[] { 327 });
			grammar.AddProduction(300, 320, new int[] { 328 });
			grammar.AddProduction(301, 320, new int[] { 329 });
			grammar.AddProduction(302, 320, new int[] { 330 });
			grammar.AddProduction(303, 320, new int[] { 331 });
			grammar.AddProduction(304, 321, new int[] { 255, 137, 332 });
			grammar.AddProduction(305, 322, new int[] { 255, 129, 332 });
			grammar.AddProduction(306, 323, new int[] { 255, 130, 332 });
			grammar.AddProduction(307, 324, new int[] { 255, 131, 332 });
			grammar.AddProduction(308, 325, new int[] { 255, 132, 332 });
			grammar.AddProduction(309, 326, new int[] { 255, 133, 332 });
			grammar.AddProduction(310, 327, new int[] { 255, 134, 332 });
			grammar.AddProduction(311, 328, new int[] { 255, 135, 332 });
			grammar.AddProduction(312, 329, new int[] { 255, 136, 332 });
			grammar.AddProduction(313, 330, new int[] { 255, 121, 332 });
			grammar.AddProduction(314, 331, new int[] { 255, 123, 332 });
			// 332 is the top of the chain above: 333 (reaching 289, 291 or 302) or the 320 forms.
			grammar.AddProduction(315, 332, new int[] { 333 });
			grammar.AddProduction(316, 332, new int[] { 320 });
			grammar.AddProduction(317, 333, new int[] { 289 });
			grammar.AddProduction(318, 333, new int[] { 291 });
			grammar.AddProduction(319, 333, new int[] { 302 });
			// 334 is a 339, a 341 or a 335, and 335 has fourteen alternatives.
			grammar.AddProduction(320, 334, new int[] { 339 });
			grammar.AddProduction(321, 334, new int[] { 341 });
			grammar.AddProduction(322, 334, new int[] { 335 });
			grammar.AddProduction(323, 335, new int[] { 336 });
			grammar.AddProduction(324, 335, new int[] { 338 });
			grammar.AddProduction(325, 335, new int[] { 347 });
			grammar.AddProduction(326, 335, new int[] { 351 });
			grammar.AddProduction(327, 335, new int[] { 364 });
			grammar.AddProduction(328, 335, new int[] { 372 });
			grammar.AddProduction(329, 335, new int[] { 380 });
			grammar.AddProduction(330, 335, new int[] { 387 });
			grammar.AddProduction(331, 335, new int[] { 388 });
			grammar.AddProduction(332, 335, new int[] { 389 });
			grammar.AddProduction(333, 335, new int[] { 390 });
			grammar.AddProduction(334, 335, new int[] { 392 });
			grammar.AddProduction(335, 335, new int[] { 520 });
			// 336 is 160, then zero or more 334 via 337, then 161; an empty pair 160 161 matches.
			grammar.AddProduction(336, 336, new int[] { 160, 337, 161 });
			grammar.AddProduction(337, 337, new int[] {  });
			grammar.AddProduction(338, 337, new int[] { 337, 334 });
			// 338 is a lone 157.
			grammar.AddProduction(339, 338, new int[] { 157 });
			// 339 = 202 167 334, since 340 has only the body 167; the trailing 334 lets several
			// 202 167 prefixes stack.
			grammar.AddProduction(340, 339, new int[] { 202, 340, 334 });
			grammar.AddProduction(341, 340, new int[] { 167 });
			// 341 ends with 157 after either a 343 or a 342.
			grammar.AddProduction(342, 341, new int[] { 343, 157 });
			grammar.AddProduction(343, 341, new int[] { 342, 157 });
			// 342 is 26 212 followed by a 427 list of 202 137 332 items.
			grammar.AddProduction(344, 342, new int[] { 26, 212, 427 });
			// 343 is a 212 and then one or more 345 separated by 158 (via 344). Each 345 is a 202,
			// optionally followed by 137 and a 346.
			grammar.AddProduction(345, 343, new int[] { 212, 345, 344 });
			grammar.AddProduction(346, 344, new int[] {  });
			grammar.AddProduction(347, 344, new int[] { 344, 158, 345 });
			grammar.AddProduction(348, 345, new int[] { 202 });
			grammar.AddProduction(349, 345, new int[] { 202, 137, 346 });
			// 346 can be a 332, a 477 group or a 537.
			grammar.AddProduction(350, 346, new int[] { 332 });
			grammar.AddProduction(351, 346, new int[] { 477 });
			grammar.AddProduction(352, 346, new int[] { 537 });
			// 347 is a 348 followed by 157; 348 allows eight forms taken from the expression rules
			// above.
			grammar.AddProduction(353, 347, new int[] { 348, 157 });
			grammar.AddProduction(354, 348, new int[] { 241 });
			grammar.AddProduction(355, 348, new int[] { 245 });
			grammar.AddProduction(356, 348, new int[] { 234 });
			grammar.AddProduction(357, 348, new int[] { 320 });
			grammar.AddProduction(358, 348, new int[] { 250 });
			grammar.AddProduction(359, 348, new int[] { 251 });
			grammar.AddProduction(360, 348, new int[] { 261 });
			grammar.AddProduction(361, 348, new int[] { 260 });
			// 349 is one or more 348 separated by 158, via 350.
			grammar.AddProduction(362, 349, new int[] { 348, 350 });
			grammar.AddProduction(363, 350, new int[] {  });
			grammar.AddProduction(364, 350, new int[] { 350, 158, 348 });
			// 351 is 352 or 356, and 352 is 353 or 354.
			grammar.AddProduction(365, 351, new int[] { 352 });
			grammar.AddProduction(366, 351, new int[] { 356 });
			grammar.AddProduction(367, 352, new int[] { 353 });
			grammar.AddProduction(368, 352, new int[] { 354 });
			// 353 and 354 share the prefix 46 162 332 163 335; 354 is 353 with a 355 (34 335)
			// appended.
			grammar.AddProduction(369, 353, new int[] { 46, 162, 332, 163, 335 });
			grammar.AddProduction(370, 354, new int[] { 46, 162, 332, 163, 335, 355 });
			grammar.AddProduction(371, 355, new int[] { 34, 335 });
			// 356 is 77 162 332 163, then 160, zero or more 358 via 357, then 161.
			grammar.AddProduction(372, 356, new int[] { 77, 162, 332, 163, 160, 357, 161 });
			grammar.AddProduction(373, 357, new int[] {  });
			grammar.AddProduction(374, 357, new int[] { 357, 358 });
			// 358 needs one or more 361 (via 360) followed by one or more 334 (via 359), because
			// neither list has an empty rule.
			grammar.AddProduction(375, 358, new int[] { 360, 359 });
			grammar.AddProduction(376, 359, new int[] { 334 });
			grammar.AddProduction(377, 359, new int[] { 359, 334 });
			grammar.AddProduction(378, 360, new int[] { 361 });
			grammar.AddProduction(379, 360, new int[] { 360, 361 });
			// 361 is either 362 (21 332 167) or 363 (29 167).
			grammar.AddProduction(380, 361, new int[] { 362 });
			grammar.AddProduction(381, 361, new int[] { 363 });
			grammar.AddProduction(382, 362, new int[] { 21, 332, 167 });
			grammar.AddProduction(383, 363, new int[] { 29, 167 });
			// 364 has four alternatives: 371, 365, 367 and 366.
			grammar.AddProduction(384, 364, new int[] { 371 });
			grammar.AddProduction(385, 364, new int[] { 365 });
			grammar.AddProduction(386, 364, new int[] { 367 });
			grammar.AddProduction(387, 364, new int[] { 366 });
			// 365 = 31 335 92 162 332 163 157, ending in 157 unlike the other 364 forms.
			grammar.AddProduction(388, 365, new int[] { 31, 335, 92, 162, 332, 163, 157 });
			// 366 is 44 162 212 202 48 332 163 335.
			grammar.AddProduction(389, 366, new int[] { 44, 162, 212, 202, 48, 332, 163, 335 });
			// 367 has three optional slots between the 162 … 163 bracket: 368 before the first
			// 157, 369 between the two 157, and 370 after the second. All 2^3 = 8 combinations are
			// listed. For example, 396 fills 368 and 369: 43 162 368 157 369 157 163 335.
			grammar.AddProduction(390, 367, new int[] { 43, 162, 157, 157, 163, 335 });
			grammar.AddProduction(391, 367, new int[] { 43, 162, 157, 157, 370, 163, 335 });
			grammar.AddProduction(392, 367, new int[] { 43, 162, 157, 369, 157, 163, 335 });
			grammar.AddProduction(393, 367, new int[] { 43, 162, 368, 157, 157, 163, 335 });
			grammar.AddProduction(394, 367, new int[] { 43, 162, 157, 369, 157, 370, 163, 335 });
			grammar.AddProduction(395, 367, new int[] { 43, 162, 368, 157, 157, 370, 163, 335 });
			grammar.AddProduction(396, 367, new int[] { 43, 162, 368, 157, 369, 157, 163, 335 });
			grammar.AddProduction(397, 367, new int[] { 43, 162, 368, 157, 369, 157, 370, 163, 335 });
			// 368 is a 343 or a 349, 369 is a 332, and 370 is a 349.
			grammar.AddProduction(398, 368, new int[] { 343 });
			grammar.AddProduction(399, 368, new int[] { 349 });
			grammar.AddProduction(400, 369, new int[] { 332 });
			grammar.AddProduction(401, 370, new int[] { 349 });
			// 371 has the same bracketed-condition shape as 353, with 92 in place of 46.
			grammar.AddProduction(402, 371, new int[] { 92, 162, 332, 163, 335 });
			// 372 has seven alternatives, each ending in 157.
			grammar.AddProduction(403, 372, new int[] { 373 });
			grammar.AddProduction(404, 372, new int[] { 374 });
			grammar.AddProduction(405, 372, new int[] { 375 });
			grammar.AddProduction(406, 372, new int[] { 376 });
			grammar.AddProduction(407, 372, new int[] { 377 });
			grammar.AddProduction(408, 372, new int[] { 378 });
			grammar.AddProduction(409, 372, new int[] { 379 });
			grammar.AddProduction(410, 373, new int[] { 19, 157 });
			grammar.AddProduction(411, 374, new int[] { 27, 157 });
			grammar.AddProduction(412, 375, new int[] { 45, 201, 157 });
			grammar.AddProduction(413, 376, new int[] { 45, 21, 332, 157 });
			grammar.AddProduction(414, 377, new int[] { 45, 29, 157 });
			// 378 and 379 allow an optional 332 between their leading terminal and 157.
			grammar.AddProduction(415, 378, new int[] { 68, 157 });
			grammar.AddProduction(416, 378, new int[] { 68, 332, 157 });
			grammar.AddProduction(417, 379, new int[] { 79, 157 });
			grammar.AddProduction(418, 379, new int[] { 79, 332, 157 });
			// 380 requires 81 336 plus at least one of 381 or 386, with 381 first when both
			// appear.
			grammar.AddProduction(419, 380, new int[] { 81, 336, 386 });
			grammar.AddProduction(420, 380, new int[] { 81, 336, 381 });
			grammar.AddProduction(421, 380, new int[] { 81, 336, 381, 386 });
			// 381 likewise needs at least one of 382 or 383, and 383 comes last.
			grammar.AddProduction(422, 381, new int[] { 383 });
			grammar.AddProduction(423, 381, new int[] { 382 });
			grammar.AddProduction(424, 381, new int[] { 382, 383 });
			// 382 is one or more 384 in a row, each 22 385 336.
			grammar.AddProduction(425, 382, new int[] { 384 });
			grammar.AddProduction(426, 382, new int[] { 382, 384 });
			// 383 is 22 followed directly by 336, without 385.
			grammar.AddProduction(427, 383, new int[] { 22, 336 });
			grammar.AddProduction(428, 384, new int[] { 22, 385, 336 });
			// 385 is 162 204 163 with an optional 202 before 163.
			grammar.AddProduction(429, 385, new int[] { 162, 204, 163 });
			grammar.AddProduction(430, 385, new int[] { 162, 204, 202, 163 });
			// 386 is 40 336.
			grammar.AddProduction(431, 386, new int[] { 40, 336 });
			// 387 and 388 are a single terminal (24 or 85) followed by a 336.
			grammar.AddProduction(432, 387, new int[] { 24, 336 });
			grammar.AddProduction(433, 388, new int[] { 85, 336 });
			// 389 and 390 use the bracketed-condition shape; 390 accepts either a 343 or a 332
			// inside its brackets via 391.
			grammar.AddProduction(434, 389, new int[] { 53, 162, 332, 163, 335 });
			grammar.AddProduction(435, 390, new int[] { 88, 162, 391, 163, 335 });
			grammar.AddProduction(436, 391, new int[] { 343 });
			grammar.AddProduction(437, 391, new int[] { 332 });
			// 392 is 120 followed by 19 157 (393) or 68 332 157 (394).
			grammar.AddProduction(438, 392, new int[] { 394 });
			grammar.AddProduction(439, 392, new int[] { 393 });
			grammar.AddProduction(440, 393, new int[] { 120, 19, 157 });
			grammar.AddProduction(441, 394, new int[] { 120, 68, 332, 157 });
			// 395 is 38 94 202 157; it is the item repeated by 186 in production 7.
			grammar.AddProduction(442, 395, new int[] { 38, 94, 202, 157 });
			// 396 is 55, a 398 made of one or more 201 separated by 159, and a 397 body, with an
			// optional trailing 157.
			grammar.AddProduction(443, 396, new int[] { 55, 398, 397 });
			grammar.AddProduction(444, 396, new int[] { 55, 398, 397, 157 });
			// 397 reuses 185, 187 and 184 from production 0 between 160 and 161. Because 184
			// collects 402 and 402 can be 396, this structure can nest inside itself.
			grammar.AddProduction(445, 397, new int[] { 160, 185, 187, 184, 161 });
			grammar.AddProduction(446, 398, new int[] { 201 });
			grammar.AddProduction(447, 398, new int[] { 398, 159, 201 });
			// 399 is 88 then 204 then 157, with an optional 233 (201 137) after 88.
			grammar.AddProduction(448, 399, new int[] { 400 });
			grammar.AddProduction(449, 399, new int[] { 401 });
			grammar.AddProduction(450, 400, new int[] { 88, 233, 204, 157 });
			grammar.AddProduction(451, 401, new int[] { 88, 204, 157 });
			// 402 is 396 or 403; 403 has five alternatives, and it is also listed in 423 and 473,
			// so those structures can nest within each other.
			grammar.AddProduction(452, 402, new int[] { 396 });
			grammar.AddProduction(453, 402, new int[] { 403 });
			grammar.AddProduction(454, 403, new int[] { 419 });
			grammar.AddProduction(455, 403, new int[] { 470 });
			grammar.AddProduction(456, 403, new int[] { 480 });
			grammar.AddProduction(457, 403, new int[] { 497 });
			grammar.AddProduction(458, 403, new int[] { 503 });
			// 404 is 167 followed by one or more 212 separated by 158, via 405.
			grammar.AddProduction(459, 404, new int[] { 167, 212, 405 });
			grammar.AddProduction(460, 405, new int[] {  });
			grammar.AddProduction(461, 405, new int[] { 405, 158, 212 });
			// 406 wraps 407, a zero-or-more run of the fourteen terminals under 408. The grammar
			// does not restrict their order or repetition, so 56 56 is accepted.
			grammar.AddProduction(462, 406, new int[] { 407 });
			grammar.AddProduction(463, 407, new int[] {  });
			grammar.AddProduction(464, 407, new int[] { 407, 408 });
			grammar.AddProduction(465, 408, new int[] { 56 });
			grammar.AddProduction(466, 408, new int[] { 65 });
			grammar.AddProduction(467, 408, new int[] { 64 });
			grammar.AddProduction(468, 408, new int[] { 51 });
			grammar.AddProduction(469, 408, new int[] { 63 });
			grammar.AddProduction(470, 408, new int[] { 74 });
			grammar.AddProduction(471, 408, new int[] { 89 });
			grammar.AddProduction(472, 408, new int[] { 70 });
			grammar.AddProduction(473, 408, new int[] { 61 });
			grammar.AddProduction(474, 408, new int[] { 15 });
			grammar.AddProduction(475, 408, new int[] { 38 });
			grammar.AddProduction(476, 408, new int[] { 66 });
			grammar.AddProduction(477, 408, new int[] { 91 });
			grammar.AddProduction(478, 408, new int[] { 86 });
			// 409 is 153, one or more 411 separated by 158 (via 410), then 154; each 411 is 507
			// 202.
			grammar.AddProduction(479, 409, new int[] { 153, 411, 410, 154 });
			grammar.AddProduction(480, 410, new int[] {  });
			grammar.AddProduction(481, 410, new int[] { 410, 158, 411 });
			grammar.AddProduction(482, 411, new int[] { 507, 202 });
			// 412 is 119 201 167 followed by a 413.
			grammar.AddProduction(483, 412, new int[] { 119, 201, 167, 413 });
			// 413 lists every non-empty subset of 414, 416 and 418 in that fixed order, separated
			// by 158: three single forms, three pairs and one triple, seven in all.
			grammar.AddProduction(484, 413, new int[] { 414 });
			grammar.AddProduction(485, 413, new int[] { 416 });
			grammar.AddProduction(486, 413, new int[] { 418 });
			grammar.AddProduction(487, 413, new int[] { 414, 158, 416 });
			grammar.AddProduction(488, 413, new int[] { 414, 158, 418 });
			grammar.AddProduction(489, 413, new int[] { 416, 158, 418 });
			grammar.AddProduction(490, 413, new int[] { 414, 158, 416, 158, 418 });
			// 414 is 76 or 415, and 415 is 25.
			grammar.AddProduction(491, 414, new int[] { 76 });
			grammar.AddProduction(492, 414, new int[] { 415 });
			grammar.AddProduction(493, 415, new int[] { 25 });
			// 416 is one or more 204 separated by 158, via 417.
			grammar.AddProduction(494, 416, new int[] { 204, 417 });
			grammar.AddProduction(495, 417, new int[] {  });
			grammar.AddProduction(496, 417, new int[] { 417, 158, 204 });
			// 418 is 56 162 163, with nothing between 162 and 163.
			grammar.AddProduction(497, 418, new int[] { 56, 162, 163 });
			// 419 keeps 507 406 … 25 202 … 420 421 fixed and has four independent options: 112
			// before 25, 409, then 404, and a trailing 157. That makes 2^4 = 16 productions
			// (498–513). For example, 506 has both 409 and 404 but neither 112 nor 157.
			grammar.AddProduction(498, 419, new int[] { 507, 406, 25, 202, 420, 421 });
			grammar.AddProduction(499, 419, new int[] { 507, 406, 25, 202, 420, 421, 157 });
			grammar.AddProduction(500, 419, new int[] { 507, 406, 25, 202, 404, 420, 421 });
			grammar.AddProduction(501, 419, new int[] { 507, 406, 25, 202, 409, 420, 421 });
			grammar.AddProduction(502, 419, new int[] { 507, 406, 112, 25, 202, 420, 421 });
			grammar.AddProduction(503, 419, new int[] { 507, 406, 25, 202, 404, 420, 421, 157 });
			grammar.AddProduction(504, 419, new int[] { 507, 406, 25, 202, 409, 420, 421, 157 });
			grammar.AddProduction(505, 419, new int[] { 507, 406, 112, 25, 202, 420, 421, 157 });
			grammar.AddProduction(506, 419, new int[] { 507, 406, 25, 202, 409, 404, 420, 421 });
			grammar.AddProduction(507, 419, new int[] { 507, 406, 112, 25, 202, 404, 420, 421 });
			grammar.AddProduction(508, 419, new int[] { 507, 406, 112, 25, 202, 409, 420, 421 });
			grammar.AddProduction(509, 419, new int[] { 507, 406, 25, 202, 409, 404, 420, 421, 157 });
			grammar.AddProduction(510, 419, new int[] { 507, 406, 112, 25, 202, 404, 420, 421, 157 });
			grammar.AddProduction(511, 419, new int[] { 507, 406, 112, 25, 202, 409, 420, 421, 157 });
			grammar.AddProduction(512, 419, new int[] { 507, 406, 112, 25, 202, 409, 404, 420, 421 });
			grammar.AddProduction(513, 419, new int[] { 507, 406, 112, 25, 202, 409, 404, 420, 421, 157 });
			// 420 is a zero-or-more run of 412.
			grammar.AddProduction(514, 420, new int[] {  });
			grammar.AddProduction(515, 420, new int[] { 420, 412 });
			// 421 is 160, zero or more 423 (via 422), then 161; 423 has eleven alternatives.
			grammar.AddProduction(516, 421, new int[] { 160, 422, 161 });
			grammar.AddProduction(517, 422, new int[] {  });
			grammar.AddProduction(518, 422, new int[] { 422, 423 });
			grammar.AddProduction(519, 423, new int[] { 425 });
			grammar.AddProduction(520, 423, new int[] { 426 });
			grammar.AddProduction(521, 423, new int[] { 430 });
			grammar.AddProduction(522, 423, new int[] { 435 });
			grammar.AddProduction(523, 423, new int[] { 446 });
			grammar.AddProduction(524, 423, new int[] { 451 });
			grammar.AddProduction(525, 423, new int[] { 458 });
			grammar.AddProduction(526, 423, new int[] { 460 });
			grammar.AddProduction(527, 423, new int[] { 464 });
			grammar.AddProduction(528, 423, new int[] { 469 });
			grammar.AddProduction(529, 423, new int[] { 403 });
			// 424 is either 157 or a 336.
			grammar.AddProduction(530, 424, new int[] { 157 });
			grammar.AddProduction(531, 424, new int[] { 336 });
			// 425 is 507 406 212, optionally with 26 or 112 before 212; no form has both.
			grammar.AddProduction(532, 425, new int[] { 507, 406, 212 });
			grammar.AddProduction(533, 425, new int[] { 507, 406, 26, 212 });
			grammar.AddProduction(534, 425, new int[] { 507, 406, 112, 212 });
			// 426 = 507 406 26 212 427 157, where 427 is one or more 429 (202 137 332) separated
			// by 158 via 428.
			grammar.AddProduction(535, 426, new int[] { 507, 406, 26, 212, 427, 157 });
			grammar.AddProduction(536, 427, new int[] { 429, 428 });
			grammar.AddProduction(537, 428, new int[] {  });
			grammar.AddProduction(538, 428, new int[] { 428, 158, 429 });
			grammar.AddProduction(539, 429, new int[] { 202, 137, 332 });
			// 430 is 507 406 212 followed by a 431 list and 157.
			grammar.AddProduction(540, 430, new int[] { 507, 406, 212, 431, 157 });
			// 431 is one or more 433 separated by 158, via 432.
			grammar.AddProduction(541, 431, new int[] { 433, 432 });
			grammar.AddProduction(542, 432, new int[] {  });
			grammar.AddProduction(543, 432, new int[] { 432, 158, 433 });
			// 433 is a 202, optionally followed by 137 and a 434, which is a 332 or a 477.
			grammar.AddProduction(544, 433, new int[] { 202 });
			grammar.AddProduction(545, 433, new int[] { 202, 137, 434 });
			grammar.AddProduction(546, 434, new int[] { 332 });
			grammar.AddProduction(547, 434, new int[] { 477 });
			// 435 is a 436 followed by a 424. The four 436 forms cover the optional 112 before 212
			// and the optional 409 before 437.
			grammar.AddProduction(548, 435, new int[] { 436, 424 });
			grammar.AddProduction(549, 436, new int[] { 507, 406, 212, 438, 437, 420 });
			grammar.AddProduction(550, 436, new int[] { 507, 406, 212, 438, 409, 437, 420 });
			grammar.AddProduction(551, 436, new int[] { 507, 406, 112, 212, 438, 437, 420 });
			grammar.AddProduction(552, 436, new int[] { 507, 406, 112, 212, 438, 409, 437, 420 });
			// 437 is 162 163, or 162 440 163 when the list is not empty.
			grammar.AddProduction(553, 437, new int[] { 162, 163 });
			grammar.AddProduction(554, 437, new int[] { 162, 440, 163 });
			// 438 is a 202 or a 439 202, and 439 is 204 159.
			grammar.AddProduction(555, 438, new int[] { 202 });
			grammar.AddProduction(556, 438, new int[] { 439, 202 });
			grammar.AddProduction(557, 439, new int[] { 204, 159 });
			// 440 is a lone 445, one or more 442, or 442 items followed by 158 and a 445, so a 445
			// can only come last.
			grammar.AddProduction(558, 440, new int[] { 445 });
			grammar.AddProduction(559, 440, new int[] { 442, 441 });
			grammar.AddProduction(560, 440, new int[] { 442, 441, 158, 445 });
			grammar.AddProduction(561, 441, new int[] {  });
			grammar.AddProduction(562, 441, new int[] { 441, 158, 442 });
			// 442 has four forms for the optional 444 before 212 and the optional 443 (137 332)
			// after 202.
			grammar.AddProduction(563, 442, new int[] { 507, 212, 202 });
			grammar.AddProduction(564, 442, new int[] { 507, 212, 202, 443 });
			grammar.AddProduction(565, 442, new int[] { 507, 444, 212, 202 });
			grammar.AddProduction(566, 442, new int[] { 507, 444, 212, 202, 443 });
			grammar.AddProduction(567, 443, new int[] { 137, 332 });
			// 444 is 67, 60 or 78.
			grammar.AddProduction(568, 444, new int[] { 67 });
			grammar.AddProduction(569, 444, new int[] { 60 });
			grammar.AddProduction(570, 444, new int[] { 78 });
			// 445 is 507 62 474 202; its 474 needs at least one 476 group.
			grammar.AddProduction(571, 445, new int[] { 507, 62, 474, 202 });
			// 446 is 507 406 212 438 followed by 447, which is 160, then 448, then 161.
			grammar.AddProduction(572, 446, new int[] { 507, 406, 212, 438, 447 });
			grammar.AddProduction(573, 447, new int[] { 160, 448, 161 });
			grammar.AddProduction(574, 448, new int[] {  });
			// 448 repeats 449 or 450 in any mix and order, including repeats such as 449 449.
			grammar.AddProduction(575, 448, new int[] { 448, 449 });
			grammar.AddProduction(576, 448, new int[] { 448, 450 });
			// 449 and 450 differ only in their terminal, 102 or 116; each ends with a 424.
			grammar.AddProduction(577, 449, new int[] { 507, 406, 102, 424 });
			grammar.AddProduction(578, 450, new int[] { 507, 406, 116, 424 });
			// 451 is 452 or 453; 452 matches 430 with 36 before 212.
			grammar.AddProduction(579, 451, new int[] { 452 });
			grammar.AddProduction(580, 451, new int[] { 453 });
			grammar.AddProduction(581, 452, new int[] { 507, 406, 36, 212, 431, 157 });
			// 453 is 507 406 36 212 438 followed by 454, which is 160, then 455, then 161.
			grammar.AddProduction(582, 453, new int[] { 507, 406, 36, 212, 438, 454 });
			grammar.AddProduction(583, 454, new int[] { 160, 455, 161 });
			grammar.AddProduction(584, 455, new int[] {  });
			// 455 repeats 456 (507 93 336) or 457 (507 114 336) in any mix.
			grammar.AddProduction(585, 455, new int[] { 455, 456 });
			grammar.AddProduction(586, 455, new int[] { 455, 457 });
			grammar.AddProduction(587, 456, new int[] { 507, 93, 336 });
			grammar.AddProduction(588, 457, new int[] { 507, 114, 336 });
			// 458 is 507 406 212, then 78 and 459 and 447, with an optional 439 before 78.
			grammar.AddProduction(589, 458, new int[] { 507, 406, 212, 78, 459, 447 });
			grammar.AddProduction(590, 458, new int[] { 507, 406, 212, 439, 78, 459, 447 });
			// 459 uses the same 440 list as 437 but encloses it in 164 … 165.
			grammar.AddProduction(591, 459, new int[] { 164, 440, 165 });
			// 460 ends with a 424 after either a 461 or a 463.
			grammar.AddProduction(592, 460, new int[] { 507, 406, 461, 424 });
			grammar.AddProduction(593, 460, new int[] { 507, 406, 463, 424 });
			// 461 is 212 59, a 462, then 437.
			grammar.AddProduction(594, 461, new int[] { 212, 59, 462, 437 });
			// 462 has twenty-two single-terminal alternatives, among them 211 and most of the
			// operators used in 255–288.
			grammar.AddProduction(595, 462, new int[] { 141 });
			grammar.AddProduction(596, 462, new int[] { 143 });
			grammar.AddProduction(597, 462, new int[] { 150 });
			grammar.AddProduction(598, 462, new int[] { 151 });
			grammar.AddProduction(599, 462, new int[] { 140 });
			grammar.AddProduction(600, 462, new int[] { 142 });
			grammar.AddProduction(601, 462, new int[] { 80 });
			grammar.AddProduction(602, 462, new int[] { 39 });
			grammar.AddProduction(603, 462, new int[] { 138 });
			grammar.AddProduction(604, 462, new int[] { 139 });
			grammar.AddProduction(605, 462, new int[] { 144 });
			grammar.AddProduction(606, 462, new int[] { 146 });
			grammar.AddProduction(607, 462, new int[] { 148 });
			grammar.AddProduction(608, 462, new int[] { 149 });
			grammar.AddProduction(609, 462, new int[] { 152 });
			grammar.AddProduction(610, 462, new int[] { 127 });
			grammar.AddProduction(611, 462, new int[] { 128 });
			grammar.AddProduction(612, 462, new int[] { 154 });
			grammar.AddProduction(613, 462, new int[] { 153 });
			grammar.AddProduction(614, 462, new int[] { 124 });
			grammar.AddProduction(615, 462, new int[] { 122 });
			grammar.AddProduction(616, 462, new int[] { 211 });
			// 463 is 47 or 37, then 59 212 437.
			grammar.AddProduction(617, 463, new int[] { 47, 59, 212, 437 });
			grammar.AddProduction(618, 463, new int[] { 37, 59, 212, 437 });
			// 464 is 507 406 465 424, and 465 is 202 437 with an optional 466.
			grammar.AddProduction(619, 464, new int[] { 507, 406, 465, 424 });
			grammar.AddProduction(620, 465, new int[] { 202, 437 });
			grammar.AddProduction(621, 465, new int[] { 202, 437, 466 });
			// 466 is 167 followed by 17 or 78 and then a 221.
			grammar.AddProduction(622, 466, new int[] { 467 });
			grammar.AddProduction(623, 466, new int[] { 468 });
			grammar.AddProduction(624, 467, new int[] { 167, 17, 221 });
			grammar.AddProduction(625, 468, new int[] { 167, 78, 221 });
			// 469 allows 38 and 86 before 151 in either order (629 and 630) or alone. Its 162 163
			// pair admits nothing between them.
			grammar.AddProduction(626, 469, new int[] { 507, 151, 202, 162, 163, 424 });
			grammar.AddProduction(627, 469, new int[] { 507, 38, 151, 202, 162, 163, 424 });
			grammar.AddProduction(628, 469, new int[] { 507, 86, 151, 202, 162, 163, 424 });
			grammar.AddProduction(629, 469, new int[] { 507, 38, 86, 151, 202, 162, 163, 424 });
			grammar.AddProduction(630, 469, new int[] { 507, 86, 38, 151, 202, 162, 163, 424 });
			// 470 uses the same sixteen-way option scheme as 419, with 76 in place of 25 and 471
			// in place of 421.
			grammar.AddProduction(631, 470, new int[] { 507, 406, 76, 202, 420, 471 });
			grammar.AddProduction(632, 470, new int[] { 507, 406, 76, 202, 420, 471, 157 });
			grammar.AddProduction(633, 470, new int[] { 507, 406, 76, 202, 404, 420, 471 });
			grammar.AddProduction(634, 470, new int[] { 507, 406, 76, 202, 409, 420, 471 });
			grammar.AddProduction(635, 470, new int[] { 507, 406, 112, 76, 202, 420, 471 });
			grammar.AddProduction(636, 470, new int[] { 507, 406, 76, 202, 404, 420, 471, 157 });
			grammar.AddProduction(637, 470, new int[] { 507, 406, 76, 202, 409, 420, 471, 157 });
			grammar.AddProduction(638, 470, new int[] { 507, 406, 112, 76, 202, 420, 471, 157 });
			grammar.AddProduction(639, 470, new int[] { 507, 406, 76, 202, 409, 404, 420, 471 });
			grammar.AddProduction(640, 470, new int[] { 507, 406, 112, 76, 202, 404, 420, 471 });
			grammar.AddProduction(641, 470, new int[] { 507, 406, 112, 76, 202, 409, 420, 471 });
			grammar.AddProduction(642, 470, new int[] { 507, 406, 76, 202, 409, 404, 420, 471, 157 });
			grammar.AddProduction(643, 470, new int[] { 507, 406, 112, 76, 202, 404, 420, 471, 157 });
			grammar.AddProduction(644, 470, new int[] { 507, 406, 112, 76, 202, 409, 420, 471, 157 });
			grammar.AddProduction(645, 470, new int[] { 507, 406, 112, 76, 202, 409, 404, 420, 471 });
			grammar.AddProduction(646, 470, new int[] { 507, 406, 112, 76, 202, 409, 404, 420, 471, 157 });
			// 471 is 160, zero or more 473 (via 472), then 161.
			grammar.AddProduction(647, 471, new int[] { 160, 472, 161 });
			grammar.AddProduction(648, 472, new int[] {  });
			grammar.AddProduction(649, 472, new int[] { 472, 473 });
			// 473 has the same alternatives as 423 except that 469 is missing and 533 is added.
			grammar.AddProduction(650, 473, new int[] { 425 });
			grammar.AddProduction(651, 473, new int[] { 426 });
			grammar.AddProduction(652, 473, new int[] { 430 });
			grammar.AddProduction(653, 473, new int[] { 435 });
			grammar.AddProduction(654, 473, new int[] { 446 });
			grammar.AddProduction(655, 473, new int[] { 451 });
			grammar.AddProduction(656, 473, new int[] { 458 });
			grammar.AddProduction(657, 473, new int[] { 460 });
			grammar.AddProduction(658, 473, new int[] { 464 });
			grammar.AddProduction(659, 473, new int[] { 403 });
			grammar.AddProduction(660, 473, new int[] { 533 });
			// 474 is a 213 followed by one or more 476 via 475. For example, 213 164 165 164 158
			// 165 has two groups, the second with one 158.
			grammar.AddProduction(661, 474, new int[] { 213, 475 });
			grammar.AddProduction(662, 475, new int[] { 476 });
			grammar.AddProduction(663, 475, new int[] { 475, 476 });
			// Each 476 is 164 and 165 around a 210, so it holds only 158 symbols.
			grammar.AddProduction(664, 476, new int[] { 164, 210, 165 });
			// 477 wraps 478, which holds 434 items between 160 and 161. Since 434 can be a 477
			// again, these groups nest.
			grammar.AddProduction(665, 477, new int[] { 478 });
			grammar.AddProduction(666, 478, new int[] { 160, 161 });
			grammar.AddProduction(667, 478, new int[] { 160, 434, 479, 161 });
			// As in 229 and 247, a trailing 158 before 161 is accepted.
			grammar.AddProduction(668, 478, new int[] { 160, 434, 479, 158, 161 });
			grammar.AddProduction(669, 479, new int[] {  });
			grammar.AddProduction(670, 479, new int[] { 479, 158, 434 });
			// 480 uses the sixteen-way option scheme of 419 with 50 as its keyword slot. It has
			// 481 where 419 has 409, and a 485 body.
			grammar.AddProduction(671, 480, new int[] { 507, 406, 50, 202, 420, 485 });
			grammar.AddProduction(672, 480, new int[] { 507, 406, 50, 202, 420, 485, 157 });
			grammar.AddProduction(673, 480, new int[] { 507, 406, 50, 202, 404, 420, 485 });
			grammar.AddProduction(674, 480, new int[] { 507, 406, 50, 202, 481, 420, 485 });
			grammar.AddProduction(675, 480, new int[] { 507, 406, 112, 50, 202, 420, 485 });
			grammar.AddProduction(676, 480, new int[] { 507, 406, 50, 202, 404, 420, 485, 157 });
			grammar.AddProduction(677, 480, new int[] { 507, 406, 50, 202, 481, 420, 485, 157 });
			grammar.AddProduction(678, 480, new int[] { 507, 406, 112, 50, 202, 420, 485, 157 });
			grammar.AddProduction(679, 480, new int[] { 507, 406, 50, 202, 481, 404, 420, 485 });
			grammar.AddProduction(680, 480, new int[] { 507, 406, 112, 50, 202, 404, 420, 485 });
			grammar.AddProduction(681, 480, new int[] { 507, 406, 112, 50, 202, 481, 420, 485 });
			grammar.AddProduction(682, 480, new int[] { 507, 406, 50, 202, 481, 404, 420, 485, 157 });
			grammar.AddProduction(683, 480, new int[] { 507, 406, 112, 50, 202, 404, 420, 485, 157 });
			grammar.AddProduction(684, 480, new int[] { 507, 406, 112, 50, 202, 481, 420, 485, 157 });
			grammar.AddProduction(685, 480, new int[] { 507, 406, 112, 50, 202, 481, 404, 420, 485 });
			grammar.AddProduction(686, 480, new int[] { 507, 406, 112, 50, 202, 481, 404, 420, 485, 157 });
			// 481 is 153, one or more 483 separated by 158 (via 482), then 154.
			grammar.AddProduction(687, 481, new int[] { 153, 483, 482, 154 });
			grammar.AddProduction(688, 482, new int[] {  });
			grammar.AddProduction(689, 482, new int[] { 482, 158, 483 });
			// 483 is 507 201 with an optional 484 (48 or 60) before the 201.
			grammar.AddProduction(690, 483, new int[] { 507, 201 });
			grammar.AddProduction(691, 483, new int[] { 507, 484, 201 });
			grammar.AddProduction(692, 484, new int[] { 48 });
			grammar.AddProduction(693, 484, new int[] { 60 });
			// 485 is 160, zero or more 487 (via 486), then 161; 487 has five alternatives.
			grammar.AddProduction(694, 485, new int[] { 160, 486, 161 });
			grammar.AddProduction(695, 486, new int[] {  });
			grammar.AddProduction(696, 486, new int[] { 486, 487 });
			grammar.AddProduction(697, 487, new int[] { 488 });
			grammar.AddProduction(698, 487, new int[] { 489 });
			grammar.AddProduction(699, 487, new int[] { 490 });
			grammar.AddProduction(700, 487, new int[] { 495 });
			grammar.AddProduction(701, 487, new int[] { 496 });
			// 488 is 507 406 212 with nothing after it.
			grammar.AddProduction(702, 488, new int[] { 507, 406, 212 });
			// 489 ends with 437 420 157 and may have a 409 between 202 and 437.
			grammar.AddProduction(703, 489, new int[] { 507, 406, 212, 202, 437, 420, 157 });
			grammar.AddProduction(704, 489, new int[] { 507, 406, 212, 202, 409, 437, 420, 157 });
			// 490 is 507 406 212 202 followed by 491, which is 160, then 492, then 161.
			grammar.AddProduction(705, 490, new int[] { 507, 406, 212, 202, 491 });
			grammar.AddProduction(706, 491, new int[] { 160, 492, 161 });
			grammar.AddProduction(707, 492, new int[] {  });
			// 492 repeats 493 (507 102 157) or 494 (507 116 157) in any mix.
			grammar.AddProduction(708, 492, new int[] { 492, 493 });
			grammar.AddProduction(709, 492, new int[] { 492, 494 });
			grammar.AddProduction(710, 493, new int[] { 507, 102, 157 });
			grammar.AddProduction(711, 494, new int[] { 507, 116, 157 });
			// 495 is 507 406 36 212 202 157.
			grammar.AddProduction(712, 495, new int[] { 507, 406, 36, 212, 202, 157 });
			// 496 reuses 459 and 491: 507 406 212 78 459 491.
			grammar.AddProduction(713, 496, new int[] { 507, 406, 212, 78, 459, 491 });
			// 497 covers an optional 498 (167 215) after 202 and an optional trailing 157, four
			// forms in all.
			grammar.AddProduction(714, 497, new int[] { 507, 406, 35, 202, 499 });
			grammar.AddProduction(715, 497, new int[] { 507, 406, 35, 202, 499, 157 });
			grammar.AddProduction(716, 497, new int[] { 507, 406, 35, 202, 498, 499 });
			grammar.AddProduction(717, 497, new int[] { 507, 406, 35, 202, 498, 499, 157 });
			grammar.AddProduction(718, 498, new int[] { 167, 215 });
			// 499 is 160 161, or a 500 list with an optional trailing 158.
			grammar.AddProduction(719, 499, new int[] { 160, 161 });
			grammar.AddProduction(720, 499, new int[] { 160, 500, 161 });
			grammar.AddProduction(721, 499, new int[] { 160, 500, 158, 161 });
			// 500 is one or more 502 separated by 158, via 501.
			grammar.AddProduction(722, 500, new int[] { 502, 501 });
			grammar.AddProduction(723, 501, new int[] {  });
			grammar.AddProduction(724, 501, new int[] { 501, 158, 502 });
			// 502 is 507 202, optionally followed by 137 332.
			grammar.AddProduction(725, 502, new int[] { 507, 202 });
			grammar.AddProduction(726, 502, new int[] { 507, 202, 137, 332 });
			// 503 is 507 406 30 212 202 437 420 157, with an optional 481 after 202.
			grammar.AddProduction(727, 503, new int[] { 507, 406, 30, 212, 202, 437, 420, 157 });
			grammar.AddProduction(728, 503, new int[] { 507, 406, 30, 212, 202, 481, 437, 420, 157 });
			// 504 is the item repeated by 183 in production 2. It is 164, then 505 (506 167), then
			// 512, with an optional 158 before 165.
			grammar.AddProduction(729, 504, new int[] { 164, 505, 512, 165 });
			grammar.AddProduction(730, 504, new int[] { 164, 505, 512, 158, 165 });
			grammar.AddProduction(731, 505, new int[] { 506, 167 });
			// 506 is 96 or 108.
			grammar.AddProduction(732, 506, new int[] { 96 });
			grammar.AddProduction(733, 506, new int[] { 108 });
			// 507 wraps 508, and 508 is a zero-or-more run of 509. A 507 can therefore derive
			// nothing, which lets it lead so many rules without adding required input.
			grammar.AddProduction(734, 507, new int[] { 508 });
			grammar.AddProduction(735, 508, new int[] {  });
			grammar.AddProduction(736, 508, new int[] { 508, 509 });
			// 509 has four forms for an optional 510 prefix and an optional trailing 158 before
			// 165.
			grammar.AddProduction(737, 509, new int[] { 164, 512, 165 });
			grammar.AddProduction(738, 509, new int[] { 164, 510, 512, 165 });
			grammar.AddProduction(739, 509, new int[] { 164, 512, 158, 165 });
			grammar.AddProduction(740, 509, new int[] { 164, 510, 512, 158, 165 });
			// 510 is 511 167, and 511 is one of seven terminals.
			grammar.AddProduction(741, 510, new int[] { 511, 167 });
			grammar.AddProduction(742, 511, new int[] { 100 });
			grammar.AddProduction(743, 511, new int[] { 36 });
			grammar.AddProduction(744, 511, new int[] { 107 });
			grammar.AddProduction(745, 511, new int[] { 111 });
			grammar.AddProduction(746, 511, new int[] { 113 });
			grammar.AddProduction(747, 511, new int[] { 68 });
			grammar.AddProduction(748, 511, new int[] { 117 });
			// 512 is one or more 514 separated by 158, via 513.
			grammar.AddProduction(749, 512, new int[] { 514, 513 });
			grammar.AddProduction(750, 513, new int[] {  });
			grammar.AddProduction(751, 513, new int[] { 513, 158, 514 });
			// 514 is a 204, optionally followed by a 515 argument group.
			grammar.AddProduction(752, 514, new int[] { 204 });
			grammar.AddProduction(753, 514, new int[] { 204, 515 });
			// 515 is 162 163, or one or more 517 separated by 158 (via 516) inside 162 … 163.
			grammar.AddProduction(754, 515, new int[] { 162, 163 });
			grammar.AddProduction(755, 515, new int[] { 162, 517, 516, 163 });
			grammar.AddProduction(756, 516, new int[] {  });
			grammar.AddProduction(757, 516, new int[] { 516, 158, 517 });
			// 517 is a 518 (a 332) or a 519 (233 332).
			grammar.AddProduction(758, 517, new int[] { 518 });
			grammar.AddProduction(759, 517, new int[] { 519 });
			grammar.AddProduction(760, 518, new int[] { 332 });
			grammar.AddProduction(761, 519, new int[] { 233, 332 });
			// 520 is 521 (86 336) or 530.
			grammar.AddProduction(762, 520, new int[] { 521 });
			grammar.AddProduction(763, 520, new int[] { 530 });
			grammar.AddProduction(764, 521, new int[] { 86, 336 });
			// 522 wraps 523, which is 212 followed by 138.
			grammar.AddProduction(765, 522, new int[] { 523 });
			grammar.AddProduction(766, 523, new int[] { 212, 138 });
			// 524 is 527 (219 126 202) or 529 (72 162 212 163).
			grammar.AddProduction(767, 524, new int[] { 527 });
			grammar.AddProduction(768, 524, new int[] { 529 });
			// 525 is 526 (138 255) or 528 (146 255); both end in 255, so they stack with the other
			// prefix forms of 255.
			grammar.AddProduction(769, 525, new int[] { 526 });
			grammar.AddProduction(770, 525, new int[] { 528 });
			grammar.AddProduction(771, 526, new int[] { 138, 255 });
			grammar.AddProduction(772, 527, new int[] { 219, 126, 202 });
			grammar.AddProduction(773, 528, new int[] { 146, 255 });
			grammar.AddProduction(774, 529, new int[] { 72, 162, 212, 163 });
			// 530 = 41 162 523, then one or more 532 items (202 137 332) separated by 158 via 531,
			// then 163 335.
			grammar.AddProduction(775, 530, new int[] { 41, 162, 523, 532, 531, 163, 335 });
			grammar.AddProduction(776, 531, new int[] {  });
			grammar.AddProduction(777, 531, new int[] { 531, 158, 532 });
			grammar.AddProduction(778, 532, new int[] { 202, 137, 332 });
			// 533 wraps 534, which is 507 406 41 212 and then one or more 536 separated by 158 via
			// 535, ending with 157.
			grammar.AddProduction(779, 533, new int[] { 534 });
			grammar.AddProduction(780, 534, new int[] { 507, 406, 41, 212, 536, 535, 157 });
			grammar.AddProduction(781, 535, new int[] {  });
			grammar.AddProduction(782, 535, new int[] { 535, 158, 536 });
			// 536 is 202 followed by a 332 enclosed in 164 … 165.
			grammar.AddProduction(783, 536, new int[] { 202, 164, 332, 165 });
			// 537 wraps 538, which is 73 212 followed by a 332 in 164 … 165.
			grammar.AddProduction(784, 537, new int[] { 538 });
			grammar.AddProduction(785, 538, new int[] { 73, 212, 164, 332, 165 });
			// Production 786 is the only rule for 539, and 539 appears in no body here. Its body
			// is the production 0 head 182 followed by 3.
			grammar.AddProduction(786, 539, new int[] { 182, 3 });
		}
    }
}
