/*
 * Fills a grammar's nonterminal symbols with fixed rule data and hands out a parse table that is
 * built once and then reused from the grammar's cache. CreateSyntaxRules takes a grammar, reads
 * its NonTerminalSymbols collection, and passes one literal array of 64-bit values to SetRuleData
 * for every index from 0 through 316. Nothing in this file reads or interprets those values.
 * GetParseTable reads Grammar.CachedParseTable and, only when it is empty, takes _syncLock, checks
 * again, builds a table with GetParseTableHelper and stores it back. That cache is the state every
 * caller on the same grammar shares.
 */
namespace Synetors.Documents.Parsing
{
    /// <summary>
    /// Language class for CSharp
    /// </summary>
    public sealed partial class CSharpLanguage : LanguageBase
    {
        #region Private members

        /// <summary>
        /// The method is static and works only through its grammar argument, touching no instance
        /// field. Calling it twice on one grammar repeats every SetRuleData call below with the
        /// same literals. The grammar must not be null, because its NonTerminalSymbols property is
        /// read straight away. That collection must also expose indices 0 through 316 for every
        /// assignment below to reach a symbol.
        /// </summary>
        private static void CreateSyntaxRules(Grammar grammar)
        {
            // The collection is fetched once into a local and then indexed by position. The number
            // in brackets is therefore the only link here between a data array and its symbol.
            // Reordering the grammar's symbols without renumbering these calls would attach arrays
            // to the wrong symbols.
            var nonterminals = grammar.NonTerminalSymbols;

            // Every call builds its own new long[] from literals, so no two symbols share an array
            // instance, even where the contents match. The length varies per symbol, from one
            // value (index 1) up to ten (index 259). Each index from 0 to 316 is set exactly once
            // in this method.
            nonterminals[0].SetRuleData(new long[] {
				52639122283758848,
				113156269270369031,
				-1,
			});

            nonterminals[1].SetRuleData(new long[] {
				-1092884429056,
			});

            nonterminals[2].SetRuleData(new long[] {
				-1092817320192,
			});

            nonterminals[3].SetRuleData(new long[] {
				55735347145016320,
				-4394667995289304573,
				-4282318080,
			});

            nonterminals[4].SetRuleData(new long[] {
				-4282449152,
			});

            nonterminals[5].SetRuleData(new long[] {
				-5979929280211909376,
				-4283563264,
			});

            nonterminals[6].SetRuleData(new long[] {
				-4292410624,
			});

            nonterminals[7].SetRuleData(new long[] {
				-4291230976,
			});

            nonterminals[8].SetRuleData(new long[] {
				47572572451308544,
				-1,
			});

            nonterminals[9].SetRuleData(new long[] {
				55453872235414528,
				-1,
			});

            nonterminals[10].SetRuleData(new long[] {
				-5763756498047793920,
				-4283366656,
			});

            nonterminals[11].SetRuleData(new long[] {
				-5547583715883678464,
				-4283170048,
			});

            nonterminals[12].SetRuleData(new long[] {
				-4289723648,
			});

            nonterminals[13].SetRuleData(new long[] {
				46728148041270528,
				-16724733,
			});

            nonterminals[14].SetRuleData(new long[] {
				61083371870291200,
				-1,
			});

            nonterminals[15].SetRuleData(new long[] {
				-4281728256,
			});

            nonterminals[16].SetRuleData(new long[] {
				57142721625916416,
				-1,
			});

            // Index 17 passes eight values, one of the longer arrays here. A change to any of its
            // literals alters only this symbol's call.
            nonterminals[17].SetRuleData(new long[] {
				26461947906163712,
				7062489057309253379,
				216283845679579904,
				29276697841041510,
				7855122630381168899,
				216298139331461888,
				33217347733094515,
				-16746749,
			});

            nonterminals[18].SetRuleData(new long[] {
				-3746144964044454912,
				-71832181258910976,
				-16726269,
			});

            nonterminals[19].SetRuleData(new long[] {
				56298297249432576,
				-1,
			});

            nonterminals[20].SetRuleData(new long[] {
				-4281400576,
			});

            nonterminals[21].SetRuleData(new long[] {
				58831572157269248,
				-1,
			});

            nonterminals[22].SetRuleData(new long[] {
				-3962317746225347584,
				-71836579304963328,
				216347617361068805,
				-65335,
			});

            nonterminals[23].SetRuleData(new long[] {
				-7060792091638299392,
				-4284873984,
			});

            nonterminals[24].SetRuleData(new long[] {
				43350447532213504,
				-1,
			});

            nonterminals[25].SetRuleData(new long[] {
				133422441069478912,
				-1,
			});

            nonterminals[26].SetRuleData(new long[] {
				60238947175040000,
				721421241533079811,
				-254,
			});

            nonterminals[27].SetRuleData(new long[] {
				11825251164029952,
				1658169208111898627,
				216236566674277120,
				-1098001481653,
			});

            nonterminals[28].SetRuleData(new long[] {
				5632799226921984,
				3531666906501105411,
				216232168632025856,
				-65452,
			});

            nonterminals[29].SetRuleData(new long[] {
				43913398475490560,
				-1,
			});

            nonterminals[30].SetRuleData(new long[] {
				59675996164654336,
				59675996248540423,
				-4284873729,
			});

            nonterminals[31].SetRuleData(new long[] {
				65868446776361984,
				-1,
			});

            nonterminals[32].SetRuleData(new long[] {
				57705671931659264,
				-1080018446206306045,
				216449871944614656,
				70653521883758828,
				-215327377880713981,
				216452070967673600,
				147496191196856559,
				-1,
			});

            nonterminals[33].SetRuleData(new long[] {
				-6700511124761803776,
				-2377055482486063360,
				-4284284160,
			});

            nonterminals[34].SetRuleData(new long[] {
				62772221093020928,
				-16734973,
			});

            // Index 35 is one of several two-value arrays whose first values lie close together;
            // indices 41, 153, 214, 222, 225, 284 and 294 are the others. The pairs are all
            // distinct, so none can be copied over another.
            nonterminals[35].SetRuleData(new long[] {
				217587857353803008,
				-1095736557410,
			});

            nonterminals[36].SetRuleData(new long[] {
				-2160882421199403776,
				-256,
			});

            nonterminals[37].SetRuleData(new long[] {
				4828708728599675904,
				4324306660002366208,
				-4273208576,
			});

            nonterminals[38].SetRuleData(new long[] {
				47009623017981184,
				-1,
			});

            nonterminals[39].SetRuleData(new long[] {
				64461069141345536,
				-1,
			});

            // Indices 40, 56 and 283 share the first value 217862319219475456 and the last value
            // -16735997. Only the middle two values differ.
            nonterminals[40].SetRuleData(new long[] {
				217862319219475456,
				217860535163748582,
				44476348714123424,
				-16735997,
			});

            nonterminals[41].SetRuleData(new long[] {
				217587857471243520,
				-1095619116898,
			});

            nonterminals[42].SetRuleData(new long[] {
				68120246271280128,
				-71692543277333755,
				-1,
			});

            // Index 43's first value is also index 52's first value. Index 52 ends with -16714749
            // where this one ends with -1, so the two calls are not interchangeable.
            nonterminals[43].SetRuleData(new long[] {
				38565373716661504,
				-1,
			});

            nonterminals[44].SetRuleData(new long[] {
				-3097631878131940352,
				133985417528476416,
				4036076283860157190,
				-71533114075512064,
				216696162537177861,
				-65059,
			});

            nonterminals[45].SetRuleData(new long[] {
				-4293852416,
			});

            nonterminals[46].SetRuleData(new long[] {
				45602245164860672,
				-280774846624765,
			});

            // Index 47 takes the same single value as index 265. Because each array is built
            // separately, keeping them equal means editing both.
            nonterminals[47].SetRuleData(new long[] {
				-4263640320,
			});

            nonterminals[48].SetRuleData(new long[] {
				45602245248746752,
				-280774846655485,
			});

            nonterminals[49].SetRuleData(new long[] {
				62490747055834368,
				-1,
			});

            nonterminals[50].SetRuleData(new long[] {
				62209272062346496,
				-1,
			});

            nonterminals[51].SetRuleData(new long[] {
				-6988741256100379648,
				-3025567931874606336,
				-71832181258910976,
				216347617360544517,
				-65331,
			});

            nonterminals[52].SetRuleData(new long[] {
				38565373716661504,
				-16714749,
			});

            nonterminals[53].SetRuleData(new long[] {
				69246148375938048,
				-1,
			});

            nonterminals[54].SetRuleData(new long[] {
				-3097631878131940352,
				69246168589992704,
				59957469513975295,
				-16714237,
			});

            nonterminals[55].SetRuleData(new long[] {
				66994347136189440,
				-1,
			});

            nonterminals[56].SetRuleData(new long[] {
				217862319219475456,
				217860535163748600,
				44476349016113312,
				-16735997,
			});

            nonterminals[57].SetRuleData(new long[] {
				-575610825738091520,
				-71790399817121024,
				-1,
			});

            nonterminals[58].SetRuleData(new long[] {
				93452993520928000,
				-16735485,
			});

            nonterminals[59].SetRuleData(new long[] {
				39409798948783360,
				-1,
			});

            nonterminals[60].SetRuleData(new long[] {
				39972748902204672,
				-1,
			});

            nonterminals[61].SetRuleData(new long[] {
				-4289854720,
			});

            nonterminals[62].SetRuleData(new long[] {
				-6772569062397115392,
				-71878360743804160,
				216350915887760133,
				-1096776744754,
			});

            nonterminals[63].SetRuleData(new long[] {
				45602246188270848,
				-280774846624765,
			});

            nonterminals[64].SetRuleData(new long[] {
				73749746107483136,
				845533082092291,
				216458668039013121,
				-1090703392511,
			});

            // Indices 65, 67, 68, 69, 70, 71, 306 and 308 each pass two values: a first value
            // close to the others' and -1. The first values all differ, so every one of these
            // symbols gets its own data.
            nonterminals[65].SetRuleData(new long[] {
				71779420129658112,
				-1,
			});

            nonterminals[66].SetRuleData(new long[] {
				59675996315649280,
				-280379709676797,
			});

            nonterminals[67].SetRuleData(new long[] {
				71779420112880896,
				-1,
			});

            nonterminals[68].SetRuleData(new long[] {
				71779419995440384,
				-1,
			});

            nonterminals[69].SetRuleData(new long[] {
				71779419978663168,
				-1,
			});

            nonterminals[70].SetRuleData(new long[] {
				71779419945108736,
				-1,
			});

            nonterminals[71].SetRuleData(new long[] {
				71779419961885952,
				-1,
			});

            nonterminals[72].SetRuleData(new long[] {
				74875646618305536,
				-280336759977981,
			});

            // Indices 73, 74 and 75 end with the same value, -16711933. Their first values differ,
            // so they are separate data and must be edited one by one.
            nonterminals[73].SetRuleData(new long[] {
				39128324710270208,
				-16711933,
			});

            nonterminals[74].SetRuleData(new long[] {
				40535699593823488,
				-16711933,
			});

            nonterminals[75].SetRuleData(new long[] {
				38846849733559552,
				-16711933,
			});

            nonterminals[76].SetRuleData(new long[] {
				75438596705944576,
				-16708349,
			});

            nonterminals[77].SetRuleData(new long[] {
				39691274730800384,
				-16709885,
			});

            nonterminals[78].SetRuleData(new long[] {
				40254224684221696,
				-16709885,
			});

            nonterminals[79].SetRuleData(new long[] {
				76283021703185408,
				-16707581,
			});

            nonterminals[80].SetRuleData(new long[] {
				42787499474617600,
				-16708093,
			});

            nonterminals[81].SetRuleData(new long[] {
				59394523100546304,
				-16708093,
			});

            nonterminals[82].SetRuleData(new long[] {
				78253346590491648,
				1441997504034968323,
				-71756314948861183,
			});

            nonterminals[83].SetRuleData(new long[] {
				4506902742631680,
				-16722941,
			});

            nonterminals[84].SetRuleData(new long[] {
				43350449528702208,
				-16708093,
			});

            nonterminals[85].SetRuleData(new long[] {
				34906200227382528,
				-16708093,
			});

            nonterminals[86].SetRuleData(new long[] {
				14640001904215296,
				-16722941,
			});

            nonterminals[87].SetRuleData(new long[] {
				43068974551991552,
				-16708093,
			});

            nonterminals[88].SetRuleData(new long[] {
				34343250273961216,
				-16708093,
			});

            nonterminals[89].SetRuleData(new long[] {
				79097771570955264,
				-16705021,
			});

            nonterminals[90].SetRuleData(new long[] {
				35750625157514496,
				-16705533,
			});

            nonterminals[91].SetRuleData(new long[] {
				36032100134225152,
				-16705533,
			});

            // Indices 92 through 97 each pass three values ending in -1. The first two values
            // differ at every index, even between 96 and 97, whose first values are close.
            nonterminals[92].SetRuleData(new long[] {
				1946404966210143232,
				-71749717887679743,
				-1,
			});

            nonterminals[93].SetRuleData(new long[] {
				2018462560298402816,
				-71746419352599807,
				-1,
			});

            nonterminals[94].SetRuleData(new long[] {
				2090520154353107968,
				-71745319841037567,
				-1,
			});

            nonterminals[95].SetRuleData(new long[] {
				2162577748407813120,
				-71744220329606399,
				-1,
			});

            nonterminals[96].SetRuleData(new long[] {
				2234635342462518272,
				-71743120817847551,
				-1,
			});

            nonterminals[97].SetRuleData(new long[] {
				2234635342479295488,
				-71740921794067711,
				-1,
			});

            nonterminals[98].SetRuleData(new long[] {
				2306692936534000640,
				216537832869331713,
				-1093941395289,
			});

            nonterminals[99].SetRuleData(new long[] {
				2955212378058458368,
				-4272946431,
			});

            nonterminals[100].SetRuleData(new long[] {
				82475471610250240,
				-1,
			});

            nonterminals[101].SetRuleData(new long[] {
				35187673996133632,
				-16700157,
			});

            nonterminals[102].SetRuleData(new long[] {
				35187675556414720,
				-16700157,
			});

            nonterminals[103].SetRuleData(new long[] {
				83038421647557632,
				-1,
			});

            // Indices 104 and 296 share their first value and differ in the other two.
            nonterminals[104].SetRuleData(new long[] {
				217586756785210624,
				216346517920219337,
				-71878356462796599,
			});

            nonterminals[105].SetRuleData(new long[] {
				84164319289476352,
				84164319222367495,
				-4284283905,
			});

            nonterminals[106].SetRuleData(new long[] {
				-3169688424197782272,
				-4281793792,
			});

            // Index 107 shares its first value with index 236. This array ends with -1, while
            // index 236's ends with -16757245.
            nonterminals[107].SetRuleData(new long[] {
				16891798261793792,
				-1,
			});

            nonterminals[108].SetRuleData(new long[] {
				94578896279897088,
				-1,
			});

            nonterminals[109].SetRuleData(new long[] {
				85290221612238080,
				-1,
			});

            nonterminals[110].SetRuleData(new long[] {
				4324301377221625088,
				-1094159497727,
			});

            nonterminals[111].SetRuleData(new long[] {
				86416121519080448,
				3964013424211473411,
				-255,
			});

            nonterminals[112].SetRuleData(new long[] {
				-3169683113974233856,
				216225571570057984,
				-65204,
			});

            nonterminals[113].SetRuleData(new long[] {
				56861245609018624,
				-280048997201661,
			});

            nonterminals[114].SetRuleData(new long[] {
				93452992799507712,
				-1,
			});

            nonterminals[115].SetRuleData(new long[] {
				-3169683113907124992,
				216225571570057984,
				93452992631734604,
				217863057953547011,
				-65226,
			});

            // Index 116 shares its first value with index 125. This array ends with -1, while
            // index 125's ends with -16699645.
            nonterminals[116].SetRuleData(new long[] {
				56861245575464192,
				-1,
			});

            nonterminals[117].SetRuleData(new long[] {
				87823493114299648,
				-1,
			});

            nonterminals[118].SetRuleData(new long[] {
				4036075193863701504,
				-71713434003176703,
				-1,
			});

            nonterminals[119].SetRuleData(new long[] {
				88667921466983424,
				-1,
			});

            nonterminals[120].SetRuleData(new long[] {
				6846322461173286144,
				-256,
			});

            nonterminals[121].SetRuleData(new long[] {
				27587851822761216,
				-1,
			});

            nonterminals[122].SetRuleData(new long[] {
				89512346447447040,
				-1,
			});

            nonterminals[123].SetRuleData(new long[] {
				93452992732398848,
				-1,
			});

            nonterminals[124].SetRuleData(new long[] {
				93452992531072256,
				-280048997211901,
			});

            nonterminals[125].SetRuleData(new long[] {
				56861245575464192,
				-16699645,
			});

            nonterminals[126].SetRuleData(new long[] {
				90638246421398528,
				4972819805166977795,
				216532335322333953,
				92890046369300808,
				-16692477,
			});

            // Indices 127 through 137 all end with -16692221, each with a different first value.
            // The same trailing value appears again at indices 223 and 311.
            nonterminals[127].SetRuleData(new long[] {
				38565374622631168,
				-16692221,
			});

            nonterminals[128].SetRuleData(new long[] {
				36313574808945920,
				-16692221,
			});

            nonterminals[129].SetRuleData(new long[] {
				36595049785656576,
				-16692221,
			});

            nonterminals[130].SetRuleData(new long[] {
				36876524762367232,
				-16692221,
			});

            nonterminals[131].SetRuleData(new long[] {
				37157999739077888,
				-16692221,
			});

            nonterminals[132].SetRuleData(new long[] {
				37439474715788544,
				-16692221,
			});

            nonterminals[133].SetRuleData(new long[] {
				37720949692499200,
				-16692221,
			});

            nonterminals[134].SetRuleData(new long[] {
				38002424669209856,
				-16692221,
			});

            nonterminals[135].SetRuleData(new long[] {
				38283899645920512,
				-16692221,
			});

            nonterminals[136].SetRuleData(new long[] {
				34061774995260672,
				-16692221,
			});

            nonterminals[137].SetRuleData(new long[] {
				34624724948681984,
				-16692221,
			});

            nonterminals[138].SetRuleData(new long[] {
				90075296669303808,
				-1,
			});

            nonterminals[139].SetRuleData(new long[] {
				81912521606497280,
				-16699901,
			});

            nonterminals[140].SetRuleData(new long[] {
				95986271280890880,
				-16691453,
			});

            nonterminals[141].SetRuleData(new long[] {
				95141846300427264,
				7783066088610290435,
				216590609441620737,
				109497070985085315,
				577306860911166979,
				-254,
			});

            nonterminals[142].SetRuleData(new long[] {
				5621344459154457856,
				-4284415231,
			});

            nonterminals[143].SetRuleData(new long[] {
				-4284677376,
			});

            nonterminals[144].SetRuleData(new long[] {
				95704794005701888,
				-16691709,
			});

            nonterminals[145].SetRuleData(new long[] {
				-4284022016,
			});

            nonterminals[146].SetRuleData(new long[] {
				-7132855911600290816,
				-7132855915895193856,
				-256,
			});

            nonterminals[147].SetRuleData(new long[] {
				59675994033947904,
				-16667901,
			});

            nonterminals[148].SetRuleData(new long[] {
				97112169057027328,
				97112168151057671,
				-1,
			});

            // Index 149 shares its first value with index 226. The second values differ.
            nonterminals[149].SetRuleData(new long[] {
				217586757456299264,
				-1093706514295,
			});

            // Index 150 shares its first value with index 227. Here the array ends with -16639741,
            // while index 227's ends with -1.
            nonterminals[150].SetRuleData(new long[] {
				134266867996099584,
				-16639741,
			});

            nonterminals[151].SetRuleData(new long[] {
				44194875717125376,
				-1,
			});

            nonterminals[152].SetRuleData(new long[] {
				68964671872500736,
				-431499764857509373,
				216459767549985536,
				-65276,
			});

            nonterminals[153].SetRuleData(new long[] {
				217587859417400576,
				-1093672959842,
			});

            nonterminals[154].SetRuleData(new long[] {
				100208396149654528,
				-1,
			});

            nonterminals[155].SetRuleData(new long[] {
				99645446213010432,
				-1,
			});

            // Indices 156, 173 and 190 share their last two values, 5693395054056524803 and -255,
            // and differ only in the first. Index 157 repeats index 156's first two values but
            // ends differently.
            nonterminals[156].SetRuleData(new long[] {
				45602245533959424,
				5693395054056524803,
				-255,
			});

            nonterminals[157].SetRuleData(new long[] {
				45602245533959424,
				5693395054056524803,
				-4271701247,
			});

            nonterminals[158].SetRuleData(new long[] {
				94297416303576320,
				-1,
			});

            nonterminals[159].SetRuleData(new long[] {
				45602246054053120,
				-6916683902580863997,
				45320775791740672,
				-1,
			});

            nonterminals[160].SetRuleData(new long[] {
				101052821214004480,
				-1,
			});

            nonterminals[161].SetRuleData(new long[] {
				7422782113998636032,
				-4273077503,
			});

            nonterminals[162].SetRuleData(new long[] {
				7494839708489548800,
				-4271308031,
			});

            nonterminals[163].SetRuleData(new long[] {
				102178721154401280,
				-1,
			});

            nonterminals[164].SetRuleData(new long[] {
				93452991155340544,
				-16734461,
			});

            nonterminals[165].SetRuleData(new long[] {
				47009620132300032,
				-1,
			});

            nonterminals[166].SetRuleData(new long[] {
				102741671258817536,
				-279902968254717,
			});

            nonterminals[167].SetRuleData(new long[] {
				94297416253244672,
				5477222267647712259,
				-71884957816782079,
			});

            nonterminals[168].SetRuleData(new long[] {
				45602245500404992,
				3459609806384452611,
				216352015415771904,
				-65201,
			});

            nonterminals[169].SetRuleData(new long[] {
				45602245483627776,
				432518200462148358,
				217862306334339331,
				94297418467836274,
				-1,
			});

            nonterminals[170].SetRuleData(new long[] {
				98238071161684992,
				-1,
			});

            // Index 171 takes the same single value as index 298. That value is also the last
            // element of index 37's array.
            nonterminals[171].SetRuleData(new long[] {
				-4273208576,
			});

            nonterminals[172].SetRuleData(new long[] {
				-4272094464,
			});

            nonterminals[173].SetRuleData(new long[] {
				45602246305711360,
				5693395054056524803,
				-255,
			});

            nonterminals[174].SetRuleData(new long[] {
				105274946082767872,
				8719814918477543171,
				-71640866221325567,
			});

            nonterminals[175].SetRuleData(new long[] {
				44194870197421312,
				-1,
			});

            nonterminals[176].SetRuleData(new long[] {
				44194870331639040,
				-1,
			});

            nonterminals[177].SetRuleData(new long[] {
				56579769608897792,
				-16737021,
			});

            nonterminals[178].SetRuleData(new long[] {
				5914273800979712,
				-280800616428541,
			});

            nonterminals[179].SetRuleData(new long[] {
				8166073614664960,
				-16737021,
			});

            // Indices 180 and 181 share their second value, -4284677375. Their first values
            // differ.
            nonterminals[180].SetRuleData(new long[] {
				5477228170023470336,
				-4284677375,
			});

            nonterminals[181].SetRuleData(new long[] {
				5477228170208019712,
				-4284677375,
			});

            nonterminals[182].SetRuleData(new long[] {
				5765452295907378176,
				5837516134802391809,
				432764491064673024,
				-16678397,
			});

            nonterminals[183].SetRuleData(new long[] {
				504690137226216448,
				107808240384966659,
				-1,
			});

            nonterminals[184].SetRuleData(new long[] {
				94578891078960384,
				-1,
			});

            nonterminals[185].SetRuleData(new long[] {
				108371164937782528,
				-16691197,
			});

            nonterminals[186].SetRuleData(new long[] {
				57424196501964032,
				-71878360744459514,
			});

            nonterminals[187].SetRuleData(new long[] {
				94578891380950272,
				-1,
			});

            nonterminals[188].SetRuleData(new long[] {
				94578891112514816,
				-1,
			});

            nonterminals[189].SetRuleData(new long[] {
				94578892135924992,
				-1,
			});

            nonterminals[190].SetRuleData(new long[] {
				45602245651399936,
				5693395054056524803,
				-255,
			});

            nonterminals[191].SetRuleData(new long[] {
				45602246238602496,
				5693395054056539907,
				-255,
			});

            nonterminals[192].SetRuleData(new long[] {
				93452996557603840,
				-1,
			});

            nonterminals[193].SetRuleData(new long[] {
				110622970992591872,
				-1,
			});

            nonterminals[194].SetRuleData(new long[] {
				5351325105849600,
				-16737021,
			});

            nonterminals[195].SetRuleData(new long[] {
				19143598964671744,
				-280800616428541,
			});

            nonterminals[196].SetRuleData(new long[] {
				26461946983417088,
				-280800616461821,
			});

            nonterminals[197].SetRuleData(new long[] {
				112030340188669184,
				-71884957726700285,
			});

            nonterminals[198].SetRuleData(new long[] {
				52076171910907136,
				216614798790540035,
				-65375,
			});

            nonterminals[199].SetRuleData(new long[] {
				-8213715794463095808,
				-71836579305422079,
				-1,
			});

            nonterminals[200].SetRuleData(new long[] {
				112874770906940416,
				-1,
			});

            nonterminals[201].SetRuleData(new long[] {
				65586969585059072,
				-280800616461309,
			});

            nonterminals[202].SetRuleData(new long[] {
				57424195260450048,
				-16737021,
			});

            nonterminals[203].SetRuleData(new long[] {
				113437720793252864,
				-1,
			});

            nonterminals[204].SetRuleData(new long[] {
				132296544618742784,
				-647671786762018813,
				-255,
			});

            nonterminals[205].SetRuleData(new long[] {
				59675996399535360,
				59675996248540423,
				-1,
			});

            nonterminals[206].SetRuleData(new long[] {
				-1092666325248,
			});

            nonterminals[207].SetRuleData(new long[] {
				18299172960797696,
				4540473068413272067,
				216270651538408192,
				4225424209150022,
				6558085765899757059,
				-4289330432,
			});

            nonterminals[208].SetRuleData(new long[] {
				115689516530074880,
				115689516613960967,
				-4284873729,
			});

            nonterminals[209].SetRuleData(new long[] {
				56861252336682240,
				-1,
			});

            nonterminals[210].SetRuleData(new long[] {
				56579770850411776,
				-279701104843005,
			});

            nonterminals[211].SetRuleData(new long[] {
				117096895792481280,
				216627992896578051,
				217860539441938590,
				117659841450934686,
				44476351834686975,
				116533964646228483,
				-7060798004030038525,
				-4267572480,
			});

            nonterminals[212].SetRuleData(new long[] {
				21395403727635456,
				-1,
			});

            nonterminals[213].SetRuleData(new long[] {
				-4293328128,
			});

            nonterminals[214].SetRuleData(new long[] {
				217587857001481472,
				-1096088878946,
			});

            nonterminals[215].SetRuleData(new long[] {
				45602245701731584,
				-16735485,
			});

            // Index 216 opens with 114282147585656064, the first of many arrays from here up to
            // index 313 that start with it. The values after it are what set these symbols apart,
            // so a shared opening does not make two calls equal.
            nonterminals[216].SetRuleData(new long[] {
				114282147585656064,
				216200282796720902,
				217863388666396874,
				-6556394862943993452,
				-1096877406719,
			});

            nonterminals[217].SetRuleData(new long[] {
				-6412273745179507456,
				-4284415231,
			});

            // Index 218 repeats the first three values of index 262 and differs in the last two.
            nonterminals[218].SetRuleData(new long[] {
				119911645744137216,
				-4754954913211896317,
				216676371353764609,
				132015070397006284,
				-16674045,
			});

            nonterminals[219].SetRuleData(new long[] {
				44194875515798528,
				-1,
			});

            nonterminals[220].SetRuleData(new long[] {
				114282147585656064,
				31528496362882054,
				-4281072641,
			});

            nonterminals[221].SetRuleData(new long[] {
				114282147585656064,
				-6124050157710337533,
				-4284677375,
			});

            nonterminals[222].SetRuleData(new long[] {
				217587860776355072,
				-1092314005346,
			});

            // Index 223 passes exactly the same two values as index 311. The arrays are still
            // built separately, so the two only stay equal if both are edited together.
            nonterminals[223].SetRuleData(new long[] {
				38565373733438720,
				-16692221,
			});

            nonterminals[224].SetRuleData(new long[] {
				114282147585656064,
				-7132855533643443197,
				-256,
			});

            nonterminals[225].SetRuleData(new long[] {
				217587860843463936,
				-1092246896482,
			});

            nonterminals[226].SetRuleData(new long[] {
				217586757456299264,
				-1092230119287,
			});

            nonterminals[227].SetRuleData(new long[] {
				134266867996099584,
				-1,
			});

            nonterminals[228].SetRuleData(new long[] {
				119348695975265536,
				-1,
			});

            nonterminals[229].SetRuleData(new long[] {
				114282147585656064,
				216405891471115014,
				-5403473371222113866,
				-1092599216383,
			});

            nonterminals[230].SetRuleData(new long[] {
				-5187295746012805888,
				-4284284159,
			});

            nonterminals[231].SetRuleData(new long[] {
				-3890263767576607488,
				-256,
			});

            nonterminals[232].SetRuleData(new long[] {
				44757823254627584,
				-1,
			});

            nonterminals[233].SetRuleData(new long[] {
				362260193452819456,
				504123581714701827,
				-71568298468310267,
				-4265802753,
			});

            nonterminals[234].SetRuleData(new long[] {
				-4899065364072954624,
				432567678475174657,
				-16663805,
			});

            nonterminals[235].SetRuleData(new long[] {
				93452993101497600,
				-1,
			});

            nonterminals[236].SetRuleData(new long[] {
				16891798261793792,
				-16757245,
			});

            nonterminals[237].SetRuleData(new long[] {
				17454755597190400,
				-280607342863869,
			});

            nonterminals[238].SetRuleData(new long[] {
				114282147585656064,
				-4682897306289122301,
				-255,
			});

            // Indices 239, 245 and 276 open with 217306381286573312 and end with -256. They differ
            // only in the middle value.
            nonterminals[239].SetRuleData(new long[] {
				217306381286573312,
				-6844346625657994815,
				-256,
			});

            nonterminals[240].SetRuleData(new long[] {
				114282147585656064,
				-279653860219389,
			});

            nonterminals[241].SetRuleData(new long[] {
				114282147585656064,
				-279653860215805,
			});

            nonterminals[242].SetRuleData(new long[] {
				127511470568309760,
				-1,
			});

            nonterminals[243].SetRuleData(new long[] {
				114282147585656064,
				-5835819781558623229,
				-4284677375,
			});

            nonterminals[244].SetRuleData(new long[] {
				114282147585656064,
				-5331416623293127677,
				-4265213183,
			});

            nonterminals[245].SetRuleData(new long[] {
				217306381286573312,
				-6844346625540554296,
				-256,
			});

            nonterminals[246].SetRuleData(new long[] {
				26180479875220736,
				-16691197,
			});

            nonterminals[247].SetRuleData(new long[] {
				32091454386144512,
				-16691197,
			});

            nonterminals[248].SetRuleData(new long[] {
				114282147585656064,
				216655480703996931,
				125822620825485390,
				-1,
			});

            nonterminals[249].SetRuleData(new long[] {
				123852291039233280,
				-16734973,
			});

            nonterminals[250].SetRuleData(new long[] {
				114282147585656064,
				-71548507239152892,
				-16668669,
			});

            nonterminals[251].SetRuleData(new long[] {
				16610325717779712,
				-279598025552381,
			});

            nonterminals[252].SetRuleData(new long[] {
				40254222570292224,
				-8357835834879076861,
				216260755938214656,
				39128322613116967,
				-7781375104050491389,
				216339920775873280,
				36032097684750547,
				8935986742813563395,
				-4286971136,
			});

            nonterminals[253].SetRuleData(new long[] {
				4252242675082003456,
				-71577094557793536,
				216237666187150085,
				-1092179787564,
			});

            nonterminals[254].SetRuleData(new long[] {
				114282147585656064,
				-279653860126461,
			});

            nonterminals[255].SetRuleData(new long[] {
				123007866746635520,
				-4264426746,
			});

            nonterminals[256].SetRuleData(new long[] {
				131733595470627840,
				-1,
			});

            nonterminals[257].SetRuleData(new long[] {
				4788375940957440,
				-16720637,
			});

            nonterminals[258].SetRuleData(new long[] {
				21958349520307456,
				-16720637,
			});

            // Index 259 passes ten values, the longest array in this method.
            nonterminals[259].SetRuleData(new long[] {
				-7565200771453221888,
				216350915895624448,
				217860539576156323,
				6197804109899432443,
				216394896357393152,
				119348691395084450,
				24210155038246399,
				216338821256971014,
				45883722456826058,
				-16668669,
			});

            nonterminals[260].SetRuleData(new long[] {
				114282147585656064,
				216256357889737478,
				217863388666396874,
				-2953515161047596652,
				-1096877406719,
			});

            nonterminals[261].SetRuleData(new long[] {
				-2809394043283110656,
				-4284415231,
			});

            nonterminals[262].SetRuleData(new long[] {
				119911645744137216,
				-4754954913211896317,
				216676371353764609,
				113437721934102988,
				-16640765,
			});

            nonterminals[263].SetRuleData(new long[] {
				218144210036131072,
				-16776740,
			});

            nonterminals[264].SetRuleData(new long[] {
				-7060792091453750016,
				-4284153088,
			});

            nonterminals[265].SetRuleData(new long[] {
				-4263640320,
			});

            nonterminals[266].SetRuleData(new long[] {
				217586756751656192,
				216346517920219570,
				-71883858198462030,
				-16735997,
			});

            nonterminals[267].SetRuleData(new long[] {
				114282147585656064,
				216227770587415302,
				217863697904042186,
				-1944708844516605548,
				-1096877406719,
			});

            nonterminals[268].SetRuleData(new long[] {
				135955714853242112,
				135955714937128199,
				-4284873729,
			});

            nonterminals[269].SetRuleData(new long[] {
				-2016761602555837184,
				-4281793791,
			});

            nonterminals[270].SetRuleData(new long[] {
				16891797943026688,
				-1,
			});

            nonterminals[271].SetRuleData(new long[] {
				-1800587726752119552,
				-4284415231,
			});

            nonterminals[272].SetRuleData(new long[] {
				137644570333873152,
				-1152074953617446397,
				-255,
			});

            nonterminals[273].SetRuleData(new long[] {
				114282147585656064,
				-16722941,
			});

            nonterminals[274].SetRuleData(new long[] {
				114282147585656064,
				217862499607827459,
				-7204907274949426791,
				-4284677375,
			});

            nonterminals[275].SetRuleData(new long[] {
				114282147585656064,
				-1512364182232574973,
				-255,
			});

            nonterminals[276].SetRuleData(new long[] {
				217306381286573312,
				-6844346624919797267,
				-256,
			});

            nonterminals[277].SetRuleData(new long[] {
				28713754665616640,
				-16737021,
			});

            nonterminals[278].SetRuleData(new long[] {
				32654404339565824,
				-16737021,
			});

            nonterminals[279].SetRuleData(new long[] {
				114282147585656064,
				-3890264742534568957,
				-4284677376,
			});

            nonterminals[280].SetRuleData(new long[] {
				114282147585656064,
				-3818207724022213629,
				-4262788351,
			});

            nonterminals[281].SetRuleData(new long[] {
				114282147585656064,
				217862499607782147,
				-7132850779382939150,
				-256,
			});

            nonterminals[282].SetRuleData(new long[] {
				60520421329667328,
				-1,
			});

            nonterminals[283].SetRuleData(new long[] {
				217862319219475456,
				217860535163748852,
				44476353243971744,
				-16735997,
			});

            nonterminals[284].SetRuleData(new long[] {
				217587862001091840,
				-1091089268578,
			});

            nonterminals[285].SetRuleData(new long[] {
				-3890263475518897152,
				-3890263475518832896,
				-71692543283625216,
				-1,
			});

            nonterminals[286].SetRuleData(new long[] {
				114282147585656064,
				-3890264742534570493,
				123007871427479040,
				-71884957800463609,
			});

            nonterminals[287].SetRuleData(new long[] {
				-503558028910066688,
				-71876161700887807,
				216728048381461253,
				46446672343138816,
				-1,
			});

            nonterminals[288].SetRuleData(new long[] {
				47009628135032064,
				-1,
			});

            nonterminals[289].SetRuleData(new long[] {
				30402597630444544,
				-1,
			});

            nonterminals[290].SetRuleData(new long[] {
				-1090971826432,
			});

            nonterminals[291].SetRuleData(new long[] {
				217862336399344640,
				46446678282273278,
				-143264163324295681,
				216346517869429505,
				-65371,
			});

            nonterminals[292].SetRuleData(new long[] {
				47009628218918144,
				-1,
			});

            nonterminals[293].SetRuleData(new long[] {
				10136399374386176,
				8143353028007717635,
				-71928938288119040,
			});

            nonterminals[294].SetRuleData(new long[] {
				217587862202418432,
				-1090887941986,
			});

            nonterminals[295].SetRuleData(new long[] {
				217023807536432384,
				-254,
			});

            nonterminals[296].SetRuleData(new long[] {
				217586756785210624,
				216346517920219653,
				-71878356462796283,
			});

            nonterminals[297].SetRuleData(new long[] {
				146088820138509312,
				-1,
			});

            nonterminals[298].SetRuleData(new long[] {
				-4273208576,
			});

            nonterminals[299].SetRuleData(new long[] {
				93452994712110336,
				-1,
			});

            nonterminals[300].SetRuleData(new long[] {
				149185044932658176,
				-1,
			});

            nonterminals[301].SetRuleData(new long[] {
				94578892152702208,
				-1,
			});

            nonterminals[302].SetRuleData(new long[] {
				-4260691200,
			});

            nonterminals[303].SetRuleData(new long[] {
				38846848877921536,
				-1,
			});

            nonterminals[304].SetRuleData(new long[] {
				148903570056610816,
				-1,
			});

            nonterminals[305].SetRuleData(new long[] {
				148622095063122944,
				-1,
			});

            nonterminals[306].SetRuleData(new long[] {
				71779419911554304,
				-1,
			});

            nonterminals[307].SetRuleData(new long[] {
				35469149274834176,
				-16725501,
			});

            nonterminals[308].SetRuleData(new long[] {
				71779420045772032,
				-1,
			});

            nonterminals[309].SetRuleData(new long[] {
				45602245970167040,
				-280774846655485,
			});

            nonterminals[310].SetRuleData(new long[] {
				45602245450073344,
				362260579999681283,
				287951186147974659,
				-1093891063645,
			});

            nonterminals[311].SetRuleData(new long[] {
				38565373733438720,
				-16692221,
			});

            nonterminals[312].SetRuleData(new long[] {
				-4259970304,
			});

            nonterminals[313].SetRuleData(new long[] {
				114282147585656064,
				1730227592423811331,
				1730227360495896322,
				-1096877342974,
			});

            nonterminals[314].SetRuleData(new long[] {
				46165198104626432,
				-280766256690173,
			});

            nonterminals[315].SetRuleData(new long[] {
				-4259708160,
			});

            // Index 316 is the last symbol set here. Any symbol with a higher index is left
            // untouched by this method.
            nonterminals[316].SetRuleData(new long[] {
				59675994822477056,
				-6556395206541794301,
				-256,
			});
        }

