/*
 * Fills a Grammar with one rule per AddProduction call, for the language named on the class. Each
 * call passes a running index from 0 to 786, a left-side symbol from 182 to 539, and the sequence
 * of symbols it expands to. Numbers below 182 never appear on a left side, so they are only
 * matched, never expanded. An empty array lets the left symbol match nothing, and a rule whose
 * first symbol equals its own left side repeats it. The last rule gives symbol 539, which appears
 * on no right side, the single expansion 182 then 3.
 */
namespace Synetors.Documents.Parsing {
    
    
    /// <summary>
    /// Language C# version 4.0.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Synetors.Documents.Parsing.LanguageGenerator", "13.1.0.9000")]
    public sealed partial class CSharpLanguage : LanguageBase {
        /// <summary>
        /// Builds the rule table by calling grammar.AddProduction in ascending index order, with no
        /// branching and no state of its own, so its whole effect is what grammar records.
        /// Consecutive calls share a left side and left sides only rise, so all alternatives of one
        /// symbol sit together; rules are cited below by their index. Optional parts are spelled
        /// out as separate alternatives rather than marked, so a rule with k independent optional
        /// parts appears as 2^k alternatives.
        /// </summary>
        private static void CreateProductions(Grammar grammar) {
            // Rule 0 gives symbol 182 four parts in a fixed order: the repeat lists 186 (through
            // 185), 188 (through 187), 183 and 184. That means any number of 395 items, then 399
            // items, then 504 groups, then 402 items. An item from an earlier list placed after
            // one from a later list does not fit, for example a 399 following a 402.
            grammar.AddProduction(0, 182, new int[] {
                    185,
                    187,
                    183,
                    184});
            // Rules 1 and 2 form the repeat pattern used throughout: the empty alternative starts
            // the list and the left-recursive one appends an item on the right. Three 504 groups
            // derive as rule 1 once, then rule 2 three times, each step adding one 504 after the
            // list built so far; zero groups is rule 1 alone.
            grammar.AddProduction(1, 183, new int[0]);
            grammar.AddProduction(2, 183, new int[] {
                    183,
                    504});
            grammar.AddProduction(3, 184, new int[0]);
            grammar.AddProduction(4, 184, new int[] {
                    184,
                    402});
            // 185 and 187 each pass through to a single list symbol (186 and 188). Rule 445 also
            // uses 185 and 187, so the same two lists appear inside a 397 body.
            grammar.AddProduction(5, 185, new int[] {
                    186});
            grammar.AddProduction(6, 186, new int[0]);
            grammar.AddProduction(7, 186, new int[] {
                    186,
                    395});
            grammar.AddProduction(8, 187, new int[] {
                    188});
            grammar.AddProduction(9, 188, new int[0]);
            grammar.AddProduction(10, 188, new int[] {
                    188,
                    399});
            // 189 chooses among six alternatives, each reaching terminals within one or two steps.
            // 192, 198 and 193 each wrap one terminal, 194 has two one-terminal alternatives, and
            // 190 and 195 lead to the open, middle, close shapes below. 189 is itself one
            // alternative of 220 (rule 99).
            grammar.AddProduction(11, 189, new int[] {
                    192});
            grammar.AddProduction(12, 189, new int[] {
                    198});
            grammar.AddProduction(13, 189, new int[] {
                    194});
            grammar.AddProduction(14, 189, new int[] {
                    190});
            grammar.AddProduction(15, 189, new int[] {
                    195});
            grammar.AddProduction(16, 189, new int[] {
                    193});
            grammar.AddProduction(17, 190, new int[] {
                    191});
            // Rules 18 and 19 are one shape with and without its middle symbol: 175 opens, 174
            // closes, and 173 may sit between them. Rules 26-27 (178, 176, 177) and 28-29 (181,
            // 179, 180) repeat this pattern with their own three terminals, so each pair of
            // alternatives accepts exactly two or three terminals.
            grammar.AddProduction(18, 191, new int[] {
                    175,
                    174});
            grammar.AddProduction(19, 191, new int[] {
                    175,
                    173,
                    174});
            grammar.AddProduction(20, 192, new int[] {
                    39});
            grammar.AddProduction(21, 193, new int[] {
                    57});
            grammar.AddProduction(22, 194, new int[] {
                    170});
            grammar.AddProduction(23, 194, new int[] {
                    169});
            grammar.AddProduction(24, 195, new int[] {
                    196});
            grammar.AddProduction(25, 195, new int[] {
                    197});
            grammar.AddProduction(26, 196, new int[] {
                    178,
                    177});
            grammar.AddProduction(27, 196, new int[] {
                    178,
                    176,
                    177});
            grammar.AddProduction(28, 197, new int[] {
                    181,
                    180});
            grammar.AddProduction(29, 197, new int[] {
                    181,
                    179,
                    180});
            grammar.AddProduction(30, 198, new int[] {
                    80});
            // Rule 31 makes 199 from a 201, the terminal 166 and a 205. 199 appears only as the
            // head of a 204 chain (rule 56) or before 159 in rule 154, so within a 204 chain the
            // 166 form can only come first.
            grammar.AddProduction(31, 199, new int[] {
                    201,
                    166,
                    205});
            // 200 is a 202 followed by a 217 group (rule 94), while 201 is a bare 202 (rule 33).
            // 205 accepts either (rules 58, 59), so every element after a 159 in a 204 chain may
            // carry its own 217 group.
            grammar.AddProduction(32, 200, new int[] {
                    202,
                    217});
            grammar.AddProduction(33, 201, new int[] {
                    202});
            // 202 is either terminal 168 or one of the nineteen single terminals listed under 203
            // in rules 36-54. A 203 terminal can therefore stand wherever a 202 is expected, for
            // example as a 201 inside a 204 chain.
            grammar.AddProduction(34, 202, new int[] {
                    168});
            grammar.AddProduction(35, 202, new int[] {
                    203});
            grammar.AddProduction(36, 203, new int[] {
                    93});
            grammar.AddProduction(37, 203, new int[] {
                    94});
            grammar.AddProduction(38, 203, new int[] {
                    95});
            grammar.AddProduction(39, 203, new int[] {
                    97});
            grammar.AddProduction(40, 203, new int[] {
                    98});
            grammar.AddProduction(41, 203, new int[] {
                    99});
            grammar.AddProduction(42, 203, new int[] {
                    101});
            grammar.AddProduction(43, 203, new int[] {
                    102});
            grammar.AddProduction(44, 203, new int[] {
                    103});
            grammar.AddProduction(45, 203, new int[] {
                    104});
            grammar.AddProduction(46, 203, new int[] {
                    105});
            grammar.AddProduction(47, 203, new int[] {
                    106});
            grammar.AddProduction(48, 203, new int[] {
                    109});
            grammar.AddProduction(49, 203, new int[] {
                    110});
            grammar.AddProduction(50, 203, new int[] {
                    114});
            grammar.AddProduction(51, 203, new int[] {
                    115});
            grammar.AddProduction(52, 203, new int[] {
                    116});
            grammar.AddProduction(53, 203, new int[] {
                    118});
            grammar.AddProduction(54, 203, new int[] {
                    119});
            // 204 is a left-recursive chain joined by terminal 159. For 199 159 205 159 205, rule
            // 56 takes the head and rule 57 then applies twice, each time appending 159 and one
            // more 205, so the chain groups from the left.
            grammar.AddProduction(55, 204, new int[] {
                    205});
            grammar.AddProduction(56, 204, new int[] {
                    199});
            grammar.AddProduction(57, 204, new int[] {
                    204,
                    159,
                    205});
            grammar.AddProduction(58, 205, new int[] {
                    201});
            grammar.AddProduction(59, 205, new int[] {
                    200});
            // 206 is a chain like 204 built from 207, where every step ends with a 209 group. 201
            // 209 159 201 209 derives as rules 62 and 61 for the first part, then rule 64 (207 159
            // 201) and rule 61 again for the second. Rule 63 allows a 166 join in the first 208
            // only, since rule 64 adds a bare 201.
            grammar.AddProduction(60, 206, new int[] {
                    207});
            grammar.AddProduction(61, 207, new int[] {
                    208,
                    209});
            grammar.AddProduction(62, 208, new int[] {
                    201});
            grammar.AddProduction(63, 208, new int[] {
                    201,
                    166,
                    201});
            grammar.AddProduction(64, 208, new int[] {
                    207,
                    159,
                    201});
            // 209 encloses a 210 between 153 and 154, and 210 is any number of terminal 158 (rules
            // 66, 67). 153 154 holds none; 153 158 158 154 holds two, with rule 67 applied twice.
            // Rule 664 reuses 210 between 164 and 165.
            grammar.AddProduction(65, 209, new int[] {
                    153,
                    210,
                    154});
            grammar.AddProduction(66, 210, new int[0]);
            grammar.AddProduction(67, 210, new int[] {
                    210,
                    158});
            // 211 is two 154 terminals in a row rather than a single terminal. 154 also closes the
            // 153 pairs of rules 65, 94, 479 and 687 and stands alone in rules 216 and 612. Two
            // adjacent 154 may therefore close two nested pairs or form 211, and the surrounding
            // rule decides which. 211 is used in rules 207 and 616.
            grammar.AddProduction(68, 211, new int[] {
                    154,
                    154});
            // 212 is a 213 or a 474 (rule 661), and 474 is itself a 213 followed by one or more
            // 476 groups. A 213 with no 476 after it therefore becomes a 212 only through rule 69.
            grammar.AddProduction(69, 212, new int[] {
                    213});
            grammar.AddProduction(70, 212, new int[] {
                    474});
            // 213 has five alternatives: terminal 33, the 216 form, one of the 214 terminals, a
            // 204 chain, and a 522. Rule 93 (216 is 213 then 156) is left-recursive, so 156 may
            // repeat: 33 156 156 is rule 71, then rule 93 twice.
            grammar.AddProduction(71, 213, new int[] {
                    33});
            grammar.AddProduction(72, 213, new int[] {
                    216});
            grammar.AddProduction(73, 213, new int[] {
                    214});
            grammar.AddProduction(74, 213, new int[] {
                    204});
            grammar.AddProduction(75, 213, new int[] {
                    522});
            // 214 lists eight single terminals and, through rule 84, the eight terminals of 215
            // (rules 85-92). Because 215 is its own symbol, rule 718 can accept only that subset
            // after 167, while 214 accepts all sixteen. 214 also heads rule 153, before a 159.
            grammar.AddProduction(76, 214, new int[] {
                    42});
            grammar.AddProduction(77, 214, new int[] {
                    32});
            grammar.AddProduction(78, 214, new int[] {
                    28});
            grammar.AddProduction(79, 214, new int[] {
                    23});
            grammar.AddProduction(80, 214, new int[] {
                    18});
            grammar.AddProduction(81, 214, new int[] {
                    58});
            grammar.AddProduction(82, 214, new int[] {
                    75});
            grammar.AddProduction(83, 214, new int[] {
                    90});
            grammar.AddProduction(84, 214, new int[] {
                    215});
            grammar.AddProduction(85, 215, new int[] {
                    69});
            grammar.AddProduction(86, 215, new int[] {
                    20});
            grammar.AddProduction(87, 215, new int[] {
                    71});
            grammar.AddProduction(88, 215, new int[] {
                    87});
            grammar.AddProduction(89, 215, new int[] {
                    49});
            grammar.AddProduction(90, 215, new int[] {
                    83});
            grammar.AddProduction(91, 215, new int[] {
                    54});
            grammar.AddProduction(92, 215, new int[] {
                    84});
            grammar.AddProduction(93, 216, new int[] {
                    213,
                    156});
            // 217 is one or more 212 between 153 and 154, separated by 158. The first 212 is fixed
            // in rule 94, and 218 adds zero or more 158 212 pairs (rules 95, 96). So 153 212 158
            // 212 154 uses rule 96 once, and an empty 153 154 does not fit here, unlike the 210
            // form of rule 65.
            grammar.AddProduction(94, 217, new int[] {
                    153,
                    212,
                    218,
                    154});
            grammar.AddProduction(95, 218, new int[0]);
            grammar.AddProduction(96, 218, new int[] {
                    218,
                    158,
                    212});
            // 219 is either a 220 or a 234, and 220 offers eighteen alternatives. Several of them
            // (240, 241, 242, 250, 251, 527) begin with 219 or 220 again, so a postfix step can
            // follow any earlier one. 219 221 221 derives through rule 151, whose own 219 is again
            // rule 151 by way of rules 97 and 103.
            grammar.AddProduction(97, 219, new int[] {
                    220});
            grammar.AddProduction(98, 219, new int[] {
                    234});
            grammar.AddProduction(99, 220, new int[] {
                    189});
            grammar.AddProduction(100, 220, new int[] {
                    205});
            grammar.AddProduction(101, 220, new int[] {
                    249});
            grammar.AddProduction(102, 220, new int[] {
                    242});
            grammar.AddProduction(103, 220, new int[] {
                    241});
            grammar.AddProduction(104, 220, new int[] {
                    240});
            grammar.AddProduction(105, 220, new int[] {
                    252});
            grammar.AddProduction(106, 220, new int[] {
                    236});
            grammar.AddProduction(107, 220, new int[] {
                    250});
            grammar.AddProduction(108, 220, new int[] {
                    251});
            grammar.AddProduction(109, 220, new int[] {
                    245});
            grammar.AddProduction(110, 220, new int[] {
                    228});
            grammar.AddProduction(111, 220, new int[] {
                    253});
            grammar.AddProduction(112, 220, new int[] {
                    237});
            grammar.AddProduction(113, 220, new int[] {
                    254});
            grammar.AddProduction(114, 220, new int[] {
                    239});
            grammar.AddProduction(115, 220, new int[] {
                    290});
            grammar.AddProduction(116, 220, new int[] {
                    524});
            // 221 holds an optional 223 between 162 and 163. 223 is a 225 followed by zero or more
            // 158 225 pairs (rules 120-122), so n items carry n - 1 separators and 162 158 163
            // does not fit. 222 (rule 119) wraps the same list between 164 and 165 but requires at
            // least one item.
            grammar.AddProduction(117, 221, new int[] {
                    162,
                    163});
            grammar.AddProduction(118, 221, new int[] {
                    162,
                    223,
                    163});
            grammar.AddProduction(119, 222, new int[] {
                    164,
                    223,
                    165});
            grammar.AddProduction(120, 223, new int[] {
                    225,
                    224});
            grammar.AddProduction(121, 224, new int[0]);
            grammar.AddProduction(122, 224, new int[] {
                    224,
                    158,
                    225});
            // 225 may carry a 227 prefix, which is a 201 followed by 167 (rule 128). 226 is a 332,
            // optionally preceded by terminal 67 or 60 (rules 125-127). When both are present, the
            // 227 prefix comes before the 67 or 60: 201 167 67 332 is rule 124 with rule 126.
            grammar.AddProduction(123, 225, new int[] {
                    226});
            grammar.AddProduction(124, 225, new int[] {
                    227,
                    226});
            grammar.AddProduction(125, 226, new int[] {
                    332});
            grammar.AddProduction(126, 226, new int[] {
                    67,
                    332});
            grammar.AddProduction(127, 226, new int[] {
                    60,
                    332});
            grammar.AddProduction(128, 227, new int[] {
                    201,
                    167});
            // 228 is terminal 56 followed by a 229 group. Between 160 and 161, 229 holds nothing,
            // a 230 list, or a 230 list with one more 158 before 161 (rule 132), so the list may
            // end with a spare separator but may not start with one. Rules 163-165, 666-668 and
            // 719-721 repeat this three-way shape for other item types.
            grammar.AddProduction(129, 228, new int[] {
                    56,
                    229});
            grammar.AddProduction(130, 229, new int[] {
                    160,
                    161});
            grammar.AddProduction(131, 229, new int[] {
                    160,
                    230,
                    161});
            grammar.AddProduction(132, 229, new int[] {
                    160,
                    230,
                    158,
                    161});
            grammar.AddProduction(133, 230, new int[] {
                    232,
                    231});
            grammar.AddProduction(134, 231, new int[0]);
            grammar.AddProduction(135, 231, new int[] {
                    231,
                    158,
                    232});
            // Each 232 item is a bare 201, a 242, or a 233 prefix (201 then 137, rule 139)
            // followed by a 332. Items are joined by 158 through 231 (rules 134-135), with the
            // first item fixed in rule 133.
            grammar.AddProduction(136, 232, new int[] {
                    201});
            grammar.AddProduction(137, 232, new int[] {
                    242});
            grammar.AddProduction(138, 232, new int[] {
                    233,
                    332});
            grammar.AddProduction(139, 233, new int[] {
                    201,
                    137});
            // 234 is the 56 form with four shapes. Rules 140 and 141 take a 474 or a lone 476,
            // followed by a required 477. Rules 142 and 143 take a 213 and a 222, then zero or
            // more 476 groups, then an optional 477. 235 repeats 476 through rules 144-145, so 56
            // 213 222 476 476 477 is rule 143 with rule 145 applied twice.
            grammar.AddProduction(140, 234, new int[] {
                    56,
                    474,
                    477});
            grammar.AddProduction(141, 234, new int[] {
                    56,
                    476,
                    477});
            grammar.AddProduction(142, 234, new int[] {
                    56,
                    213,
                    222,
                    235});
            grammar.AddProduction(143, 234, new int[] {
                    56,
                    213,
                    222,
                    235,
                    477});
            grammar.AddProduction(144, 235, new int[0]);
            grammar.AddProduction(145, 235, new int[] {
                    235,
                    476});
            grammar.AddProduction(146, 236, new int[] {
                    17});
            // Rules 147, 149, 172-174 and 254 share one shape: a leading terminal, then a single
            // 332, 212 or 206 between 162 and 163. Terminal 24 also starts rule 432 and 85 starts
            // rule 433, each followed by a 336 that opens with 160 (rule 336). The symbol after 24
            // or 85 therefore decides between the two forms.
            grammar.AddProduction(147, 237, new int[] {
                    24,
                    162,
                    332,
                    163});
            grammar.AddProduction(148, 238, new int[] {
                    478});
            grammar.AddProduction(149, 239, new int[] {
                    29,
                    162,
                    212,
                    163});
            // 240 appends a 222 group to a 220, and 241 appends a 221 group to a 219. Both are
            // alternatives of 220 themselves (rules 104, 103), so groups stack: 220 222 221 is
            // rule 151 over rule 150.
            grammar.AddProduction(150, 240, new int[] {
                    220,
                    222});
            grammar.AddProduction(151, 241, new int[] {
                    219,
                    221});
            // 242 joins a 205 after 159 to a 219, to one of the 214 terminals, or to a 199. Rule
            // 153 is the only place a 214 enters 220, so a 214 reaches the postfix forms of 220
            // only after this 159 step.
            grammar.AddProduction(152, 242, new int[] {
                    219,
                    159,
                    205});
            grammar.AddProduction(153, 242, new int[] {
                    214,
                    159,
                    205});
            grammar.AddProduction(154, 242, new int[] {
                    199,
                    159,
                    205});
            // 243 is a 201, terminal 137 and a 244, where 244 is a 332 or a 246 group (rules 156,
            // 157). 246 leads to 247, whose items are 243 again (rules 163-167), so groups nest.
            // In 160 201 137 160 201 137 332 161 161, the inner 247 is the value of the outer
            // item.
            grammar.AddProduction(155, 243, new int[] {
                    201,
                    137,
                    244});
            grammar.AddProduction(156, 244, new int[] {
                    332});
            grammar.AddProduction(157, 244, new int[] {
                    246});
            // 245 is 56 and a 213 followed by a 246, a 221, or a 221 and then a 246; a 213 with
            // neither after it does not fit here. 246 is a 247 or, through 238 (rule 148), a 478,
            // so both group shapes may follow.
            grammar.AddProduction(158, 245, new int[] {
                    56,
                    213,
                    246});
            grammar.AddProduction(159, 245, new int[] {
                    56,
                    213,
                    221});
            grammar.AddProduction(160, 245, new int[] {
                    56,
                    213,
                    221,
                    246});
            grammar.AddProduction(161, 246, new int[] {
                    247});
            grammar.AddProduction(162, 246, new int[] {
                    238});
            grammar.AddProduction(163, 247, new int[] {
                    160,
                    161});
            grammar.AddProduction(164, 247, new int[] {
                    160,
                    248,
                    161});
            grammar.AddProduction(165, 247, new int[] {
                    160,
                    248,
                    158,
                    161});
            grammar.AddProduction(166, 248, new int[] {
                    243});
            grammar.AddProduction(167, 248, new int[] {
                    248,
                    158,
                    243});
            // 249 wraps one 332 in 162 and 163. 257 (rule 185) also begins with 162, a 212 and
            // 163. 212 reaches 205 through rules 69, 74 and 55, and 332 reaches it through rule
            // 315, the 289 ladder and rules 175, 97 and 100. So 162 205 163 fits both 249 and the
            // start of 257, and only what follows, a 255 or not, tells them apart.
            grammar.AddProduction(168, 249, new int[] {
                    162,
                    332,
                    163});
            // 250 and 251 put terminal 140 or 142 after a 219, while 261 and 260 (rules 189, 188)
            // put the same terminals before a 255. The position relative to the operand separates
            // the two uses.
            grammar.AddProduction(169, 250, new int[] {
                    219,
                    140});
            grammar.AddProduction(170, 251, new int[] {
                    219,
                    142});
            grammar.AddProduction(171, 252, new int[] {
                    78});
            grammar.AddProduction(172, 253, new int[] {
                    82,
                    162,
                    212,
                    163});
            grammar.AddProduction(173, 253, new int[] {
                    82,
                    162,
                    206,
                    163});
            grammar.AddProduction(174, 254, new int[] {
                    85,
                    162,
                    332,
                    163});
            // 255 is a 219 or one of eight prefix forms, each ending in 255 again, directly or,
            // for 525, through rules 771 and 773. Prefixes therefore stack: 151 151 219 is rule
            // 184 twice, then rule 175.
            grammar.AddProduction(175, 255, new int[] {
                    219});
            grammar.AddProduction(176, 255, new int[] {
                    262});
            grammar.AddProduction(177, 255, new int[] {
                    259});
            grammar.AddProduction(178, 255, new int[] {
                    258});
            grammar.AddProduction(179, 255, new int[] {
                    256});
            grammar.AddProduction(180, 255, new int[] {
                    261});
            grammar.AddProduction(181, 255, new int[] {
                    260});
            grammar.AddProduction(182, 255, new int[] {
                    257});
            grammar.AddProduction(183, 255, new int[] {
                    525});
            grammar.AddProduction(184, 256, new int[] {
                    151,
                    255});
            // 257 places a 212 between 162 and 163 before a 255. The 255 may itself be another
            // 257, so 162 212 163 162 212 163 219 applies rule 185 twice.
            grammar.AddProduction(185, 257, new int[] {
                    162,
                    212,
                    163,
                    255});
            grammar.AddProduction(186, 258, new int[] {
                    150,
                    255});
            grammar.AddProduction(187, 259, new int[] {
                    143,
                    255});
            grammar.AddProduction(188, 260, new int[] {
                    142,
                    255});
            grammar.AddProduction(189, 261, new int[] {
                    140,
                    255});
            grammar.AddProduction(190, 262, new int[] {
                    141,
                    255});
            // Rules 191-239 build a ladder of levels from 263 up to 289. Each level is either the
            // next tighter level alone, or the level itself combined with a terminal and an
            // operand. Rules 195-197 (264-266) recurse on the left, so 255 139 255 139 255 groups
            // as (255 139 255) 139 255: rule 195 applied to a 263 that is itself rule 195.
            grammar.AddProduction(191, 263, new int[] {
                    255});
            grammar.AddProduction(192, 263, new int[] {
                    266});
            grammar.AddProduction(193, 263, new int[] {
                    264});
            grammar.AddProduction(194, 263, new int[] {
                    265});
            grammar.AddProduction(195, 264, new int[] {
                    263,
                    139,
                    255});
            grammar.AddProduction(196, 265, new int[] {
                    263,
                    144,
                    255});
            grammar.AddProduction(197, 266, new int[] {
                    263,
                    138,
                    255});
            grammar.AddProduction(198, 267, new int[] {
                    263});
            grammar.AddProduction(199, 267, new int[] {
                    268});
            grammar.AddProduction(200, 267, new int[] {
                    269});
            // 268 and 269 combine a 267 with 141 or 143 and a 263, the next tighter level. 141 and
            // 143 also start the prefix forms 262 and 259. In 263 141 141 263, the first 141 is
            // the binary terminal of rule 201, and the second begins a 262 inside the right-hand
            // 263.
            grammar.AddProduction(201, 268, new int[] {
                    267,
                    141,
                    263});
            grammar.AddProduction(202, 269, new int[] {
                    267,
                    143,
                    263});
            grammar.AddProduction(203, 270, new int[] {
                    267});
            grammar.AddProduction(204, 270, new int[] {
                    271});
            grammar.AddProduction(205, 270, new int[] {
                    272});
            // Unlike the levels around them, 271 and 272 recurse on the right: 267 152 270 puts a
            // whole 270 on the right, so 267 152 267 152 267 groups as 267 152 (267 152 267). 272
            // uses the two-terminal 211 of rule 68 in the same place.
            grammar.AddProduction(206, 271, new int[] {
                    267,
                    152,
                    270});
            grammar.AddProduction(207, 272, new int[] {
                    267,
                    211,
                    270});
            grammar.AddProduction(208, 273, new int[] {
                    270});
            grammar.AddProduction(209, 273, new int[] {
                    278});
            grammar.AddProduction(210, 273, new int[] {
                    275});
            grammar.AddProduction(211, 273, new int[] {
                    279});
            grammar.AddProduction(212, 273, new int[] {
                    276});
            grammar.AddProduction(213, 273, new int[] {
                    277});
            grammar.AddProduction(214, 273, new int[] {
                    274});
            // 273 recurses on the left through six forms. Rules 215 and 218 take a 212 on the
            // right after terminal 16 or 52, while rules 216, 217, 219 and 220 take a 270. So
            // after 16 or 52 the right side is read as a 212, not as a 270. The 154 and 153 of
            // rules 216 and 219 are the same terminals that close and open the pairs of rule 65.
            grammar.AddProduction(215, 274, new int[] {
                    273,
                    16,
                    212});
            grammar.AddProduction(216, 275, new int[] {
                    273,
                    154,
                    270});
            grammar.AddProduction(217, 276, new int[] {
                    273,
                    124,
                    270});
            grammar.AddProduction(218, 277, new int[] {
                    273,
                    52,
                    212});
            grammar.AddProduction(219, 278, new int[] {
                    273,
                    153,
                    270});
            grammar.AddProduction(220, 279, new int[] {
                    273,
                    122,
                    270});
            grammar.AddProduction(221, 280, new int[] {
                    273});
            grammar.AddProduction(222, 280, new int[] {
                    281});
            grammar.AddProduction(223, 280, new int[] {
                    282});
            // 281 and 282 recurse on the right again (273 127 280 and 273 128 280), so chains of
            // 127 or 128 group from the right.
            grammar.AddProduction(224, 281, new int[] {
                    273,
                    127,
                    280});
            grammar.AddProduction(225, 282, new int[] {
                    273,
                    128,
                    280});
            // Rules 226-235 are five left-recursive levels with one terminal each: 146 for 283,
            // 149 for 284, 148 for 285, 145 for 286 and 147 for 287. Each level's right operand is
            // the next tighter level, so 149 binds tighter than 148: 280 149 280 148 280 becomes
            // (280 149 280) 148 280 as a 285.
            grammar.AddProduction(226, 283, new int[] {
                    280});
            grammar.AddProduction(227, 283, new int[] {
                    283,
                    146,
                    280});
            grammar.AddProduction(228, 284, new int[] {
                    283});
            grammar.AddProduction(229, 284, new int[] {
                    284,
                    149,
                    283});
            grammar.AddProduction(230, 285, new int[] {
                    284});
            grammar.AddProduction(231, 285, new int[] {
                    285,
                    148,
                    284});
            grammar.AddProduction(232, 286, new int[] {
                    285});
            grammar.AddProduction(233, 286, new int[] {
                    286,
                    145,
                    285});
            grammar.AddProduction(234, 287, new int[] {
                    286});
            grammar.AddProduction(235, 287, new int[] {
                    287,
                    147,
                    286});
            grammar.AddProduction(236, 288, new int[] {
                    287});
            // 288 recurses on the right with terminal 155, so 287 155 287 155 287 groups as 287
            // 155 (287 155 287). 289 adds an optional tail of 156, a 332, 167 and another 332.
            // Both tail operands are full 332, so they may contain further 289 tails.
            grammar.AddProduction(237, 288, new int[] {
                    287,
                    155,
                    288});
            grammar.AddProduction(238, 289, new int[] {
                    288});
            grammar.AddProduction(239, 289, new int[] {
                    288,
                    156,
                    332,
                    167,
                    332});
            // 290 is terminal 30 followed by a 336, with an optional 297 group in between.
            grammar.AddProduction(240, 290, new int[] {
                    30,
                    336});
            grammar.AddProduction(241, 290, new int[] {
                    30,
                    297,
                    336});
            // 291 has two forms, both ending in 125 and a 301, which is a 332 or a 336 (rules 259,
            // 260). On the left sits a bare 201 (292) or a 294 group: 295 takes only 201 items,
            // 297 takes 212 201 pairs. So 162 201 158 201 163 125 332 matches 295 with rule 251
            // once, while 162 212 201 163 125 332 needs 297.
            grammar.AddProduction(242, 291, new int[] {
                    292});
            grammar.AddProduction(243, 291, new int[] {
                    293});
            grammar.AddProduction(244, 292, new int[] {
                    201,
                    125,
                    301});
            grammar.AddProduction(245, 293, new int[] {
                    294,
                    125,
                    301});
            grammar.AddProduction(246, 294, new int[] {
                    297});
            grammar.AddProduction(247, 294, new int[] {
                    295});
            grammar.AddProduction(248, 295, new int[] {
                    162,
                    163});
            grammar.AddProduction(249, 295, new int[] {
                    162,
                    201,
                    296,
                    163});
            grammar.AddProduction(250, 296, new int[0]);
            grammar.AddProduction(251, 296, new int[] {
                    296,
                    158,
                    201});
            // Each 299 item is a 212 and a 201, optionally preceded by terminal 67 or 60 (300).
            // 297 needs at least one item, and 298 adds further 158 299 pairs, so rule 248 is the
            // only way an empty 162 163 pair fits before 125.
            grammar.AddProduction(252, 297, new int[] {
                    162,
                    299,
                    298,
                    163});
            grammar.AddProduction(253, 298, new int[0]);
            grammar.AddProduction(254, 298, new int[] {
                    298,
                    158,
                    299});
            grammar.AddProduction(255, 299, new int[] {
                    212,
                    201});
            grammar.AddProduction(256, 299, new int[] {
                    300,
                    212,
                    201});
            grammar.AddProduction(257, 300, new int[] {
                    67});
            grammar.AddProduction(258, 300, new int[] {
                    60});
            grammar.AddProduction(259, 301, new int[] {
                    332});
            grammar.AddProduction(260, 301, new int[] {
                    336});
            // 302 starts with a 306 and continues with a 303. 303 is any number of 305 clauses,
            // one 316 clause, and an optional 319. Because 319 is 104 and a 202 followed by
            // another 303 (rule 292), the sequence can repeat: 306 316 104 202 316 uses rule 263
            // with rule 262 inside it.
            grammar.AddProduction(261, 302, new int[] {
                    306,
                    303});
            grammar.AddProduction(262, 303, new int[] {
                    304,
                    316});
            grammar.AddProduction(263, 303, new int[] {
                    304,
                    316,
                    319});
            // 304 collects any number of 305 clauses in any order. 305 may itself be a 306, so
            // another 306 can follow the first before the 316 is reached.
            grammar.AddProduction(264, 304, new int[0]);
            grammar.AddProduction(265, 304, new int[] {
                    304,
                    305});
            grammar.AddProduction(266, 305, new int[] {
                    306});
            grammar.AddProduction(267, 305, new int[] {
                    307});
            grammar.AddProduction(268, 305, new int[] {
                    308});
            grammar.AddProduction(269, 305, new int[] {
                    309});
            grammar.AddProduction(270, 305, new int[] {
                    311});
            // 306, 307 and 308 each lead with their own terminal (101, 106, 119) and end in a 332;
            // 306 may place a 212 between 101 and the 202 (rule 272). All three terminals are also
            // among the 203 terminals (rules 42, 47, 54), so each can stand as a 202 elsewhere.
            grammar.AddProduction(271, 306, new int[] {
                    101,
                    202,
                    48,
                    332});
            grammar.AddProduction(272, 306, new int[] {
                    101,
                    212,
                    202,
                    48,
                    332});
            grammar.AddProduction(273, 307, new int[] {
                    106,
                    202,
                    137,
                    332});
            grammar.AddProduction(274, 308, new int[] {
                    119,
                    332});
            // 309 has an optional 212 after 105 and an optional 310 tail (104 and a 202, rule
            // 279), spelled out as four alternatives. Rule 275 has neither, 276 only the tail, 277
            // only the 212, and 278 both. The fixed middle is 202, 48, 332, 109, 332, 99 and 332
            // in that order.
            grammar.AddProduction(275, 309, new int[] {
                    105,
                    202,
                    48,
                    332,
                    109,
                    332,
                    99,
                    332});
            grammar.AddProduction(276, 309, new int[] {
                    105,
                    202,
                    48,
                    332,
                    109,
                    332,
                    99,
                    332,
                    310});
            grammar.AddProduction(277, 309, new int[] {
                    105,
                    212,
                    202,
                    48,
                    332,
                    109,
                    332,
                    99,
                    332});
            grammar.AddProduction(278, 309, new int[] {
                    105,
                    212,
                    202,
                    48,
                    332,
                    109,
                    332,
                    99,
                    332,
                    310});
            grammar.AddProduction(279, 310, new int[] {
                    104,
                    202});
            // 311 is terminal 110 followed by one or more 313 items separated by 158 (312, rules
            // 281-282). Each item is a 332 alone, a 332 with 95 after it (rules 285, 286), or a
            // 332 with 98 after it (315).
            grammar.AddProduction(280, 311, new int[] {
                    110,
                    312});
            grammar.AddProduction(281, 312, new int[] {
                    313});
            grammar.AddProduction(282, 312, new int[] {
                    312,
                    158,
                    313});
            grammar.AddProduction(283, 313, new int[] {
                    314});
            grammar.AddProduction(284, 313, new int[] {
                    315});
            grammar.AddProduction(285, 314, new int[] {
                    332});
            grammar.AddProduction(286, 314, new int[] {
                    332,
                    95});
            grammar.AddProduction(287, 315, new int[] {
                    332,
                    98});
            // 316 ends a 303 with one of two forms: 115 and a 332 (317), or 103, a 332, 97 and a
            // 332 (318).
            grammar.AddProduction(288, 316, new int[] {
                    317});
            grammar.AddProduction(289, 316, new int[] {
                    318});
            grammar.AddProduction(290, 317, new int[] {
                    115,
                    332});
            grammar.AddProduction(291, 318, new int[] {
                    103,
                    332,
                    97,
                    332});
            grammar.AddProduction(292, 319, new int[] {
                    104,
                    202,
                    303});
            // 320 chooses one of eleven forms, each a 255, one terminal and a 332 (rules 304-314).
            // The right side is a whole 332, and 332 can be a 320 again (rule 316), so chains
            // group from the right. 255 137 255 137 332 is rule 304 with a second rule 304 as its
            // right side.
            grammar.AddProduction(293, 320, new int[] {
                    321});
            grammar.AddProduction(294, 320, new int[] {
                    322});
            grammar.AddProduction(295, 320, new int[] {
                    323});
            grammar.AddProduction(296, 320, new int[] {
                    324});
            grammar.AddProduction(297, 320, new int[] {
                    325});
            grammar.AddProduction(298, 320, new int[] {
                    326});
            grammar.AddProduction(299, 320, new int[] {
                    327});
            grammar.AddProduction(300, 320, new int[] {
                    328});
            grammar.AddProduction(301, 320, new int[] {
                    329});
            grammar.AddProduction(302, 320, new int[] {
                    330});
            grammar.AddProduction(303, 320, new int[] {
                    331});
            grammar.AddProduction(304, 321, new int[] {
                    255,
                    137,
                    332});
            grammar.AddProduction(305, 322, new int[] {
                    255,
                    129,
                    332});
            grammar.AddProduction(306, 323, new int[] {
                    255,
                    130,
                    332});
            grammar.AddProduction(307, 324, new int[] {
                    255,
                    131,
                    332});
            grammar.AddProduction(308, 325, new int[] {
                    255,
                    132,
                    332});
            grammar.AddProduction(309, 326, new int[] {
                    255,
                    133,
                    332});
            grammar.AddProduction(310, 327, new int[] {
                    255,
                    134,
                    332});
            grammar.AddProduction(311, 328, new int[] {
                    255,
                    135,
                    332});
            grammar.AddProduction(312, 329, new int[] {
                    255,
                    136,
                    332});
            grammar.AddProduction(313, 330, new int[] {
                    255,
                    121,
                    332});
            grammar.AddProduction(314, 331, new int[] {
                    255,
                    123,
                    332});
            // 332 is a 333 or a 320, and 333 is the top of the 289 ladder, a 291 or a 302. A 320
            // needs a single 255 before its terminal, so a wider left side must be placed inside a
            // 249 group to stand there.
            grammar.AddProduction(315, 332, new int[] {
                    333});
            grammar.AddProduction(316, 332, new int[] {
                    320});
            grammar.AddProduction(317, 333, new int[] {
                    289});
            grammar.AddProduction(318, 333, new int[] {
                    291});
            grammar.AddProduction(319, 333, new int[] {
                    302});
            // 334 is a 339, a 341 or a 335, and 335 offers thirteen forms (rules 323-335). The
            // forms 336, 351, 364, 380, 389, 390 and 520 lead back to 334 or 335, so these symbols
            // nest to any depth.
            grammar.AddProduction(320, 334, new int[] {
                    339});
            grammar.AddProduction(321, 334, new int[] {
                    341});
            grammar.AddProduction(322, 334, new int[] {
                    335});
            grammar.AddProduction(323, 335, new int[] {
                    336});
            grammar.AddProduction(324, 335, new int[] {
                    338});
            grammar.AddProduction(325, 335, new int[] {
                    347});
            grammar.AddProduction(326, 335, new int[] {
                    351});
            grammar.AddProduction(327, 335, new int[] {
                    364});
            grammar.AddProduction(328, 335, new int[] {
                    372});
            grammar.AddProduction(329, 335, new int[] {
                    380});
            grammar.AddProduction(330, 335, new int[] {
                    387});
            grammar.AddProduction(331, 335, new int[] {
                    388});
            grammar.AddProduction(332, 335, new int[] {
                    389});
            grammar.AddProduction(333, 335, new int[] {
                    390});
            grammar.AddProduction(334, 335, new int[] {
                    392});
            grammar.AddProduction(335, 335, new int[] {
                    520});
            // 336 is any number of 334 between 160 and 161 (337, rules 337-338); an empty 160 161
            // uses rule 337 alone. 338 is a lone 157, so 160 157 157 161 holds two 334 items.
            grammar.AddProduction(336, 336, new int[] {
                    160,
                    337,
                    161});
            grammar.AddProduction(337, 337, new int[0]);
            grammar.AddProduction(338, 337, new int[] {
                    337,
                    334});
            grammar.AddProduction(339, 338, new int[] {
                    157});
            // 339 is a 202, then 340 (only terminal 167), then a 334, so one 334 can carry several
            // such heads. 202 167 202 167 157 is rule 340 twice around a 338.
            grammar.AddProduction(340, 339, new int[] {
                    202,
                    340,
                    334});
            grammar.AddProduction(341, 340, new int[] {
                    167});
            // 341 ends a 343 or a 342 with 157. 342 is 26, a 212 and a 427, where every 429 item
            // must carry 137 and a 332 (rule 539); 343 items may leave that out (rule 348).
            grammar.AddProduction(342, 341, new int[] {
                    343,
                    157});
            grammar.AddProduction(343, 341, new int[] {
                    342,
                    157});
            grammar.AddProduction(344, 342, new int[] {
                    26,
                    212,
                    427});
            // 343 is a 212 followed by one or more 345 items separated by 158. Each item is a 202,
            // optionally with 137 and a 346 value; the value may be a 332, a 477 group or a 537
            // (rules 350-352). 212 202 137 477 158 202 uses rules 349 and 351 for the first item
            // and 348 for the second.
            grammar.AddProduction(345, 343, new int[] {
                    212,
                    345,
                    344});
            grammar.AddProduction(346, 344, new int[0]);
            grammar.AddProduction(347, 344, new int[] {
                    344,
                    158,
                    345});
            grammar.AddProduction(348, 345, new int[] {
                    202});
            grammar.AddProduction(349, 345, new int[] {
                    202,
                    137,
                    346});
            grammar.AddProduction(350, 346, new int[] {
                    332});
            grammar.AddProduction(351, 346, new int[] {
                    477});
            grammar.AddProduction(352, 346, new int[] {
                    537});
            // 347 is one of the eight 348 forms followed by 157. 349 (rules 362-364) joins 348
            // forms with 158 and has no 157 of its own; it is what rules 399 and 401 accept, with
            // the surrounding 157 supplied by 367.
            grammar.AddProduction(353, 347, new int[] {
                    348,
                    157});
            grammar.AddProduction(354, 348, new int[] {
                    241});
            grammar.AddProduction(355, 348, new int[] {
                    245});
            grammar.AddProduction(356, 348, new int[] {
                    234});
            grammar.AddProduction(357, 348, new int[] {
                    320});
            grammar.AddProduction(358, 348, new int[] {
                    250});
            grammar.AddProduction(359, 348, new int[] {
                    251});
            grammar.AddProduction(360, 348, new int[] {
                    261});
            grammar.AddProduction(361, 348, new int[] {
                    260});
            grammar.AddProduction(362, 349, new int[] {
                    348,
                    350});
            grammar.AddProduction(363, 350, new int[0]);
            grammar.AddProduction(364, 350, new int[] {
                    350,
                    158,
                    348});
            // 351 is a 352 or a 356. 353 and 354 share the prefix 46 162 332 163 335, and 354 adds
            // a 355 tail (34 and a 335). When a 353 sits as the inner 335 and a 355 follows, as in
            // 46 162 332 163 46 162 332 163 335 34 335, the 34 tail fits either the inner or the
            // outer 46.
            grammar.AddProduction(365, 351, new int[] {
                    352});
            grammar.AddProduction(366, 351, new int[] {
                    356});
            grammar.AddProduction(367, 352, new int[] {
                    353});
            grammar.AddProduction(368, 352, new int[] {
                    354});
            grammar.AddProduction(369, 353, new int[] {
                    46,
                    162,
                    332,
                    163,
                    335});
            grammar.AddProduction(370, 354, new int[] {
                    46,
                    162,
                    332,
                    163,
                    335,
                    355});
            grammar.AddProduction(371, 355, new int[] {
                    34,
                    335});
            // 356 is 77, a 332 between 162 and 163, and a 357 between 160 and 161. Each 358 in 357
            // is one or more 361 (360) followed by one or more 334 (359). Neither list has an
            // empty alternative, so a 358 needs at least one of each. 361 is 21 with a 332 and 167
            // (362), or 29 and 167 (363).
            grammar.AddProduction(372, 356, new int[] {
                    77,
                    162,
                    332,
                    163,
                    160,
                    357,
                    161});
            grammar.AddProduction(373, 357, new int[0]);
            grammar.AddProduction(374, 357, new int[] {
                    357,
                    358});
            grammar.AddProduction(375, 358, new int[] {
                    360,
                    359});
            grammar.AddProduction(376, 359, new int[] {
                    334});
            grammar.AddProduction(377, 359, new int[] {
                    359,
                    334});
            grammar.AddProduction(378, 360, new int[] {
                    361});
            grammar.AddProduction(379, 360, new int[] {
                    360,
                    361});
            grammar.AddProduction(380, 361, new int[] {
                    362});
            grammar.AddProduction(381, 361, new int[] {
                    363});
            grammar.AddProduction(382, 362, new int[] {
                    21,
                    332,
                    167});
            grammar.AddProduction(383, 363, new int[] {
                    29,
                    167});
            // 364 has four forms: 371, which begins with 92; 365, which is 31, a 335, then 92 with
            // a 332 between 162 and 163 and a closing 157; 367, which begins with 43; and 366,
            // which begins with 44. All four end in a 335 except 365, which ends in 157.
            grammar.AddProduction(384, 364, new int[] {
                    371});
            grammar.AddProduction(385, 364, new int[] {
                    365});
            grammar.AddProduction(386, 364, new int[] {
                    367});
            grammar.AddProduction(387, 364, new int[] {
                    366});
            grammar.AddProduction(388, 365, new int[] {
                    31,
                    335,
                    92,
                    162,
                    332,
                    163,
                    157});
            // 366 puts a 212, a 202, 48 and a 332 between 162 and 163, ahead of a 335. 48 is the
            // same terminal as in rules 271, 275 and 692.
            grammar.AddProduction(389, 366, new int[] {
                    44,
                    162,
                    212,
                    202,
                    48,
                    332,
                    163,
                    335});
            // 367 writes two 157 between 162 and 163, with three optional parts: 368 before the
            // first 157, 369 between them, and 370 after the second. Rules 390-397 are the eight
            // combinations: 390 has none, 391 only 370, 392 only 369, 393 only 368, and 397 all
            // three. 162 157 157 163 is the smallest form.
            grammar.AddProduction(390, 367, new int[] {
                    43,
                    162,
                    157,
                    157,
                    163,
                    335});
            grammar.AddProduction(391, 367, new int[] {
                    43,
                    162,
                    157,
                    157,
                    370,
                    163,
                    335});
            grammar.AddProduction(392, 367, new int[] {
                    43,
                    162,
                    157,
                    369,
                    157,
                    163,
                    335});
            grammar.AddProduction(393, 367, new int[] {
                    43,
                    162,
                    368,
                    157,
                    157,
                    163,
                    335});
            grammar.AddProduction(394, 367, new int[] {
                    43,
                    162,
                    157,
                    369,
                    157,
                    370,
                    163,
                    335});
            grammar.AddProduction(395, 367, new int[] {
                    43,
                    162,
                    368,
                    157,
                    157,
                    370,
                    163,
                    335});
            grammar.AddProduction(396, 367, new int[] {
                    43,
                    162,
                    368,
                    157,
                    369,
                    157,
                    163,
                    335});
            grammar.AddProduction(397, 367, new int[] {
                    43,
                    162,
                    368,
                    157,
                    369,
                    157,
                    370,
                    163,
                    335});
            // 368 may be a 343 or a 349 list, 369 is one 332, and 370 accepts only a 349 list, so
            // a 343 may appear only in the first slot.
            grammar.AddProduction(398, 368, new int[] {
                    343});
            grammar.AddProduction(399, 368, new int[] {
                    349});
            grammar.AddProduction(400, 369, new int[] {
                    332});
            grammar.AddProduction(401, 370, new int[] {
                    349});
            grammar.AddProduction(402, 371, new int[] {
                    92,
                    162,
                    332,
                    163,
                    335});
            // 372 has seven forms, each ending in 157. 45 begins three of them (375-377), told
            // apart by what follows: a 201, 21 and a 332, or 29. 378 and 379 make a 332 optional
            // between their terminal and 157 (rules 415-418).
            grammar.AddProduction(403, 372, new int[] {
                    373});
            grammar.AddProduction(404, 372, new int[] {
                    374});
            grammar.AddProduction(405, 372, new int[] {
                    375});
            grammar.AddProduction(406, 372, new int[] {
                    376});
            grammar.AddProduction(407, 372, new int[] {
                    377});
            grammar.AddProduction(408, 372, new int[] {
                    378});
            grammar.AddProduction(409, 372, new int[] {
                    379});
            grammar.AddProduction(410, 373, new int[] {
                    19,
                    157});
            grammar.AddProduction(411, 374, new int[] {
                    27,
                    157});
            grammar.AddProduction(412, 375, new int[] {
                    45,
                    201,
                    157});
            grammar.AddProduction(413, 376, new int[] {
                    45,
                    21,
                    332,
                    157});
            grammar.AddProduction(414, 377, new int[] {
                    45,
                    29,
                    157});
            grammar.AddProduction(415, 378, new int[] {
                    68,
                    157});
            grammar.AddProduction(416, 378, new int[] {
                    68,
                    332,
                    157});
            grammar.AddProduction(417, 379, new int[] {
                    79,
                    157});
            grammar.AddProduction(418, 379, new int[] {
                    79,
                    332,
                    157});
            // 380 is 81 and a 336 followed by a 386 (40 and a 336), a 381, or a 381 and then a
            // 386; a 336 with nothing after it does not fit. 381 is one or more 384 and at most
            // one 383, which must come last: 384 384 383 is rule 424 with rule 426 applied once.
            grammar.AddProduction(419, 380, new int[] {
                    81,
                    336,
                    386});
            grammar.AddProduction(420, 380, new int[] {
                    81,
                    336,
                    381});
            grammar.AddProduction(421, 380, new int[] {
                    81,
                    336,
                    381,
                    386});
            grammar.AddProduction(422, 381, new int[] {
                    383});
            grammar.AddProduction(423, 381, new int[] {
                    382});
            grammar.AddProduction(424, 381, new int[] {
                    382,
                    383});
            grammar.AddProduction(425, 382, new int[] {
                    384});
            grammar.AddProduction(426, 382, new int[] {
                    382,
                    384});
            // 383 and 384 both start with 22 and end with a 336. Only 384 has a 385 between them,
            // which holds a 204 and an optional 202 between 162 and 163.
            grammar.AddProduction(427, 383, new int[] {
                    22,
                    336});
            grammar.AddProduction(428, 384, new int[] {
                    22,
                    385,
                    336});
            grammar.AddProduction(429, 385, new int[] {
                    162,
                    204,
                    163});
            grammar.AddProduction(430, 385, new int[] {
                    162,
                    204,
                    202,
                    163});
            grammar.AddProduction(431, 386, new int[] {
                    40,
                    336});
            grammar.AddProduction(432, 387, new int[] {
                    24,
                    336});
            grammar.AddProduction(433, 388, new int[] {
                    85,
                    336});
            grammar.AddProduction(434, 389, new int[] {
                    53,
                    162,
                    332,
                    163,
                    335});
            // 390 is 88 followed by a 391 between 162 and 163 and a 335, where 391 is a 343 or a
            // 332. 88 also starts rules 450 and 451, but there no 162 follows, so the next symbol
            // decides.
            grammar.AddProduction(435, 390, new int[] {
                    88,
                    162,
                    391,
                    163,
                    335});
            grammar.AddProduction(436, 391, new int[] {
                    343});
            grammar.AddProduction(437, 391, new int[] {
                    332});
            // 392 is terminal 120 followed by 68, a 332 and 157 (394), or by 19 and 157 (393). 68
            // and 19 also begin rules 415 and 410 on their own.
            grammar.AddProduction(438, 392, new int[] {
                    394});
            grammar.AddProduction(439, 392, new int[] {
                    393});
            grammar.AddProduction(440, 393, new int[] {
                    120,
                    19,
                    157});
            grammar.AddProduction(441, 394, new int[] {
                    120,
                    68,
                    332,
                    157});
            // 395, the item of the first list in rule 0, is 38, 94, a 202 and 157. 38 is also a
            // 408 terminal (rule 475) and 94 a 203 terminal (rule 37).
            grammar.AddProduction(442, 395, new int[] {
                    38,
                    94,
                    202,
                    157});
            // 396 is 55, a 398 and a 397 body, with an optional trailing 157. 398 is one or more
            // 201 joined by 159 (rules 446-447). 397 repeats the lists of rule 0 between 160 and
            // 161 except 183, so 504 groups fit only at the outermost level. 184 holds 402 items
            // and 402 can be a 396 (rule 452), so 396 nests inside itself.
            grammar.AddProduction(443, 396, new int[] {
                    55,
                    398,
                    397});
            grammar.AddProduction(444, 396, new int[] {
                    55,
                    398,
                    397,
                    157});
            grammar.AddProduction(445, 397, new int[] {
                    160,
                    185,
                    187,
                    184,
                    161});
            grammar.AddProduction(446, 398, new int[] {
                    201});
            grammar.AddProduction(447, 398, new int[] {
                    398,
                    159,
                    201});
            // 399 is 88 and a 204 chain with 157, optionally with a 233 (201 then 137) between 88
            // and the chain (400).
            grammar.AddProduction(448, 399, new int[] {
                    400});
            grammar.AddProduction(449, 399, new int[] {
                    401});
            grammar.AddProduction(450, 400, new int[] {
                    88,
                    233,
                    204,
                    157});
            grammar.AddProduction(451, 401, new int[] {
                    88,
                    204,
                    157});
            grammar.AddProduction(452, 402, new int[] {
                    396});
            grammar.AddProduction(453, 402, new int[] {
                    403});
            // 403 has five forms, and 402 adds 396 as a sixth wherever 402 is used. 403 also
            // appears in 423 and 473 (rules 529, 659), so these forms nest inside the bodies of
            // 419 and 470.
            grammar.AddProduction(454, 403, new int[] {
                    419});
            grammar.AddProduction(455, 403, new int[] {
                    470});
            grammar.AddProduction(456, 403, new int[] {
                    480});
            grammar.AddProduction(457, 403, new int[] {
                    497});
            grammar.AddProduction(458, 403, new int[] {
                    503});
            // 404 is 167 followed by one or more 212 separated by 158.
            grammar.AddProduction(459, 404, new int[] {
                    167,
                    212,
                    405});
            grammar.AddProduction(460, 405, new int[0]);
            grammar.AddProduction(461, 405, new int[] {
                    405,
                    158,
                    212});
            // 406 passes through to 407, any number of 408 terminals; 408 offers fourteen. The
            // list puts no limit on order or repetition, so 56 56 is accepted as a 407 by applying
            // rule 464 twice.
            grammar.AddProduction(462, 406, new int[] {
                    407});
            grammar.AddProduction(463, 407, new int[0]);
            grammar.AddProduction(464, 407, new int[] {
                    407,
                    408});
            grammar.AddProduction(465, 408, new int[] {
                    56});
            grammar.AddProduction(466, 408, new int[] {
                    65});
            grammar.AddProduction(467, 408, new int[] {
                    64});
            grammar.AddProduction(468, 408, new int[] {
                    51});
            grammar.AddProduction(469, 408, new int[] {
                    63});
            grammar.AddProduction(470, 408, new int[] {
                    74});
            grammar.AddProduction(471, 408, new int[] {
                    89});
            grammar.AddProduction(472, 408, new int[] {
                    70});
            grammar.AddProduction(473, 408, new int[] {
                    61});
            grammar.AddProduction(474, 408, new int[] {
                    15});
            grammar.AddProduction(475, 408, new int[] {
                    38});
            grammar.AddProduction(476, 408, new int[] {
                    66});
            grammar.AddProduction(477, 408, new int[] {
                    91});
            grammar.AddProduction(478, 408, new int[] {
                    86});
            // 409 is one or more 411 items between 153 and 154, separated by 158, and each item is
            // a 507 prefix and a 202. 481 (rule 687) has the same shape with 483 items, which may
            // add 48 or 60 before a 201.
            grammar.AddProduction(479, 409, new int[] {
                    153,
                    411,
                    410,
                    154});
            grammar.AddProduction(480, 410, new int[0]);
            grammar.AddProduction(481, 410, new int[] {
                    410,
                    158,
                    411});
            grammar.AddProduction(482, 411, new int[] {
                    507,
                    202});
            // 412 is 119, a 201, 167 and a 413. 413 accepts 414, 416 and 418 in that order, each
            // at most once and at least one of them: rules 484-490 are the seven non-empty
            // combinations. So 416 158 414 does not fit, while 414 158 418 is rule 488.
            grammar.AddProduction(483, 412, new int[] {
                    119,
                    201,
                    167,
                    413});
            grammar.AddProduction(484, 413, new int[] {
                    414});
            grammar.AddProduction(485, 413, new int[] {
                    416});
            grammar.AddProduction(486, 413, new int[] {
                    418});
            grammar.AddProduction(487, 413, new int[] {
                    414,
                    158,
                    416});
            grammar.AddProduction(488, 413, new int[] {
                    414,
                    158,
                    418});
            grammar.AddProduction(489, 413, new int[] {
                    416,
                    158,
                    418});
            grammar.AddProduction(490, 413, new int[] {
                    414,
                    158,
                    416,
                    158,
                    418});
            // 414 is 76 or, through 415, 25; 416 is one or more 204 chains separated by 158; 418
            // is 56 with an empty 162 163 pair.
            grammar.AddProduction(491, 414, new int[] {
                    76});
            grammar.AddProduction(492, 414, new int[] {
                    415});
            grammar.AddProduction(493, 415, new int[] {
                    25});
            grammar.AddProduction(494, 416, new int[] {
                    204,
                    417});
            grammar.AddProduction(495, 417, new int[0]);
            grammar.AddProduction(496, 417, new int[] {
                    417,
                    158,
                    204});
            grammar.AddProduction(497, 418, new int[] {
                    56,
                    162,
                    163});
            // 419 is 507, 406, 25, a 202, any number of 412 (420) and a 421 body, with four
            // optional parts: 112 before 25, a 409 after the 202, a 404 after the 409, and 157 at
            // the end. Rules 498-513 are the sixteen combinations; for example, 509 has 409, 404
            // and 157 but no 112. A 404 written before a 409 fits none of them.
            grammar.AddProduction(498, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    420,
                    421});
            grammar.AddProduction(499, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    420,
                    421,
                    157});
            grammar.AddProduction(500, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    404,
                    420,
                    421});
            grammar.AddProduction(501, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    409,
                    420,
                    421});
            grammar.AddProduction(502, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    420,
                    421});
            grammar.AddProduction(503, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    404,
                    420,
                    421,
                    157});
            grammar.AddProduction(504, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    409,
                    420,
                    421,
                    157});
            grammar.AddProduction(505, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    420,
                    421,
                    157});
            grammar.AddProduction(506, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    409,
                    404,
                    420,
                    421});
            grammar.AddProduction(507, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    404,
                    420,
                    421});
            grammar.AddProduction(508, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    409,
                    420,
                    421});
            grammar.AddProduction(509, 419, new int[] {
                    507,
                    406,
                    25,
                    202,
                    409,
                    404,
                    420,
                    421,
                    157});
            grammar.AddProduction(510, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    404,
                    420,
                    421,
                    157});
            grammar.AddProduction(511, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    409,
                    420,
                    421,
                    157});
            grammar.AddProduction(512, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    409,
                    404,
                    420,
                    421});
            grammar.AddProduction(513, 419, new int[] {
                    507,
                    406,
                    112,
                    25,
                    202,
                    409,
                    404,
                    420,
                    421,
                    157});
            // 420 is any number of 412 items. It follows the optional 404 in the 419, 470 and 480
            // forms and ends the 436, 489 and 503 headers.
            grammar.AddProduction(514, 420, new int[0]);
            grammar.AddProduction(515, 420, new int[] {
                    420,
                    412});
            // 421 holds any number of 423 members between 160 and 161. 423 offers eleven forms;
            // the 473 list (rules 650-660) differs only in offering 533 where 423 offers 469.
            grammar.AddProduction(516, 421, new int[] {
                    160,
                    422,
                    161});
            grammar.AddProduction(517, 422, new int[0]);
            grammar.AddProduction(518, 422, new int[] {
                    422,
                    423});
            grammar.AddProduction(519, 423, new int[] {
                    425});
            grammar.AddProduction(520, 423, new int[] {
                    426});
            grammar.AddProduction(521, 423, new int[] {
                    430});
            grammar.AddProduction(522, 423, new int[] {
                    435});
            grammar.AddProduction(523, 423, new int[] {
                    446});
            grammar.AddProduction(524, 423, new int[] {
                    451});
            grammar.AddProduction(525, 423, new int[] {
                    458});
            grammar.AddProduction(526, 423, new int[] {
                    460});
            grammar.AddProduction(527, 423, new int[] {
                    464});
            grammar.AddProduction(528, 423, new int[] {
                    469});
            grammar.AddProduction(529, 423, new int[] {
                    403});
            // 424 ends a member with either 157 alone or a 336 body. The forms that use it (435,
            // 449, 450, 460, 464, 469) accept both.
            grammar.AddProduction(530, 424, new int[] {
                    157});
            grammar.AddProduction(531, 424, new int[] {
                    336});
            grammar.AddProduction(532, 425, new int[] {
                    507,
                    406,
                    212});
            grammar.AddProduction(533, 425, new int[] {
                    507,
                    406,
                    26,
                    212});
            grammar.AddProduction(534, 425, new int[] {
                    507,
                    406,
                    112,
                    212});
            // 426 is 26, a 212 and a 427 list ended by 157. Every 429 item needs 137 and a 332,
            // unlike the 433 items below.
            grammar.AddProduction(535, 426, new int[] {
                    507,
                    406,
                    26,
                    212,
                    427,
                    157});
            grammar.AddProduction(536, 427, new int[] {
                    429,
                    428});
            grammar.AddProduction(537, 428, new int[0]);
            grammar.AddProduction(538, 428, new int[] {
                    428,
                    158,
                    429});
            grammar.AddProduction(539, 429, new int[] {
                    202,
                    137,
                    332});
            // 430 is a 212 followed by a 431 list and 157. Each 433 item is a 202 with an optional
            // 137 and 434 value, and 434 is a 332 or a 477 group (rules 546, 547). 202 158 202 137
            // 332 is rule 543 once, with rule 544 for the first item and rule 545 for the second.
            grammar.AddProduction(540, 430, new int[] {
                    507,
                    406,
                    212,
                    431,
                    157});
            grammar.AddProduction(541, 431, new int[] {
                    433,
                    432});
            grammar.AddProduction(542, 432, new int[0]);
            grammar.AddProduction(543, 432, new int[] {
                    432,
                    158,
                    433});
            grammar.AddProduction(544, 433, new int[] {
                    202});
            grammar.AddProduction(545, 433, new int[] {
                    202,
                    137,
                    434});
            grammar.AddProduction(546, 434, new int[] {
                    332});
            grammar.AddProduction(547, 434, new int[] {
                    477});
            // 435 is a 436 header followed by a 424. The header has an optional 112 before the 212
            // and an optional 409 after the 438, spelled out as rules 549-552. It always holds a
            // 437 group and ends with a 420 list.
            grammar.AddProduction(548, 435, new int[] {
                    436,
                    424});
            grammar.AddProduction(549, 436, new int[] {
                    507,
                    406,
                    212,
                    438,
                    437,
                    420});
            grammar.AddProduction(550, 436, new int[] {
                    507,
                    406,
                    212,
                    438,
                    409,
                    437,
                    420});
            grammar.AddProduction(551, 436, new int[] {
                    507,
                    406,
                    112,
                    212,
                    438,
                    437,
                    420});
            grammar.AddProduction(552, 436, new int[] {
                    507,
                    406,
                    112,
                    212,
                    438,
                    409,
                    437,
                    420});
            // 437 is an empty 162 163 pair or a 440 list between them. 438 is a 202, or a 439 (204
            // then 159) followed by a 202. In 201 159 201 159 202, the 439 takes the 204 chain 201
            // 159 201 together with its 159, and the final part is the 202.
            grammar.AddProduction(553, 437, new int[] {
                    162,
                    163});
            grammar.AddProduction(554, 437, new int[] {
                    162,
                    440,
                    163});
            grammar.AddProduction(555, 438, new int[] {
                    202});
            grammar.AddProduction(556, 438, new int[] {
                    439,
                    202});
            grammar.AddProduction(557, 439, new int[] {
                    204,
                    159});
            // 440 is a lone 445, a list of 442 items separated by 158, or such a list followed by
            // 158 and a 445. A 445 therefore appears at most once and only last.
            grammar.AddProduction(558, 440, new int[] {
                    445});
            grammar.AddProduction(559, 440, new int[] {
                    442,
                    441});
            grammar.AddProduction(560, 440, new int[] {
                    442,
                    441,
                    158,
                    445});
            grammar.AddProduction(561, 441, new int[0]);
            grammar.AddProduction(562, 441, new int[] {
                    441,
                    158,
                    442});
            // 442 is 507, a 212 and a 202, with an optional 444 (67, 60 or 78) before the 212 and
            // an optional 443 (137 and a 332) at the end; rules 563-566 are the four combinations.
            // 445 is 507, 62, a 474 and a 202.
            grammar.AddProduction(563, 442, new int[] {
                    507,
                    212,
                    202});
            grammar.AddProduction(564, 442, new int[] {
                    507,
                    212,
                    202,
                    443});
            grammar.AddProduction(565, 442, new int[] {
                    507,
                    444,
                    212,
                    202});
            grammar.AddProduction(566, 442, new int[] {
                    507,
                    444,
                    212,
                    202,
                    443});
            grammar.AddProduction(567, 443, new int[] {
                    137,
                    332});
            grammar.AddProduction(568, 444, new int[] {
                    67});
            grammar.AddProduction(569, 444, new int[] {
                    60});
            grammar.AddProduction(570, 444, new int[] {
                    78});
            grammar.AddProduction(571, 445, new int[] {
                    507,
                    62,
                    474,
                    202});
            // 446 is 507, 406, a 212 and a 438 followed by a 447 body. Through the two
            // left-recursive rules 575 and 576, 448 takes 449 and 450 items in any order and any
            // number. Each item is 507, 406, terminal 102 or 116, and a 424.
            grammar.AddProduction(572, 446, new int[] {
                    507,
                    406,
                    212,
                    438,
                    447});
            grammar.AddProduction(573, 447, new int[] {
                    160,
                    448,
                    161});
            grammar.AddProduction(574, 448, new int[0]);
            grammar.AddProduction(575, 448, new int[] {
                    448,
                    449});
            grammar.AddProduction(576, 448, new int[] {
                    448,
                    450});
            grammar.AddProduction(577, 449, new int[] {
                    507,
                    406,
                    102,
                    424});
            grammar.AddProduction(578, 450, new int[] {
                    507,
                    406,
                    116,
                    424});
            // 451 has two forms after 507 406 36 and a 212: a 431 list ended by 157 (452), or a
            // 438 and a 454 body (453). 454 holds 456 and 457 items in any order and number, each
            // being 507, terminal 93 or 114, and a 336.
            grammar.AddProduction(579, 451, new int[] {
                    452});
            grammar.AddProduction(580, 451, new int[] {
                    453});
            grammar.AddProduction(581, 452, new int[] {
                    507,
                    406,
                    36,
                    212,
                    431,
                    157});
            grammar.AddProduction(582, 453, new int[] {
                    507,
                    406,
                    36,
                    212,
                    438,
                    454});
            grammar.AddProduction(583, 454, new int[] {
                    160,
                    455,
                    161});
            grammar.AddProduction(584, 455, new int[0]);
            grammar.AddProduction(585, 455, new int[] {
                    455,
                    456});
            grammar.AddProduction(586, 455, new int[] {
                    455,
                    457});
            grammar.AddProduction(587, 456, new int[] {
                    507,
                    93,
                    336});
            grammar.AddProduction(588, 457, new int[] {
                    507,
                    114,
                    336});
            // 458 is 507, 406, a 212, an optional 439, terminal 78, a 459 group and a 447 body.
            // 459 puts a 440 list between 164 and 165. Unlike 437 it has no empty alternative, so
            // 164 165 does not fit.
            grammar.AddProduction(589, 458, new int[] {
                    507,
                    406,
                    212,
                    78,
                    459,
                    447});
            grammar.AddProduction(590, 458, new int[] {
                    507,
                    406,
                    212,
                    439,
                    78,
                    459,
                    447});
            grammar.AddProduction(591, 459, new int[] {
                    164,
                    440,
                    165});
            // 460 is 507 406, then a 461 or a 463, then a 424. 461 is a 212, 59, one 462 terminal
            // and a 437 group; 463 starts with 47 or 37 and continues with 59, a 212 and a 437.
            grammar.AddProduction(592, 460, new int[] {
                    507,
                    406,
                    461,
                    424});
            grammar.AddProduction(593, 460, new int[] {
                    507,
                    406,
                    463,
                    424});
            grammar.AddProduction(594, 461, new int[] {
                    212,
                    59,
                    462,
                    437});
            // 462 lists twenty-two alternatives, all terminals except 211 from rule 68. Apart from
            // 80 and 39, which are the only terminals of 198 and 192, each also appears in a
            // prefix form (rules 184-190) or a binary level (rules 195-225).
            grammar.AddProduction(595, 462, new int[] {
                    141});
            grammar.AddProduction(596, 462, new int[] {
                    143});
            grammar.AddProduction(597, 462, new int[] {
                    150});
            grammar.AddProduction(598, 462, new int[] {
                    151});
            grammar.AddProduction(599, 462, new int[] {
                    140});
            grammar.AddProduction(600, 462, new int[] {
                    142});
            grammar.AddProduction(601, 462, new int[] {
                    80});
            grammar.AddProduction(602, 462, new int[] {
                    39});
            grammar.AddProduction(603, 462, new int[] {
                    138});
            grammar.AddProduction(604, 462, new int[] {
                    139});
            grammar.AddProduction(605, 462, new int[] {
                    144});
            grammar.AddProduction(606, 462, new int[] {
                    146});
            grammar.AddProduction(607, 462, new int[] {
                    148});
            grammar.AddProduction(608, 462, new int[] {
                    149});
            grammar.AddProduction(609, 462, new int[] {
                    152});
            grammar.AddProduction(610, 462, new int[] {
                    127});
            grammar.AddProduction(611, 462, new int[] {
                    128});
            grammar.AddProduction(612, 462, new int[] {
                    154});
            grammar.AddProduction(613, 462, new int[] {
                    153});
            grammar.AddProduction(614, 462, new int[] {
                    124});
            grammar.AddProduction(615, 462, new int[] {
                    122});
            grammar.AddProduction(616, 462, new int[] {
                    211});
            grammar.AddProduction(617, 463, new int[] {
                    47,
                    59,
                    212,
                    437});
            grammar.AddProduction(618, 463, new int[] {
                    37,
                    59,
                    212,
                    437});
            // 464 is 507 406, a 202 with a 437 group, an optional 466, and a 424. 466 is 167
            // followed by 17 or 78 and a 221 group. 17 and 78 are also the only terminals of 236
            // and 252 (rules 146, 171).
            grammar.AddProduction(619, 464, new int[] {
                    507,
                    406,
                    465,
                    424});
            grammar.AddProduction(620, 465, new int[] {
                    202,
                    437});
            grammar.AddProduction(621, 465, new int[] {
                    202,
                    437,
                    466});
            grammar.AddProduction(622, 466, new int[] {
                    467});
            grammar.AddProduction(623, 466, new int[] {
                    468});
            grammar.AddProduction(624, 467, new int[] {
                    167,
                    17,
                    221});
            grammar.AddProduction(625, 468, new int[] {
                    167,
                    78,
                    221});
            // 469 has no 406 list; instead rules 626-630 allow terminal 38, terminal 86, neither,
            // or both in either order before 151. Each form then has a 202, an empty 162 163 pair
            // and a 424, so 507 86 38 151 202 162 163 157 is rule 630.
            grammar.AddProduction(626, 469, new int[] {
                    507,
                    151,
                    202,
                    162,
                    163,
                    424});
            grammar.AddProduction(627, 469, new int[] {
                    507,
                    38,
                    151,
                    202,
                    162,
                    163,
                    424});
            grammar.AddProduction(628, 469, new int[] {
                    507,
                    86,
                    151,
                    202,
                    162,
                    163,
                    424});
            grammar.AddProduction(629, 469, new int[] {
                    507,
                    38,
                    86,
                    151,
                    202,
                    162,
                    163,
                    424});
            grammar.AddProduction(630, 469, new int[] {
                    507,
                    86,
                    38,
                    151,
                    202,
                    162,
                    163,
                    424});
            // 470 repeats the sixteen combinations of 419 (rules 631-646) with 76 in place of 25
            // and a 471 body in place of 421. The optional 112, 409, 404 and trailing 157 keep the
            // same fixed order.
            grammar.AddProduction(631, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    420,
                    471});
            grammar.AddProduction(632, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    420,
                    471,
                    157});
            grammar.AddProduction(633, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    404,
                    420,
                    471});
            grammar.AddProduction(634, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    409,
                    420,
                    471});
            grammar.AddProduction(635, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    420,
                    471});
            grammar.AddProduction(636, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    404,
                    420,
                    471,
                    157});
            grammar.AddProduction(637, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    409,
                    420,
                    471,
                    157});
            grammar.AddProduction(638, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    420,
                    471,
                    157});
            grammar.AddProduction(639, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    409,
                    404,
                    420,
                    471});
            grammar.AddProduction(640, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    404,
                    420,
                    471});
            grammar.AddProduction(641, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    409,
                    420,
                    471});
            grammar.AddProduction(642, 470, new int[] {
                    507,
                    406,
                    76,
                    202,
                    409,
                    404,
                    420,
                    471,
                    157});
            grammar.AddProduction(643, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    404,
                    420,
                    471,
                    157});
            grammar.AddProduction(644, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    409,
                    420,
                    471,
                    157});
            grammar.AddProduction(645, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    409,
                    404,
                    420,
                    471});
            grammar.AddProduction(646, 470, new int[] {
                    507,
                    406,
                    112,
                    76,
                    202,
                    409,
                    404,
                    420,
                    471,
                    157});
            // 471 holds any number of 473 members between 160 and 161.
            grammar.AddProduction(647, 471, new int[] {
                    160,
                    472,
                    161});
            grammar.AddProduction(648, 472, new int[0]);
            grammar.AddProduction(649, 472, new int[] {
                    472,
                    473});
            grammar.AddProduction(650, 473, new int[] {
                    425});
            grammar.AddProduction(651, 473, new int[] {
                    426});
            grammar.AddProduction(652, 473, new int[] {
                    430});
            grammar.AddProduction(653, 473, new int[] {
                    435});
            grammar.AddProduction(654, 473, new int[] {
                    446});
            grammar.AddProduction(655, 473, new int[] {
                    451});
            grammar.AddProduction(656, 473, new int[] {
                    458});
            grammar.AddProduction(657, 473, new int[] {
                    460});
            grammar.AddProduction(658, 473, new int[] {
                    464});
            grammar.AddProduction(659, 473, new int[] {
                    403});
            grammar.AddProduction(660, 473, new int[] {
                    533});
            // 474 is a 213 with one or more 476 groups, and each 476 is 164, any number of 158,
            // and 165. So 213 164 165 164 158 165 is rule 663 over rule 662, with the second group
            // using rule 67 once.
            grammar.AddProduction(661, 474, new int[] {
                    213,
                    475});
            grammar.AddProduction(662, 475, new int[] {
                    476});
            grammar.AddProduction(663, 475, new int[] {
                    475,
                    476});
            grammar.AddProduction(664, 476, new int[] {
                    164,
                    210,
                    165});
            // 477 passes through to 478, which has the three-way shape of rule 129 with 434 items.
            // Because 434 can be a 477 (rule 547), groups nest: 160 160 161 158 332 161 is rule
            // 667 whose first item is the empty group of rule 666.
            grammar.AddProduction(665, 477, new int[] {
                    478});
            grammar.AddProduction(666, 478, new int[] {
                    160,
                    161});
            grammar.AddProduction(667, 478, new int[] {
                    160,
                    434,
                    479,
                    161});
            grammar.AddProduction(668, 478, new int[] {
                    160,
                    434,
                    479,
                    158,
                    161});
            grammar.AddProduction(669, 479, new int[0]);
            grammar.AddProduction(670, 479, new int[] {
                    479,
                    158,
                    434});
            // 480 follows the pattern of 419 with 50 as its terminal, a 485 body, and 481 in place
            // of 409. Rules 671-686 cover the sixteen combinations of 112, 481, 404 and the
            // trailing 157.
            grammar.AddProduction(671, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    420,
                    485});
            grammar.AddProduction(672, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    420,
                    485,
                    157});
            grammar.AddProduction(673, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    404,
                    420,
                    485});
            grammar.AddProduction(674, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    481,
                    420,
                    485});
            grammar.AddProduction(675, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    420,
                    485});
            grammar.AddProduction(676, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    404,
                    420,
                    485,
                    157});
            grammar.AddProduction(677, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    481,
                    420,
                    485,
                    157});
            grammar.AddProduction(678, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    420,
                    485,
                    157});
            grammar.AddProduction(679, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    481,
                    404,
                    420,
                    485});
            grammar.AddProduction(680, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    404,
                    420,
                    485});
            grammar.AddProduction(681, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    481,
                    420,
                    485});
            grammar.AddProduction(682, 480, new int[] {
                    507,
                    406,
                    50,
                    202,
                    481,
                    404,
                    420,
                    485,
                    157});
            grammar.AddProduction(683, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    404,
                    420,
                    485,
                    157});
            grammar.AddProduction(684, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    481,
                    420,
                    485,
                    157});
            grammar.AddProduction(685, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    481,
                    404,
                    420,
                    485});
            grammar.AddProduction(686, 480, new int[] {
                    507,
                    406,
                    112,
                    50,
                    202,
                    481,
                    404,
                    420,
                    485,
                    157});
            grammar.AddProduction(687, 481, new int[] {
                    153,
                    483,
                    482,
                    154});
            grammar.AddProduction(688, 482, new int[0]);
            grammar.AddProduction(689, 482, new int[] {
                    482,
                    158,
                    483});
            grammar.AddProduction(690, 483, new int[] {
                    507,
                    201});
            grammar.AddProduction(691, 483, new int[] {
                    507,
                    484,
                    201});
            grammar.AddProduction(692, 484, new int[] {
                    48});
            grammar.AddProduction(693, 484, new int[] {
                    60});
            // 485 holds any number of 487 members drawn from five forms: 488, 489, 490, 495 and
            // 496. None of these forms ends in a 424 or a 336 body; 489 and 495 end in 157, and
            // 490 and 496 end in a 491 group.
            grammar.AddProduction(694, 485, new int[] {
                    160,
                    486,
                    161});
            grammar.AddProduction(695, 486, new int[0]);
            grammar.AddProduction(696, 486, new int[] {
                    486,
                    487});
            grammar.AddProduction(697, 487, new int[] {
                    488});
            grammar.AddProduction(698, 487, new int[] {
                    489});
            grammar.AddProduction(699, 487, new int[] {
                    490});
            grammar.AddProduction(700, 487, new int[] {
                    495});
            grammar.AddProduction(701, 487, new int[] {
                    496});
            grammar.AddProduction(702, 488, new int[] {
                    507,
                    406,
                    212});
            grammar.AddProduction(703, 489, new int[] {
                    507,
                    406,
                    212,
                    202,
                    437,
                    420,
                    157});
            grammar.AddProduction(704, 489, new int[] {
                    507,
                    406,
                    212,
                    202,
                    409,
                    437,
                    420,
                    157});
            grammar.AddProduction(705, 490, new int[] {
                    507,
                    406,
                    212,
                    202,
                    491});
            // 491 holds any number of 493 and 494 items in any order. Each is 507, terminal 102 or
            // 116, and 157, without the 406 list and the 424 of rules 577-578.
            grammar.AddProduction(706, 491, new int[] {
                    160,
                    492,
                    161});
            grammar.AddProduction(707, 492, new int[0]);
            grammar.AddProduction(708, 492, new int[] {
                    492,
                    493});
            grammar.AddProduction(709, 492, new int[] {
                    492,
                    494});
            grammar.AddProduction(710, 493, new int[] {
                    507,
                    102,
                    157});
            grammar.AddProduction(711, 494, new int[] {
                    507,
                    116,
                    157});
            grammar.AddProduction(712, 495, new int[] {
                    507,
                    406,
                    36,
                    212,
                    202,
                    157});
            grammar.AddProduction(713, 496, new int[] {
                    507,
                    406,
                    212,
                    78,
                    459,
                    491});
            // 497 is 507 406 35, a 202, an optional 498 and a 499 body, with an optional trailing
            // 157 (rules 714-717). 498 is 167 and one terminal of 215, so a 214 terminal outside
            // 215, such as 42, does not fit after 167 here.
            grammar.AddProduction(714, 497, new int[] {
                    507,
                    406,
                    35,
                    202,
                    499});
            grammar.AddProduction(715, 497, new int[] {
                    507,
                    406,
                    35,
                    202,
                    499,
                    157});
            grammar.AddProduction(716, 497, new int[] {
                    507,
                    406,
                    35,
                    202,
                    498,
                    499});
            grammar.AddProduction(717, 497, new int[] {
                    507,
                    406,
                    35,
                    202,
                    498,
                    499,
                    157});
            grammar.AddProduction(718, 498, new int[] {
                    167,
                    215});
            // 499 has the three-way shape of rule 129 with 502 items. Each 502 is 507 and a 202,
            // optionally followed by 137 and a 332.
            grammar.AddProduction(719, 499, new int[] {
                    160,
                    161});
            grammar.AddProduction(720, 499, new int[] {
                    160,
                    500,
                    161});
            grammar.AddProduction(721, 499, new int[] {
                    160,
                    500,
                    158,
                    161});
            grammar.AddProduction(722, 500, new int[] {
                    502,
                    501});
            grammar.AddProduction(723, 501, new int[0]);
            grammar.AddProduction(724, 501, new int[] {
                    501,
                    158,
                    502});
            grammar.AddProduction(725, 502, new int[] {
                    507,
                    202});
            grammar.AddProduction(726, 502, new int[] {
                    507,
                    202,
                    137,
                    332});
            // 503 is 507 406 30, a 212, a 202, an optional 481, a 437 group, a 420 list and 157;
            // it has no body of its own.
            grammar.AddProduction(727, 503, new int[] {
                    507,
                    406,
                    30,
                    212,
                    202,
                    437,
                    420,
                    157});
            grammar.AddProduction(728, 503, new int[] {
                    507,
                    406,
                    30,
                    212,
                    202,
                    481,
                    437,
                    420,
                    157});
            // 504, the group of the 183 list in rule 0, is 164, a 505 (506 then 167) and a 512
            // list, with an optional 158 before 165; 506 is 96 or 108. The 509 groups of 508
            // (rules 737-740) take the same shape, but make the prefix optional and draw it from
            // the seven terminals of 511.
            grammar.AddProduction(729, 504, new int[] {
                    164,
                    505,
                    512,
                    165});
            grammar.AddProduction(730, 504, new int[] {
                    164,
                    505,
                    512,
                    158,
                    165});
            grammar.AddProduction(731, 505, new int[] {
                    506,
                    167});
            grammar.AddProduction(732, 506, new int[] {
                    96});
            grammar.AddProduction(733, 506, new int[] {
                    108});
            // 507 is any number of 509 groups, each added by rule 736. It opens dozens of rules
            // from 411 to 534, so each of those forms may carry zero, one or several groups.
            grammar.AddProduction(734, 507, new int[] {
                    508});
            grammar.AddProduction(735, 508, new int[0]);
            grammar.AddProduction(736, 508, new int[] {
                    508,
                    509});
            grammar.AddProduction(737, 509, new int[] {
                    164,
                    512,
                    165});
            grammar.AddProduction(738, 509, new int[] {
                    164,
                    510,
                    512,
                    165});
            grammar.AddProduction(739, 509, new int[] {
                    164,
                    512,
                    158,
                    165});
            grammar.AddProduction(740, 509, new int[] {
                    164,
                    510,
                    512,
                    158,
                    165});
            grammar.AddProduction(741, 510, new int[] {
                    511,
                    167});
            grammar.AddProduction(742, 511, new int[] {
                    100});
            grammar.AddProduction(743, 511, new int[] {
                    36});
            grammar.AddProduction(744, 511, new int[] {
                    107});
            grammar.AddProduction(745, 511, new int[] {
                    111});
            grammar.AddProduction(746, 511, new int[] {
                    113});
            grammar.AddProduction(747, 511, new int[] {
                    68});
            grammar.AddProduction(748, 511, new int[] {
                    117});
            // 512 is one or more 514 items separated by 158; each is a 204 chain with an optional
            // 515. 515 is an empty 162 163 pair or a 517 list. A 517 may be a 519 (201 137 332) or
            // a 518 (332). 201 137 332 also fits 518 through 320 and rule 304, so the grammar
            // alone accepts it both ways.
            grammar.AddProduction(749, 512, new int[] {
                    514,
                    513});
            grammar.AddProduction(750, 513, new int[0]);
            grammar.AddProduction(751, 513, new int[] {
                    513,
                    158,
                    514});
            grammar.AddProduction(752, 514, new int[] {
                    204});
            grammar.AddProduction(753, 514, new int[] {
                    204,
                    515});
            grammar.AddProduction(754, 515, new int[] {
                    162,
                    163});
            grammar.AddProduction(755, 515, new int[] {
                    162,
                    517,
                    516,
                    163});
            grammar.AddProduction(756, 516, new int[0]);
            grammar.AddProduction(757, 516, new int[] {
                    516,
                    158,
                    517});
            grammar.AddProduction(758, 517, new int[] {
                    518});
            grammar.AddProduction(759, 517, new int[] {
                    519});
            grammar.AddProduction(760, 518, new int[] {
                    332});
            grammar.AddProduction(761, 519, new int[] {
                    233,
                    332});
            // 520 is 86 with a 336 (521) or a 530. 530 is 41, then between 162 and 163 a 523 (212
            // then 138), one 532 (202 137 332) and zero or more 158 532 pairs, then a 335. No 158
            // separates the 523 from the first 532.
            grammar.AddProduction(762, 520, new int[] {
                    521});
            grammar.AddProduction(763, 520, new int[] {
                    530});
            grammar.AddProduction(764, 521, new int[] {
                    86,
                    336});
            // 522 passes through to 523, a 212 followed by 138. Since 213 leads to 522 and 212
            // leads back to 213, a 213 can carry several 138 in a row, as in 33 138 138.
            grammar.AddProduction(765, 522, new int[] {
                    523});
            grammar.AddProduction(766, 523, new int[] {
                    212,
                    138});
            // 524 is a 527 (219, 126 and a 202) or a 529 (72 with a 212 between 162 and 163); both
            // enter 220 through rule 116. 525 puts 138 or 146 before a 255 (rules 771, 773). The
            // same two terminals are binary in rules 197 and 227, so in 255 138 255 the 138 is
            // read by rule 197, and in a leading position by rule 771.
            grammar.AddProduction(767, 524, new int[] {
                    527});
            grammar.AddProduction(768, 524, new int[] {
                    529});
            grammar.AddProduction(769, 525, new int[] {
                    526});
            grammar.AddProduction(770, 525, new int[] {
                    528});
            grammar.AddProduction(771, 526, new int[] {
                    138,
                    255});
            grammar.AddProduction(772, 527, new int[] {
                    219,
                    126,
                    202});
            grammar.AddProduction(773, 528, new int[] {
                    146,
                    255});
            grammar.AddProduction(774, 529, new int[] {
                    72,
                    162,
                    212,
                    163});
            grammar.AddProduction(775, 530, new int[] {
                    41,
                    162,
                    523,
                    532,
                    531,
                    163,
                    335});
            grammar.AddProduction(776, 531, new int[0]);
            grammar.AddProduction(777, 531, new int[] {
                    531,
                    158,
                    532});
            grammar.AddProduction(778, 532, new int[] {
                    202,
                    137,
                    332});
            grammar.AddProduction(779, 533, new int[] {
                    534});
            // 534 is 507 406 41, a 212, one 536 and zero or more 158 536 pairs, then 157. Each 536
            // is a 202 with a 332 between 164 and 165.
            grammar.AddProduction(780, 534, new int[] {
                    507,
                    406,
                    41,
                    212,
                    536,
                    535,
                    157});
            grammar.AddProduction(781, 535, new int[0]);
            grammar.AddProduction(782, 535, new int[] {
                    535,
                    158,
                    536});
            grammar.AddProduction(783, 536, new int[] {
                    202,
                    164,
                    332,
                    165});
            // 537 passes through to 538, which is 73, a 212, and a 332 between 164 and 165. It is
            // one of the values a 345 item may take (rule 352).
            grammar.AddProduction(784, 537, new int[] {
                    538});
            grammar.AddProduction(785, 538, new int[] {
                    73,
                    212,
                    164,
                    332,
                    165});
            // 182 occurs on a right side only here, so rule 0 is entered only through this rule,
            // and terminal 3 appears in no other rule.
            grammar.AddProduction(786, 539, new int[] {
                    182,
                    3});
        }
    }
}
