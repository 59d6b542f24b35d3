/*
 * Hands rule data to every nonterminal symbol of a grammar, as part of the CSharpLanguage class. A
 * single private static method reads the grammar's nonterminal collection once. It then walks that
 * collection by position, from index 0 through 316 in ascending order with no gaps. Each of those
 * 317 symbols receives its own new array of 64-bit values through SetRuleData. Pairing data with
 * symbols depends only on position, so the grammar must already hold its nonterminals, in a fixed
 * order, before this runs.
 */
namespace Synetors.Documents.Parsing
{
    /// <summary>
    /// Provides language information about the CSharp language.
    /// </summary>
    public sealed partial class CSharpLanguage : LanguageBase
    {

        #region CreateSyntaxRules
        /// <summary>
        /// Takes a grammar whose nonterminal collection is already filled and gives each entry its
        /// data by fixed index. Nothing is returned, and no symbol is created, added or looked up
        /// by name. Inserting, removing or reordering nonterminals in the grammar would therefore
        /// move every following array onto a different symbol, with nothing here to notice. The
        /// method is static and reads no class state, so its outcome depends only on the grammar
        /// passed in and on the literal values written below.
        /// </summary>
        private static void CreateSyntaxRules( Grammar grammar )
        {
            // Reads the collection property once into a local. All 317 indexed calls below then go
            // through this one reference rather than through the property each time.
            NonTerminalSymbolCollection nonTerminalSymbols = grammar.NonTerminalSymbols;

			// Index 0 receives a three-element array. Each call builds a new array literal, so no
			// two symbols are handed the same array instance, even where the values are equal.
			nonTerminalSymbols[0].SetRuleData(new long[] {52639122283758848L, 113156269270369031L, -1L});
			// Indices 1 and 2 each receive a single value. Array length is not fixed: it varies
			// from symbol to symbol, from one value here up to ten at index 259, and any length
			// shown here is passed unchanged to SetRuleData.
			nonTerminalSymbols[1].SetRuleData(new long[] {-1092884429056L});
			nonTerminalSymbols[2].SetRuleData(new long[] {-1092817320192L});
			// Index 3 takes three values. The arrays are positional data with no names attached,
			// so editing a single literal changes only the symbol at this index.
			nonTerminalSymbols[3].SetRuleData(new long[] {55735347145016320L, -4394667995289304573L, -4282318080L});
			nonTerminalSymbols[4].SetRuleData(new long[] {-4282449152L});
			nonTerminalSymbols[5].SetRuleData(new long[] {-5979929280211909376L, -4283563264L});
			nonTerminalSymbols[6].SetRuleData(new long[] {-4292410624L});
			nonTerminalSymbols[7].SetRuleData(new long[] {-4291230976L});
			// From here many entries pair one leading value with -1L as the closing element.
			// Others close with a different negative value, so the last element cannot be taken as
			// constant when an entry is edited or added.
			nonTerminalSymbols[8].SetRuleData(new long[] {47572572451308544L, -1L});
			nonTerminalSymbols[9].SetRuleData(new long[] {55453872235414528L, -1L});
			nonTerminalSymbols[10].SetRuleData(new long[] {-5763756498047793920L, -4283366656L});
			nonTerminalSymbols[11].SetRuleData(new long[] {-5547583715883678464L, -4283170048L});
			nonTerminalSymbols[12].SetRuleData(new long[] {-4289723648L});
			nonTerminalSymbols[13].SetRuleData(new long[] {46728148041270528L, -16724733L});
			nonTerminalSymbols[14].SetRuleData(new long[] {61083371870291200L, -1L});
			nonTerminalSymbols[15].SetRuleData(new long[] {-4281728256L});
			nonTerminalSymbols[16].SetRuleData(new long[] {57142721625916416L, -1L});
			// Index 17 receives eight values, one of the longer arrays in the method. All eight
			// belong to this one symbol and are passed in this order.
			nonTerminalSymbols[17].SetRuleData(new long[] {26461947906163712L, 7062489057309253379L, 216283845679579904L, 29276697841041510L, 7855122630381168899L, 216298139331461888L, 33217347733094515L, -16746749L});
			// Index 18 takes three values. The closing -16726269L is specific to this entry;
			// nearby entries close with other values.
			nonTerminalSymbols[18].SetRuleData(new long[] {-3746144964044454912L, -71832181258910976L, -16726269L});
			nonTerminalSymbols[19].SetRuleData(new long[] {56298297249432576L, -1L});
			nonTerminalSymbols[20].SetRuleData(new long[] {-4281400576L});
			nonTerminalSymbols[21].SetRuleData(new long[] {58831572157269248L, -1L});
			nonTerminalSymbols[22].SetRuleData(new long[] {-3962317746225347584L, -71836579304963328L, 216347617361068805L, -65335L});
			nonTerminalSymbols[23].SetRuleData(new long[] {-7060792091638299392L, -4284873984L});
			nonTerminalSymbols[24].SetRuleData(new long[] {43350447532213504L, -1L});
			nonTerminalSymbols[25].SetRuleData(new long[] {133422441069478912L, -1L});
			// Index 26 receives three values ending in -254L. That closing value also appears on
			// index 295 further down.
			nonTerminalSymbols[26].SetRuleData(new long[] {60238947175040000L, 721421241533079811L, -254L});
			nonTerminalSymbols[27].SetRuleData(new long[] {11825251164029952L, 1658169208111898627L, 216236566674277120L, -1098001481653L});
			nonTerminalSymbols[28].SetRuleData(new long[] {5632799226921984L, 3531666906501105411L, 216232168632025856L, -65452L});
			nonTerminalSymbols[29].SetRuleData(new long[] {43913398475490560L, -1L});
			// Index 30 has three values. Index 205 passes the same second value, and indices 208
			// and 268 end with the same -4284873729L. The leading values differ, so the arrays as
			// a whole are not equal.
			nonTerminalSymbols[30].SetRuleData(new long[] {59675996164654336L, 59675996248540423L, -4284873729L});
			nonTerminalSymbols[31].SetRuleData(new long[] {65868446776361984L, -1L});
			// Index 32 gets eight values, the same length as index 17 and index 211.
			nonTerminalSymbols[32].SetRuleData(new long[] {57705671931659264L, -1080018446206306045L, 216449871944614656L, 70653521883758828L, -215327377880713981L, 216452070967673600L, 147496191196856559L, -1L});
			nonTerminalSymbols[33].SetRuleData(new long[] {-6700511124761803776L, -2377055482486063360L, -4284284160L});
			nonTerminalSymbols[34].SetRuleData(new long[] {62772221093020928L, -16734973L});
			nonTerminalSymbols[35].SetRuleData(new long[] {217587857353803008L, -1095736557410L});
			nonTerminalSymbols[36].SetRuleData(new long[] {-2160882421199403776L, -256L});
			nonTerminalSymbols[37].SetRuleData(new long[] {4828708728599675904L, 4324306660002366208L, -4273208576L});
			nonTerminalSymbols[38].SetRuleData(new long[] {47009623017981184L, -1L});
			nonTerminalSymbols[39].SetRuleData(new long[] {64461069141345536L, -1L});
			// Index 40 shares its first value 217862319219475456L and its last value -16735997L
			// with indices 56 and 283. Its middle values differ from both, so the three arrays are
			// distinct.
			nonTerminalSymbols[40].SetRuleData(new long[] {217862319219475456L, 217860535163748582L, 44476348714123424L, -16735997L});
			nonTerminalSymbols[41].SetRuleData(new long[] {217587857471243520L, -1095619116898L});
			nonTerminalSymbols[42].SetRuleData(new long[] {68120246271280128L, -71692543277333755L, -1L});
			nonTerminalSymbols[43].SetRuleData(new long[] {38565373716661504L, -1L});
			// Index 44 gets six values. Its first value, -3097631878131940352L, is also the first
			// value passed to index 54.
			nonTerminalSymbols[44].SetRuleData(new long[] {-3097631878131940352L, 133985417528476416L, 4036076283860157190L, -71533114075512064L, 216696162537177861L, -65059L});
			nonTerminalSymbols[45].SetRuleData(new long[] {-4293852416L});
			nonTerminalSymbols[46].SetRuleData(new long[] {45602245164860672L, -280774846624765L});
			// Index 47 receives exactly the single value that index 265 receives. The two literals
			// are written out separately, so changing one leaves the other as it is.
			nonTerminalSymbols[47].SetRuleData(new long[] {-4263640320L});
			// Index 48 shares its second value -280774846655485L with index 309, while the first
			// values differ.
			nonTerminalSymbols[48].SetRuleData(new long[] {45602245248746752L, -280774846655485L});
			nonTerminalSymbols[49].SetRuleData(new long[] {62490747055834368L, -1L});
			nonTerminalSymbols[50].SetRuleData(new long[] {62209272062346496L, -1L});
			nonTerminalSymbols[51].SetRuleData(new long[] {-6988741256100379648L, -3025567931874606336L, -71832181258910976L, 216347617360544517L, -65331L});
			nonTerminalSymbols[52].SetRuleData(new long[] {38565373716661504L, -16714749L});
			nonTerminalSymbols[53].SetRuleData(new long[] {69246148375938048L, -1L});
			// Index 54 starts with the same value as index 44 but has four elements instead of
			// six.
			nonTerminalSymbols[54].SetRuleData(new long[] {-3097631878131940352L, 69246168589992704L, 59957469513975295L, -16714237L});
			nonTerminalSymbols[55].SetRuleData(new long[] {66994347136189440L, -1L});
			nonTerminalSymbols[56].SetRuleData(new long[] {217862319219475456L, 217860535163748600L, 44476349016113312L, -16735997L});
			nonTerminalSymbols[57].SetRuleData(new long[] {-575610825738091520L, -71790399817121024L, -1L});
			nonTerminalSymbols[58].SetRuleData(new long[] {93452993520928000L, -16735485L});
			nonTerminalSymbols[59].SetRuleData(new long[] {39409798948783360L, -1L});
			nonTerminalSymbols[60].SetRuleData(new long[] {39972748902204672L, -1L});
			nonTerminalSymbols[61].SetRuleData(new long[] {-4289854720L});
			nonTerminalSymbols[62].SetRuleData(new long[] {-6772569062397115392L, -71878360743804160L, 216350915887760133L, -1096776744754L});
			// Index 63 ends with the same second value as index 46. Only the leading value tells
			// the two apart.
			nonTerminalSymbols[63].SetRuleData(new long[] {45602246188270848L, -280774846624765L});
			nonTerminalSymbols[64].SetRuleData(new long[] {73749746107483136L, 845533082092291L, 216458668039013121L, -1090703392511L});
			nonTerminalSymbols[65].SetRuleData(new long[] {71779420129658112L, -1L});
			nonTerminalSymbols[66].SetRuleData(new long[] {59675996315649280L, -280379709676797L});
			nonTerminalSymbols[67].SetRuleData(new long[] {71779420112880896L, -1L});
			nonTerminalSymbols[68].SetRuleData(new long[] {71779419995440384L, -1L});
			// Indices 67 through 71, and later 306 and 308, all take a two-element array ending in
			// -1L. Their leading values are close to one another but not equal, so each index
			// carries its own data.
			nonTerminalSymbols[69].SetRuleData(new long[] {71779419978663168L, -1L});
			nonTerminalSymbols[70].SetRuleData(new long[] {71779419945108736L, -1L});
			nonTerminalSymbols[71].SetRuleData(new long[] {71779419961885952L, -1L});
			nonTerminalSymbols[72].SetRuleData(new long[] {74875646618305536L, -280336759977981L});
			nonTerminalSymbols[73].SetRuleData(new long[] {39128324710270208L, -16711933L});
			nonTerminalSymbols[74].SetRuleData(new long[] {40535699593823488L, -16711933L});
			nonTerminalSymbols[75].SetRuleData(new long[] {38846849733559552L, -16711933L});
			nonTerminalSymbols[76].SetRuleData(new long[] {75438596705944576L, -16708349L});
			nonTerminalSymbols[77].SetRuleData(new long[] {39691274730800384L, -16709885L});
			nonTerminalSymbols[78].SetRuleData(new long[] {40254224684221696L, -16709885L});
			nonTerminalSymbols[79].SetRuleData(new long[] {76283021703185408L, -16707581L});
			nonTerminalSymbols[80].SetRuleData(new long[] {42787499474617600L, -16708093L});
			nonTerminalSymbols[81].SetRuleData(new long[] {59394523100546304L, -16708093L});
			nonTerminalSymbols[82].SetRuleData(new long[] {78253346590491648L, 1441997504034968323L, -71756314948861183L});
			nonTerminalSymbols[83].SetRuleData(new long[] {4506902742631680L, -16722941L});
			nonTerminalSymbols[84].SetRuleData(new long[] {43350449528702208L, -16708093L});
			nonTerminalSymbols[85].SetRuleData(new long[] {34906200227382528L, -16708093L});
			nonTerminalSymbols[86].SetRuleData(new long[] {14640001904215296L, -16722941L});
			nonTerminalSymbols[87].SetRuleData(new long[] {43068974551991552L, -16708093L});
			nonTerminalSymbols[88].SetRuleData(new long[] {34343250273961216L, -16708093L});
			nonTerminalSymbols[89].SetRuleData(new long[] {79097771570955264L, -16705021L});
			nonTerminalSymbols[90].SetRuleData(new long[] {35750625157514496L, -16705533L});
			nonTerminalSymbols[91].SetRuleData(new long[] {36032100134225152L, -16705533L});
			// Indices 92 through 97 each take three values ending in -1L, and their first two
			// values change step by step from one index to the next. Indices 96 and 97 share the
			// same first value and differ only in the second.
			nonTerminalSymbols[92].SetRuleData(new long[] {1946404966210143232L, -71749717887679743L, -1L});
			nonTerminalSymbols[93].SetRuleData(new long[] {2018462560298402816L, -71746419352599807L, -1L});
			nonTerminalSymbols[94].SetRuleData(new long[] {2090520154353107968L, -71745319841037567L, -1L});
			nonTerminalSymbols[95].SetRuleData(new long[] {2162577748407813120L, -71744220329606399L, -1L});
			nonTerminalSymbols[96].SetRuleData(new long[] {2234635342462518272L, -71743120817847551L, -1L});
			nonTerminalSymbols[97].SetRuleData(new long[] {2234635342479295488L, -71740921794067711L, -1L});
			// Index 98 has three values and does not end in -1L, unlike the run just above it.
			nonTerminalSymbols[98].SetRuleData(new long[] {2306692936534000640L, 216537832869331713L, -1093941395289L});
			nonTerminalSymbols[99].SetRuleData(new long[] {2955212378058458368L, -4272946431L});
			nonTerminalSymbols[100].SetRuleData(new long[] {82475471610250240L, -1L});
			nonTerminalSymbols[101].SetRuleData(new long[] {35187673996133632L, -16700157L});
			nonTerminalSymbols[102].SetRuleData(new long[] {35187675556414720L, -16700157L});
			nonTerminalSymbols[103].SetRuleData(new long[] {83038421647557632L, -1L});
			// Index 104 starts with the same value as index 296. Their second and third values
			// differ only slightly, so the two arrays are not interchangeable.
			nonTerminalSymbols[104].SetRuleData(new long[] {217586756785210624L, 216346517920219337L, -71878356462796599L});
			nonTerminalSymbols[105].SetRuleData(new long[] {84164319289476352L, 84164319222367495L, -4284283905L});
			nonTerminalSymbols[106].SetRuleData(new long[] {-3169688424197782272L, -4281793792L});
			nonTerminalSymbols[107].SetRuleData(new long[] {16891798261793792L, -1L});
			nonTerminalSymbols[108].SetRuleData(new long[] {94578896279897088L, -1L});
			nonTerminalSymbols[109].SetRuleData(new long[] {85290221612238080L, -1L});
			nonTerminalSymbols[110].SetRuleData(new long[] {4324301377221625088L, -1094159497727L});
			nonTerminalSymbols[111].SetRuleData(new long[] {86416121519080448L, 3964013424211473411L, -255L});
			// Index 112 shares its second value 216225571570057984L with index 115. Index 115 then
			// continues to five values in all.
			nonTerminalSymbols[112].SetRuleData(new long[] {-3169683113974233856L, 216225571570057984L, -65204L});
			nonTerminalSymbols[113].SetRuleData(new long[] {56861245609018624L, -280048997201661L});
			nonTerminalSymbols[114].SetRuleData(new long[] {93452992799507712L, -1L});
			nonTerminalSymbols[115].SetRuleData(new long[] {-3169683113907124992L, 216225571570057984L, 93452992631734604L, 217863057953547011L, -65226L});
			// Index 116 and index 125 share the leading value 56861245575464192L. Here the array
			// closes with -1L, while index 125 closes with -16699645L.
			nonTerminalSymbols[116].SetRuleData(new long[] {56861245575464192L, -1L});
			nonTerminalSymbols[117].SetRuleData(new long[] {87823493114299648L, -1L});
			nonTerminalSymbols[118].SetRuleData(new long[] {4036075193863701504L, -71713434003176703L, -1L});
			nonTerminalSymbols[119].SetRuleData(new long[] {88667921466983424L, -1L});
			nonTerminalSymbols[120].SetRuleData(new long[] {6846322461173286144L, -256L});
			nonTerminalSymbols[121].SetRuleData(new long[] {27587851822761216L, -1L});
			nonTerminalSymbols[122].SetRuleData(new long[] {89512346447447040L, -1L});
			nonTerminalSymbols[123].SetRuleData(new long[] {93452992732398848L, -1L});
			nonTerminalSymbols[124].SetRuleData(new long[] {93452992531072256L, -280048997211901L});
			nonTerminalSymbols[125].SetRuleData(new long[] {56861245575464192L, -16699645L});
			nonTerminalSymbols[126].SetRuleData(new long[] {90638246421398528L, 4972819805166977795L, 216532335322333953L, 92890046369300808L, -16692477L});
			// Indices 127 through 137 all close with -16692221L, and so do indices 223 and 311.
			// Only the leading value varies across this run.
			nonTerminalSymbols[127].SetRuleData(new long[] {38565374622631168L, -16692221L});
			nonTerminalSymbols[128].SetRuleData(new long[] {36313574808945920L, -16692221L});
			nonTerminalSymbols[129].SetRuleData(new long[] {36595049785656576L, -16692221L});
			nonTerminalSymbols[130].SetRuleData(new long[] {36876524762367232L, -16692221L});
			nonTerminalSymbols[131].SetRuleData(new long[] {37157999739077888L, -16692221L});
			nonTerminalSymbols[132].SetRuleData(new long[] {37439474715788544L, -16692221L});
			nonTerminalSymbols[133].SetRuleData(new long[] {37720949692499200L, -16692221L});
			nonTerminalSymbols[134].SetRuleData(new long[] {38002424669209856L, -16692221L});
			nonTerminalSymbols[135].SetRuleData(new long[] {38283899645920512L, -16692221L});
			nonTerminalSymbols[136].SetRuleData(new long[] {34061774995260672L, -16692221L});
			nonTerminalSymbols[137].SetRuleData(new long[] {34624724948681984L, -16692221L});
			nonTerminalSymbols[138].SetRuleData(new long[] {90075296669303808L, -1L});
			nonTerminalSymbols[139].SetRuleData(new long[] {81912521606497280L, -16699901L});
			nonTerminalSymbols[140].SetRuleData(new long[] {95986271280890880L, -16691453L});
			// Index 141 gets six values, ending in -254L.
			nonTerminalSymbols[141].SetRuleData(new long[] {95141846300427264L, 7783066088610290435L, 216590609441620737L, 109497070985085315L, 577306860911166979L, -254L});
			nonTerminalSymbols[142].SetRuleData(new long[] {5621344459154457856L, -4284415231L});
			nonTerminalSymbols[143].SetRuleData(new long[] {-4284677376L});
			nonTerminalSymbols[144].SetRuleData(new long[] {95704794005701888L, -16691709L});
			nonTerminalSymbols[145].SetRuleData(new long[] {-4284022016L});
			// Index 146 has three values; its first two are close but not equal.
			nonTerminalSymbols[146].SetRuleData(new long[] {-7132855911600290816L, -7132855915895193856L, -256L});
			nonTerminalSymbols[147].SetRuleData(new long[] {59675994033947904L, -16667901L});
			nonTerminalSymbols[148].SetRuleData(new long[] {97112169057027328L, 97112168151057671L, -1L});
			// Index 149 and index 226 begin with the same value 217586757456299264L and differ in
			// their second value.
			nonTerminalSymbols[149].SetRuleData(new long[] {217586757456299264L, -1093706514295L});
			// Index 150 and index 227 share the leading value 134266867996099584L. This array
			// closes with -16639741L, while index 227 closes with -1L.
			nonTerminalSymbols[150].SetRuleData(new long[] {134266867996099584L, -16639741L});
			nonTerminalSymbols[151].SetRuleData(new long[] {44194875717125376L, -1L});
			nonTerminalSymbols[152].SetRuleData(new long[] {68964671872500736L, -431499764857509373L, 216459767549985536L, -65276L});
			nonTerminalSymbols[153].SetRuleData(new long[] {217587859417400576L, -1093672959842L});
			nonTerminalSymbols[154].SetRuleData(new long[] {100208396149654528L, -1L});
			nonTerminalSymbols[155].SetRuleData(new long[] {99645446213010432L, -1L});
			// Indices 156 and 157 pass the same first two values and differ only in the closing
			// element: -255L here, -4271701247L on the next line.
			nonTerminalSymbols[156].SetRuleData(new long[] {45602245533959424L, 5693395054056524803L, -255L});
			nonTerminalSymbols[157].SetRuleData(new long[] {45602245533959424L, 5693395054056524803L, -4271701247L});
			nonTerminalSymbols[158].SetRuleData(new long[] {94297416303576320L, -1L});
			// Index 159 has four values, with -1L last.
			nonTerminalSymbols[159].SetRuleData(new long[] {45602246054053120L, -6916683902580863997L, 45320775791740672L, -1L});
			nonTerminalSymbols[160].SetRuleData(new long[] {101052821214004480L, -1L});
			nonTerminalSymbols[161].SetRuleData(new long[] {7422782113998636032L, -4273077503L});
			nonTerminalSymbols[162].SetRuleData(new long[] {7494839708489548800L, -4271308031L});
			nonTerminalSymbols[163].SetRuleData(new long[] {102178721154401280L, -1L});
			nonTerminalSymbols[164].SetRuleData(new long[] {93452991155340544L, -16734461L});
			nonTerminalSymbols[165].SetRuleData(new long[] {47009620132300032L, -1L});
			nonTerminalSymbols[166].SetRuleData(new long[] {102741671258817536L, -279902968254717L});
			nonTerminalSymbols[167].SetRuleData(new long[] {94297416253244672L, 5477222267647712259L, -71884957816782079L});
			nonTerminalSymbols[168].SetRuleData(new long[] {45602245500404992L, 3459609806384452611L, 216352015415771904L, -65201L});
			nonTerminalSymbols[169].SetRuleData(new long[] {45602245483627776L, 432518200462148358L, 217862306334339331L, 94297418467836274L, -1L});
			nonTerminalSymbols[170].SetRuleData(new long[] {98238071161684992L, -1L});
			// Index 171 receives the same single value as index 298. As with 47 and 265, the
			// duplicates are separate literals.
			nonTerminalSymbols[171].SetRuleData(new long[] {-4273208576L});
			nonTerminalSymbols[172].SetRuleData(new long[] {-4272094464L});
			// Index 173 repeats the middle value 5693395054056524803L used by indices 156, 157 and
			// 190. Index 191 uses a slightly different middle value, 5693395054056539907L, so it
			// does not belong to this match.
			nonTerminalSymbols[173].SetRuleData(new long[] {45602246305711360L, 5693395054056524803L, -255L});
			nonTerminalSymbols[174].SetRuleData(new long[] {105274946082767872L, 8719814918477543171L, -71640866221325567L});
			nonTerminalSymbols[175].SetRuleData(new long[] {44194870197421312L, -1L});
			nonTerminalSymbols[176].SetRuleData(new long[] {44194870331639040L, -1L});
			nonTerminalSymbols[177].SetRuleData(new long[] {56579769608897792L, -16737021L});
			nonTerminalSymbols[178].SetRuleData(new long[] {5914273800979712L, -280800616428541L});
			nonTerminalSymbols[179].SetRuleData(new long[] {8166073614664960L, -16737021L});
			nonTerminalSymbols[180].SetRuleData(new long[] {5477228170023470336L, -4284677375L});
			nonTerminalSymbols[181].SetRuleData(new long[] {5477228170208019712L, -4284677375L});
			// Index 182 gets four values.
			nonTerminalSymbols[182].SetRuleData(new long[] {5765452295907378176L, 5837516134802391809L, 432764491064673024L, -16678397L});
			nonTerminalSymbols[183].SetRuleData(new long[] {504690137226216448L, 107808240384966659L, -1L});
			nonTerminalSymbols[184].SetRuleData(new long[] {94578891078960384L, -1L});
			nonTerminalSymbols[185].SetRuleData(new long[] {108371164937782528L, -16691197L});
			nonTerminalSymbols[186].SetRuleData(new long[] {57424196501964032L, -71878360744459514L});
			nonTerminalSymbols[187].SetRuleData(new long[] {94578891380950272L, -1L});
			nonTerminalSymbols[188].SetRuleData(new long[] {94578891112514816L, -1L});
			nonTerminalSymbols[189].SetRuleData(new long[] {94578892135924992L, -1L});
			nonTerminalSymbols[190].SetRuleData(new long[] {45602245651399936L, 5693395054056524803L, -255L});
			// Index 191 closes with -255L like 156, 173 and 190, but its middle value differs from
			// theirs.
			nonTerminalSymbols[191].SetRuleData(new long[] {45602246238602496L, 5693395054056539907L, -255L});
			nonTerminalSymbols[192].SetRuleData(new long[] {93452996557603840L, -1L});
			nonTerminalSymbols[193].SetRuleData(new long[] {110622970992591872L, -1L});
			nonTerminalSymbols[194].SetRuleData(new long[] {5351325105849600L, -16737021L});
			nonTerminalSymbols[195].SetRuleData(new long[] {19143598964671744L, -280800616428541L});
			// Index 196 closes with -280800616461821L, close to but not the same as the closing
			// value of index 195 above.
			nonTerminalSymbols[196].SetRuleData(new long[] {26461946983417088L, -280800616461821L});
			nonTerminalSymbols[197].SetRuleData(new long[] {112030340188669184L, -71884957726700285L});
			nonTerminalSymbols[198].SetRuleData(new long[] {52076171910907136L, 216614798790540035L, -65375L});
			nonTerminalSymbols[199].SetRuleData(new long[] {-8213715794463095808L, -71836579305422079L, -1L});
			nonTerminalSymbols[200].SetRuleData(new long[] {112874770906940416L, -1L});
			nonTerminalSymbols[201].SetRuleData(new long[] {65586969585059072L, -280800616461309L});
			nonTerminalSymbols[202].SetRuleData(new long[] {57424195260450048L, -16737021L});
			nonTerminalSymbols[203].SetRuleData(new long[] {113437720793252864L, -1L});
			nonTerminalSymbols[204].SetRuleData(new long[] {132296544618742784L, -647671786762018813L, -255L});
			nonTerminalSymbols[205].SetRuleData(new long[] {59675996399535360L, 59675996248540423L, -1L});
			nonTerminalSymbols[206].SetRuleData(new long[] {-1092666325248L});
			// Index 207 receives six values.
			nonTerminalSymbols[207].SetRuleData(new long[] {18299172960797696L, 4540473068413272067L, 216270651538408192L, 4225424209150022L, 6558085765899757059L, -4289330432L});
			nonTerminalSymbols[208].SetRuleData(new long[] {115689516530074880L, 115689516613960967L, -4284873729L});
			nonTerminalSymbols[209].SetRuleData(new long[] {56861252336682240L, -1L});
			nonTerminalSymbols[210].SetRuleData(new long[] {56579770850411776L, -279701104843005L});
			// Index 211 receives eight values.
			nonTerminalSymbols[211].SetRuleData(new long[] {117096895792481280L, 216627992896578051L, 217860539441938590L, 117659841450934686L, 44476351834686975L, 116533964646228483L, -7060798004030038525L, -4267572480L});
			nonTerminalSymbols[212].SetRuleData(new long[] {21395403727635456L, -1L});
			nonTerminalSymbols[213].SetRuleData(new long[] {-4293328128L});
			nonTerminalSymbols[214].SetRuleData(new long[] {217587857001481472L, -1096088878946L});
			nonTerminalSymbols[215].SetRuleData(new long[] {45602245701731584L, -16735485L});
			// Index 216 opens a long series of arrays whose first element is 114282147585656064L.
			// The series takes in indices 216, 220, 221, 224, 229, 238, 240, 241, 243, 244, 248,
			// 250, 254, 260, 267, 273 through 275, 279 through 281, 286 and 313. The leading value
			// alone therefore does not pick out a symbol; the later elements do.
			nonTerminalSymbols[216].SetRuleData(new long[] {114282147585656064L, 216200282796720902L, 217863388666396874L, -6556394862943993452L, -1096877406719L});
			nonTerminalSymbols[217].SetRuleData(new long[] {-6412273745179507456L, -4284415231L});
			// Index 218 shares its first three values with index 262. The two differ only in their
			// last two elements.
			nonTerminalSymbols[218].SetRuleData(new long[] {119911645744137216L, -4754954913211896317L, 216676371353764609L, 132015070397006284L, -16674045L});
			nonTerminalSymbols[219].SetRuleData(new long[] {44194875515798528L, -1L});
			nonTerminalSymbols[220].SetRuleData(new long[] {114282147585656064L, 31528496362882054L, -4281072641L});
			nonTerminalSymbols[221].SetRuleData(new long[] {114282147585656064L, -6124050157710337533L, -4284677375L});
			nonTerminalSymbols[222].SetRuleData(new long[] {217587860776355072L, -1092314005346L});
			// Index 223 receives an array equal to the one index 311 receives.
			nonTerminalSymbols[223].SetRuleData(new long[] {38565373733438720L, -16692221L});
			nonTerminalSymbols[224].SetRuleData(new long[] {114282147585656064L, -7132855533643443197L, -256L});
			nonTerminalSymbols[225].SetRuleData(new long[] {217587860843463936L, -1092246896482L});
			nonTerminalSymbols[226].SetRuleData(new long[] {217586757456299264L, -1092230119287L});
			nonTerminalSymbols[227].SetRuleData(new long[] {134266867996099584L, -1L});
			nonTerminalSymbols[228].SetRuleData(new long[] {119348695975265536L, -1L});
			// Index 229 gets four values.
			nonTerminalSymbols[229].SetRuleData(new long[] {114282147585656064L, 216405891471115014L, -5403473371222113866L, -1092599216383L});
			nonTerminalSymbols[230].SetRuleData(new long[] {-5187295746012805888L, -4284284159L});
			nonTerminalSymbols[231].SetRuleData(new long[] {-3890263767576607488L, -256L});
			nonTerminalSymbols[232].SetRuleData(new long[] {44757823254627584L, -1L});
			nonTerminalSymbols[233].SetRuleData(new long[] {362260193452819456L, 504123581714701827L, -71568298468310267L, -4265802753L});
			nonTerminalSymbols[234].SetRuleData(new long[] {-4899065364072954624L, 432567678475174657L, -16663805L});
			nonTerminalSymbols[235].SetRuleData(new long[] {93452993101497600L, -1L});
			// Index 236 starts with the same value as index 107, but here the array closes with
			// -16757245L instead of -1L.
			nonTerminalSymbols[236].SetRuleData(new long[] {16891798261793792L, -16757245L});
			nonTerminalSymbols[237].SetRuleData(new long[] {17454755597190400L, -280607342863869L});
			nonTerminalSymbols[238].SetRuleData(new long[] {114282147585656064L, -4682897306289122301L, -255L});
			// Index 239 shares its first value 217306381286573312L and its closing -256L with
			// indices 245 and 276. Their middle values differ.
			nonTerminalSymbols[239].SetRuleData(new long[] {217306381286573312L, -6844346625657994815L, -256L});
			// Indices 240 and 241 differ only in the last digits of their second value.
			nonTerminalSymbols[240].SetRuleData(new long[] {114282147585656064L, -279653860219389L});
			nonTerminalSymbols[241].SetRuleData(new long[] {114282147585656064L, -279653860215805L});
			nonTerminalSymbols[242].SetRuleData(new long[] {127511470568309760L, -1L});
			nonTerminalSymbols[243].SetRuleData(new long[] {114282147585656064L, -5835819781558623229L, -4284677375L});
			nonTerminalSymbols[244].SetRuleData(new long[] {114282147585656064L, -5331416623293127677L, -4265213183L});
			nonTerminalSymbols[245].SetRuleData(new long[] {217306381286573312L, -6844346625540554296L, -256L});
			nonTerminalSymbols[246].SetRuleData(new long[] {26180479875220736L, -16691197L});
			nonTerminalSymbols[247].SetRuleData(new long[] {32091454386144512L, -16691197L});
			nonTerminalSymbols[248].SetRuleData(new long[] {114282147585656064L, 216655480703996931L, 125822620825485390L, -1L});
			nonTerminalSymbols[249].SetRuleData(new long[] {123852291039233280L, -16734973L});
			nonTerminalSymbols[250].SetRuleData(new long[] {114282147585656064L, -71548507239152892L, -16668669L});
			nonTerminalSymbols[251].SetRuleData(new long[] {16610325717779712L, -279598025552381L});
			// Index 252 carries nine values.
			nonTerminalSymbols[252].SetRuleData(new long[] {40254222570292224L, -8357835834879076861L, 216260755938214656L, 39128322613116967L, -7781375104050491389L, 216339920775873280L, 36032097684750547L, 8935986742813563395L, -4286971136L});
			nonTerminalSymbols[253].SetRuleData(new long[] {4252242675082003456L, -71577094557793536L, 216237666187150085L, -1092179787564L});
			nonTerminalSymbols[254].SetRuleData(new long[] {114282147585656064L, -279653860126461L});
			nonTerminalSymbols[255].SetRuleData(new long[] {123007866746635520L, -4264426746L});
			nonTerminalSymbols[256].SetRuleData(new long[] {131733595470627840L, -1L});
			nonTerminalSymbols[257].SetRuleData(new long[] {4788375940957440L, -16720637L});
			nonTerminalSymbols[258].SetRuleData(new long[] {21958349520307456L, -16720637L});
			// Index 259 carries ten values, the longest array passed anywhere in this method.
			nonTerminalSymbols[259].SetRuleData(new long[] {-7565200771453221888L, 216350915895624448L, 217860539576156323L, 6197804109899432443L, 216394896357393152L, 119348691395084450L, 24210155038246399L, 216338821256971014L, 45883722456826058L, -16668669L});
			nonTerminalSymbols[260].SetRuleData(new long[] {114282147585656064L, 216256357889737478L, 217863388666396874L, -2953515161047596652L, -1096877406719L});
			nonTerminalSymbols[261].SetRuleData(new long[] {-2809394043283110656L, -4284415231L});
			nonTerminalSymbols[262].SetRuleData(new long[] {119911645744137216L, -4754954913211896317L, 216676371353764609L, 113437721934102988L, -16640765L});
			nonTerminalSymbols[263].SetRuleData(new long[] {218144210036131072L, -16776740L});
			nonTerminalSymbols[264].SetRuleData(new long[] {-7060792091453750016L, -4284153088L});
			// Index 265 repeats the single value of index 47.
			nonTerminalSymbols[265].SetRuleData(new long[] {-4263640320L});
			nonTerminalSymbols[266].SetRuleData(new long[] {217586756751656192L, 216346517920219570L, -71883858198462030L, -16735997L});
			nonTerminalSymbols[267].SetRuleData(new long[] {114282147585656064L, 216227770587415302L, 217863697904042186L, -1944708844516605548L, -1096877406719L});
			// Index 268 closes with -4284873729L, the same closing value as indices 30 and 208.
			nonTerminalSymbols[268].SetRuleData(new long[] {135955714853242112L, 135955714937128199L, -4284873729L});
			nonTerminalSymbols[269].SetRuleData(new long[] {-2016761602555837184L, -4281793791L});
			nonTerminalSymbols[270].SetRuleData(new long[] {16891797943026688L, -1L});
			nonTerminalSymbols[271].SetRuleData(new long[] {-1800587726752119552L, -4284415231L});
			nonTerminalSymbols[272].SetRuleData(new long[] {137644570333873152L, -1152074953617446397L, -255L});
			nonTerminalSymbols[273].SetRuleData(new long[] {114282147585656064L, -16722941L});
			nonTerminalSymbols[274].SetRuleData(new long[] {114282147585656064L, 217862499607827459L, -7204907274949426791L, -4284677375L});
			nonTerminalSymbols[275].SetRuleData(new long[] {114282147585656064L, -1512364182232574973L, -255L});
			nonTerminalSymbols[276].SetRuleData(new long[] {217306381286573312L, -6844346624919797267L, -256L});
			nonTerminalSymbols[277].SetRuleData(new long[] {28713754665616640L, -16737021L});
			nonTerminalSymbols[278].SetRuleData(new long[] {32654404339565824L, -16737021L});
			nonTerminalSymbols[279].SetRuleData(new long[] {114282147585656064L, -3890264742534568957L, -4284677376L});
			nonTerminalSymbols[280].SetRuleData(new long[] {114282147585656064L, -3818207724022213629L, -4262788351L});
			nonTerminalSymbols[281].SetRuleData(new long[] {114282147585656064L, 217862499607782147L, -7132850779382939150L, -256L});
			nonTerminalSymbols[282].SetRuleData(new long[] {60520421329667328L, -1L});
			// Index 283 shares its first and last values with indices 40 and 56.
			nonTerminalSymbols[283].SetRuleData(new long[] {217862319219475456L, 217860535163748852L, 44476353243971744L, -16735997L});
			nonTerminalSymbols[284].SetRuleData(new long[] {217587862001091840L, -1091089268578L});
			// Index 285 has four values. Its first two are close but not equal.
			nonTerminalSymbols[285].SetRuleData(new long[] {-3890263475518897152L, -3890263475518832896L, -71692543283625216L, -1L});
			nonTerminalSymbols[286].SetRuleData(new long[] {114282147585656064L, -3890264742534570493L, 123007871427479040L, -71884957800463609L});
			nonTerminalSymbols[287].SetRuleData(new long[] {-503558028910066688L, -71876161700887807L, 216728048381461253L, 46446672343138816L, -1L});
			nonTerminalSymbols[288].SetRuleData(new long[] {47009628135032064L, -1L});
			nonTerminalSymbols[289].SetRuleData(new long[] {30402597630444544L, -1L});
			nonTerminalSymbols[290].SetRuleData(new long[] {-1090971826432L});
			// Index 291 receives five values.
			nonTerminalSymbols[291].SetRuleData(new long[] {217862336399344640L, 46446678282273278L, -143264163324295681L, 216346517869429505L, -65371L});
			nonTerminalSymbols[292].SetRuleData(new long[] {47009628218918144L, -1L});
			nonTerminalSymbols[293].SetRuleData(new long[] {10136399374386176L, 8143353028007717635L, -71928938288119040L});
			nonTerminalSymbols[294].SetRuleData(new long[] {217587862202418432L, -1090887941986L});
			nonTerminalSymbols[295].SetRuleData(new long[] {217023807536432384L, -254L});
			nonTerminalSymbols[296].SetRuleData(new long[] {217586756785210624L, 216346517920219653L, -71878356462796283L});
			nonTerminalSymbols[297].SetRuleData(new long[] {146088820138509312L, -1L});
			// Index 298 repeats the single value of index 171.
			nonTerminalSymbols[298].SetRuleData(new long[] {-4273208576L});
			nonTerminalSymbols[299].SetRuleData(new long[] {93452994712110336L, -1L});
			nonTerminalSymbols[300].SetRuleData(new long[] {149185044932658176L, -1L});
			nonTerminalSymbols[301].SetRuleData(new long[] {94578892152702208L, -1L});
			nonTerminalSymbols[302].SetRuleData(new long[] {-4260691200L});
			nonTerminalSymbols[303].SetRuleData(new long[] {38846848877921536L, -1L});
			nonTerminalSymbols[304].SetRuleData(new long[] {148903570056610816L, -1L});
			nonTerminalSymbols[305].SetRuleData(new long[] {148622095063122944L, -1L});
			nonTerminalSymbols[306].SetRuleData(new long[] {71779419911554304L, -1L});
			nonTerminalSymbols[307].SetRuleData(new long[] {35469149274834176L, -16725501L});
			nonTerminalSymbols[308].SetRuleData(new long[] {71779420045772032L, -1L});
			nonTerminalSymbols[309].SetRuleData(new long[] {45602245970167040L, -280774846655485L});
			// Index 310 has four values.
			nonTerminalSymbols[310].SetRuleData(new long[] {45602245450073344L, 362260579999681283L, 287951186147974659L, -1093891063645L});
			// Index 311 repeats the two values given to index 223.
			nonTerminalSymbols[311].SetRuleData(new long[] {38565373733438720L, -16692221L});
			nonTerminalSymbols[312].SetRuleData(new long[] {-4259970304L});
			nonTerminalSymbols[313].SetRuleData(new long[] {114282147585656064L, 1730227592423811331L, 1730227360495896322L, -1096877342974L});
			nonTerminalSymbols[314].SetRuleData(new long[] {46165198104626432L, -280766256690173L});
			nonTerminalSymbols[315].SetRuleData(new long[] {-4259708160L});
			// Index 316 is the last and highest index used. The grammar's nonterminal collection
			// must therefore provide at least 317 entries before this method runs.
			nonTerminalSymbols[316].SetRuleData(new long[] {59675994822477056L, -6556395206541794301L, -256L});
			}
        #endregion // CreateSyntaxRules
    }
}