        /// <summary>
        /// Returns the grammar's shared parse table. A caller that finds Grammar.CachedParseTable
        /// set returns it without locking, and only callers that find it empty contend for
        /// _syncLock. For example, if two threads arrive while the cache is empty, both pass the
        /// first check and one enters the lock and builds. The other enters afterwards, sees the
        /// stored table on the second check, and returns it without calling GetParseTableHelper.
        /// </summary>
        protected internal override Synetors.Documents.Parsing.ParseTable GetParseTable()
        {
            // This is the lock-free read. Once a table is cached, every later call goes straight
            // from here to the return, with no lock taken.
            ParseTable result = this.Grammar.CachedParseTable;
            // The cast to object makes this a plain reference comparison, so any == operator that
            // ParseTable defines is not invoked.
            if ((object)result == null)
            {
                // Reached only while the cache looked empty. The lock lets one thread at a time
                // run the check-and-build below.
                lock (_syncLock)
                {
                    // The cache is read again inside the lock because another thread may have
                    // stored a table between the first check and acquiring the lock. Without this
                    // re-read, both threads would build a table.
                    result = this.Grammar.CachedParseTable;
                    if ((object)result == null)
                    {
                        // GetParseTableHelper runs only inside the lock and only when the cache is
                        // still empty. If it throws, nothing is stored and the lock statement
                        // still releases _syncLock, so the next call finds the cache empty and
                        // tries again.
                        result = GetParseTableHelper();
                        // The table is stored while the lock is still held, so any thread waiting
                        // on _syncLock sees it on its re-read. If the helper returned null, null
                        // is stored and the next call builds again.
                        this.Grammar.CachedParseTable = result;
                    }
                }
            }
            // The caller gets either the table found in the cache or the one just built and stored
            // there.
            return result;
        }

        #endregion // Private members
    }
}
