/*
 * Fills the non-terminal symbols of a Grammar with rule data for TSqlLanguage, using literal
 * tables rather than computed values. The single static method reads the grammar's
 * NonTerminalSymbols collection once, then calls SetRuleData on every index from 0 through 278 in
 * ascending order, once per index with no gaps or repeats. Each call passes its own array of
 * 64-bit values, one to thirty-five values long. Nothing here reads, checks or combines the
 * values; how they are read is up to SetRuleData. The method keeps no state of its own, and
 * everything it writes goes into the symbols of the grammar passed in.
 */
namespace Synetors.Documents.Parsing
{
	public sealed partial class TSqlLanguage : LanguageBase
	{
		/// <summary>
		/// Static and private, so it reads no instance field of TSqlLanguage and depends only on
		/// the grammar argument. A null grammar fails with a NullReferenceException on the first
		/// property access below, before any symbol receives data. A failure partway through, such
		/// as an index the collection cannot serve, leaves the lower-numbered symbols already set
		/// and the higher-numbered ones untouched.
		/// </summary>
		private static void CreateSyntaxRules(Grammar grammar)
		{
			// Read once into a local so all 279 calls below use the same collection reference
			// instead of reading the property each time. The literal indexes that follow assume
			// the collection has a symbol at every position from 0 to 278.
			NonTerminalSymbolCollection nonTerminalSymbols = grammar.NonTerminalSymbols;
			// Symbol 0 gets three values. Only the number in the brackets links an array to its
			// symbol. Moving an array to another line, or changing an index, gives that data to a
			// different symbol, and nothing in this method reports it.
			nonTerminalSymbols[0].SetRuleData(new long[] { 362260068898899200L, 218144880822688515L, -71605681756634723L });
			nonTerminalSymbols[1].SetRuleData(new long[] { -7060794286249147392L, -1092565661951L });
			nonTerminalSymbols[2].SetRuleData(new long[] { -8069599507999685376L, -1092901206527L });
			// Symbols 3 and 10 both end in -255L, and symbol 176 does as well. Matching last
			// values are common in this table, but the leading values still differ, so each array
			// has to stay with its own index.
			nonTerminalSymbols[3].SetRuleData(new long[] { -8501945067512855296L, -255L });
			nonTerminalSymbols[4].SetRuleData(new long[] { 117941320789722112L, 5693396157863201283L, 216828103967834882L, 203509718390604470L, 7999240034660279299L, -4247256318L });
			// Symbols 5 and 6 both have two-value arrays ending in -1L. Many of the two-value
			// arrays further down end the same way, with only the first value telling them apart.
			nonTerminalSymbols[5].SetRuleData(new long[] { 117378373839422464L, -1L });
			nonTerminalSymbols[6].SetRuleData(new long[] { 110904449375077632L, -1L });
			nonTerminalSymbols[7].SetRuleData(new long[] { -5259355536104422144L, -4268948735L });
			nonTerminalSymbols[8].SetRuleData(new long[] { 139333415932724480L, -1L });
			nonTerminalSymbols[9].SetRuleData(new long[] { 118504264200029440L, -16752125L });
			nonTerminalSymbols[10].SetRuleData(new long[] { -7060792087259446016L, -255L });
			// A one-value array: symbol 11 receives only -4266196224L, the same single value later
			// given to symbol 101. Arrays are not padded to a common length, so the number of
			// values in each literal is itself part of the data passed on.
			nonTerminalSymbols[11].SetRuleData(new long[] { -4266196224L });
			nonTerminalSymbols[12].SetRuleData(new long[] { 111748871654409216L, -279602320536573L });
			nonTerminalSymbols[13].SetRuleData(new long[] { 119067220277134592L, 119067220243580167L, -4269472769L });
			nonTerminalSymbols[14].SetRuleData(new long[] { 217587860759577856L, -1092330782329L });
			nonTerminalSymbols[15].SetRuleData(new long[] { 432345564278031616L, 110341496603084293L, -4266851329L });
			// Symbols 16 and 131 receive arrays with the same contents, 111748871654409216L
			// followed by -1L. They are still two separate array objects, because each call site
			// builds its own literal.
			nonTerminalSymbols[16].SetRuleData(new long[] { 111748871654409216L, -1L });
			// Symbols 17 and 18 share their first value, and their second values differ by exactly
			// one: -1092146232952L here against -1092146232953L on the next line. A single wrong
			// digit in this table goes through unnoticed, because this method never checks a
			// value.
			nonTerminalSymbols[17].SetRuleData(new long[] { 217587860944127232L, -1092146232952L });
			nonTerminalSymbols[18].SetRuleData(new long[] { 217587860944127232L, -1092146232953L });
			nonTerminalSymbols[19].SetRuleData(new long[] { 112874771510920192L, -8357834774022081789L, -4282055935L });
			nonTerminalSymbols[20].SetRuleData(new long[] { 112311820953519104L, -1L });
			nonTerminalSymbols[21].SetRuleData(new long[] { 123289345665991680L, -1L });
			nonTerminalSymbols[22].SetRuleData(new long[] { -7925484315393981184L, -4268555519L });
			nonTerminalSymbols[23].SetRuleData(new long[] { -7709311533229865728L, -4268358911L });
			nonTerminalSymbols[24].SetRuleData(new long[] { 44757826459075584L, 1081708954024695555L, 216564221147415297L, -1093991726918L });
			nonTerminalSymbols[25].SetRuleData(new long[] { 108089695816320000L, -9078410856135295997L, 216571917744603905L, -1093354192527L });
			nonTerminalSymbols[26].SetRuleData(new long[] { 124696720633431040L, -16663549L });
			// Symbol 27 gets the longest array in the method, thirty-five values. Spreading it
			// over several lines changes nothing at run time; only the order of the values inside
			// the braces reaches SetRuleData.
			nonTerminalSymbols[27].SetRuleData(new long[] { 
				9010498293138432L,
				-8574003742250302715L,
				-8718118930304990463L,
				109498159718204161L,
				52076171894194175L,
				-8574003742242307323L,
				-8718118930304990463L,
				109498159718204161L,
				83319896590778367L,
				432475319568514819L,
				216612599675552517L,
				216446577688904069L,
				20550973042917447L,
				-8574003742250499323L,
				-71629871103606015L,
				89230887646266367L,
				112593295812789510L,
				2955212377538266371L,
				-8069604419344988672L,
				217861627704574721L,
				216604903152681148L,
				432344471242473872L,
				110622985957758979L,
				-71860768545438972L,
				-4034374244140743421L,
				217300369993434624L,
				-8861959263266602608L,
				-4322609877248639231L,
				217586754587395328L,
				109497071186411913L,
				361978293274411007L,
				216612599717005571L,
				-279804167389005L,
				4468416539527234563L,
				-4273143039L
			});
			// After symbol 27's multi-line array, the one-line form resumes with symbol 28. As
			// everywhere in this method, the bracketed index, not the position in the source,
			// decides which symbol is set.
			nonTerminalSymbols[28].SetRuleData(new long[] { 110622970405389568L, 24491622448432134L, -71629871101770753L });
			// The single value -4266917120L given to symbol 29 is also the whole array for symbols
			// 135, 139, 175 and 195. That makes five symbols with identical one-value arrays.
			nonTerminalSymbols[29].SetRuleData(new long[] { -4266917120L });
			nonTerminalSymbols[30].SetRuleData(new long[] { 143837018915537920L, -4754954595384316925L, -4265671935L });
			nonTerminalSymbols[31].SetRuleData(new long[] { 138770468646880512L, -16677629L });
			nonTerminalSymbols[32].SetRuleData(new long[] { 183243514967164160L, -16677629L });
			nonTerminalSymbols[33].SetRuleData(new long[] { 126385570544026624L, -279537896013309L });
			// Symbols 34, 35 and 36 have two-value arrays that differ only in the first value,
			// each followed by -1L.
			nonTerminalSymbols[34].SetRuleData(new long[] { 126104094560683264L, -1L });
			nonTerminalSymbols[35].SetRuleData(new long[] { 126104094493574400L, -1L });
			nonTerminalSymbols[36].SetRuleData(new long[] { 126104094611014912L, -1L });
			nonTerminalSymbols[37].SetRuleData(new long[] { 127511470501200896L, -279520716143101L });
			nonTerminalSymbols[38].SetRuleData(new long[] { 103023147594482944L, -16662525L });
			// Symbols 38, 39 and 40 share the second value -16662525L. In the same way, symbols 42
			// to 46 share -16661501L, and symbols 53 and 55 to 60 share -16658941L; only the first
			// value in each array differs.
			nonTerminalSymbols[39].SetRuleData(new long[] { 108934122105406720L, -16662525L });
			nonTerminalSymbols[40].SetRuleData(new long[] { 107808222198564096L, -16662525L });
			nonTerminalSymbols[41].SetRuleData(new long[] { 128637370475152384L, -3746148493601682941L, -4264754431L });
			nonTerminalSymbols[42].SetRuleData(new long[] { 108371172219094272L, -16661501L });
			nonTerminalSymbols[43].SetRuleData(new long[] { 107245272312251648L, -16661501L });
			nonTerminalSymbols[44].SetRuleData(new long[] { 102460197708170496L, -16661501L });
			nonTerminalSymbols[45].SetRuleData(new long[] { 103586097615013120L, -16661501L });
			nonTerminalSymbols[46].SetRuleData(new long[] { 104149047568434432L, -16661501L });
			nonTerminalSymbols[47].SetRuleData(new long[] { 130326220402525184L, -279477766467581L });
			// Symbols 48, 49, 50 and 52 each pair a different first value with -1L. Symbol 51,
			// between them, gets eight values.
			nonTerminalSymbols[48].SetRuleData(new long[] { 125822613359625472L, -1L });
			nonTerminalSymbols[49].SetRuleData(new long[] { 125822613443511552L, -1L });
			nonTerminalSymbols[50].SetRuleData(new long[] { 125822618107577600L, -1L });
			nonTerminalSymbols[51].SetRuleData(new long[] { 131452121014010880L, -2881457322196872189L, 216692864029426433L, 133703920425042391L, -2449111723609564157L, 216703859146294017L, 136800145353408996L, -1L });
			nonTerminalSymbols[52].SetRuleData(new long[] { 125822614886352128L, -1L });
			nonTerminalSymbols[53].SetRuleData(new long[] { 104430522645808384L, -16658941L });
			nonTerminalSymbols[54].SetRuleData(new long[] { 8791875303355122944L, 130045833016247041L, -1L });
			nonTerminalSymbols[55].SetRuleData(new long[] { 105837897529361664L, -16658941L });
			nonTerminalSymbols[56].SetRuleData(new long[] { 105556422552651008L, -16658941L });
			nonTerminalSymbols[57].SetRuleData(new long[] { 106682322459493632L, -16658941L });
			nonTerminalSymbols[58].SetRuleData(new long[] { 106119372506072320L, -16658941L });
			nonTerminalSymbols[59].SetRuleData(new long[] { 104993472599229696L, -16658941L });
			nonTerminalSymbols[60].SetRuleData(new long[] { 105274947575940352L, -16658941L });
			nonTerminalSymbols[61].SetRuleData(new long[] { 8166080510100736L, -4034380763833972733L, -255L });
			nonTerminalSymbols[62].SetRuleData(new long[] { 54609451667358976L, 1297883076168260867L, -4265082112L });
			// Symbols 62, 64 and 68 all start with 54609451667358976L, but their arrays have two
			// or three values and differ after the first.
			nonTerminalSymbols[63].SetRuleData(new long[] { 43068977622222080L, -16654333L });
			nonTerminalSymbols[64].SetRuleData(new long[] { 54609451667358976L, -279413342037757L });
			nonTerminalSymbols[65].SetRuleData(new long[] { 135392769832322048L, -1L });
			nonTerminalSymbols[66].SetRuleData(new long[] { 128355894508586240L, 128355894475031815L, -4269472769L });
			nonTerminalSymbols[67].SetRuleData(new long[] { 49261427109856512L, 28432292758276099L, -16665597L });
			nonTerminalSymbols[68].SetRuleData(new long[] { 54609451667358976L, 361978778605367043L, -279602320612093L });
			// Symbols 69 and 70 share the first value 45883727389328640L and differ in the second.
			nonTerminalSymbols[69].SetRuleData(new long[] { 45883727389328640L, -16726781L });
			nonTerminalSymbols[70].SetRuleData(new long[] { 45883727389328640L, -280628817772029L });
			nonTerminalSymbols[71].SetRuleData(new long[] { 137363094988063744L, -1L });
			nonTerminalSymbols[72].SetRuleData(new long[] { 137081615447950592L, -1L });
			nonTerminalSymbols[73].SetRuleData(new long[] { 137926045293806592L, -1L });
			nonTerminalSymbols[74].SetRuleData(new long[] { 5069856319931648L, -16652541L });
			nonTerminalSymbols[75].SetRuleData(new long[] { 138488995280782336L, -1L });
			nonTerminalSymbols[76].SetRuleData(new long[] { 60801901742195968L, -16652029L });
			nonTerminalSymbols[77].SetRuleData(new long[] { 139333420244468736L, -1L });
			nonTerminalSymbols[78].SetRuleData(new long[] { 138207519582651392L, -1L });
			nonTerminalSymbols[79].SetRuleData(new long[] { -4265082112L });
			nonTerminalSymbols[80].SetRuleData(new long[] { 217587861850096896L, -1091240263289L });
			// Symbol 81 gets six values, one of the longer one-line arrays in this part of the
			// table.
			nonTerminalSymbols[81].SetRuleData(new long[] { 3891955048489682176L, 140459318507208448L, 216652182135604995L, 110060036020961676L, 216652182135548931L, -71629866834919028L });
			nonTerminalSymbols[82].SetRuleData(new long[] { 103023147191829504L, 504873762152841989L, -71586990150712571L, -16677629L });
			nonTerminalSymbols[83].SetRuleData(new long[] { -8574007096574147584L, 109497072897689089L, -4261346305L });
			nonTerminalSymbols[84].SetRuleData(new long[] { 217587862034646272L, -1091055713913L });
			nonTerminalSymbols[85].SetRuleData(new long[] { 139333418147316736L, -1L });
			nonTerminalSymbols[86].SetRuleData(new long[] { 216729147983332352L, 4180184986571178423L, 216317930537419520L, 85290219565416627L, 6413971763234942979L, -4274978047L });
			nonTerminalSymbols[87].SetRuleData(new long[] { 143555545163564032L, -1L });
			nonTerminalSymbols[88].SetRuleData(new long[] { 110341496619861248L, -1L });
			nonTerminalSymbols[89].SetRuleData(new long[] { 109778546632885504L, -1L });
			nonTerminalSymbols[90].SetRuleData(new long[] { 123570821867439360L, -1L });
			nonTerminalSymbols[91].SetRuleData(new long[] { -215322851102489600L, -8357829890669018367L, -791782516686585087L, -4269276415L });
			// Symbols 92 and 93 receive the same one-value array, -4262132992L, which symbol 199
			// also receives.
			nonTerminalSymbols[92].SetRuleData(new long[] { -4262132992L });
			nonTerminalSymbols[93].SetRuleData(new long[] { -4262132992L });
			nonTerminalSymbols[94].SetRuleData(new long[] { 110622965053457664L, -5115244661517979901L, -4269473023L });
			nonTerminalSymbols[95].SetRuleData(new long[] { 146651770108707840L, -279258723119869L });
			nonTerminalSymbols[96].SetRuleData(new long[] { 146088820104954880L, 1369940966559058179L, -254L });
			nonTerminalSymbols[97].SetRuleData(new long[] { 110341498079479040L, 155377507254774787L, -4267179258L });
			nonTerminalSymbols[98].SetRuleData(new long[] { 110622967888807168L, -5475531042569714173L, -4269473023L });
			nonTerminalSymbols[99].SetRuleData(new long[] { 122726395746124800L, -1L });
			nonTerminalSymbols[100].SetRuleData(new long[] { 110622967905584384L, -5475531042569713661L, 2883153709800686337L, -1092397890046L });
			nonTerminalSymbols[101].SetRuleData(new long[] { -4266196224L });
			nonTerminalSymbols[102].SetRuleData(new long[] { 110622967922361600L, 793479638730017283L, 216748939117265666L, 432952507615281541L, -16668669L });
			nonTerminalSymbols[103].SetRuleData(new long[] { -4261018880L });
			nonTerminalSymbols[104].SetRuleData(new long[] { -8501949369392233472L, 216606002615223041L, -279159922294246L });
			nonTerminalSymbols[105].SetRuleData(new long[] { 152562743092904960L, -1L });
			nonTerminalSymbols[106].SetRuleData(new long[] { 110622967922361600L, -8718122134326467837L, 81912525582697473L, 287950159650825219L, 432952507615281541L, -16668669L });
			nonTerminalSymbols[107].SetRuleData(new long[] { 217587862437299456L, -1090653060729L });
			// Symbol 108 gets thirteen values, the longest array written on a single line in this
			// method. Only the arrays of symbols 27, 208 and 244, which are written across several
			// lines, are longer.
			nonTerminalSymbols[108].SetRuleData(new long[] { 8287467941205967872L, 8935992678443647745L, -71462745338084608L, 216580713819144965L, 216301437959733791L, 217860539173503347L, 112593295443689645L, 104430517931410943L, 76564517953310723L, 432065807288201987L, 1297882805585369347L, 1297882796995708674L, -1092985028862L });
			nonTerminalSymbols[109].SetRuleData(new long[] { 217305286271239424L, -1098118922218L });
			nonTerminalSymbols[110].SetRuleData(new long[] { 110622967939138816L, 2378746707564399619L, -8069604427934923262L, 217586760593702657L, 216604903152550242L, -6051713092264197612L, -71450650617053439L });
			nonTerminalSymbols[111].SetRuleData(new long[] { 217587862537962752L, -1090552397433L });
			nonTerminalSymbols[112].SetRuleData(new long[] { 150592418255930624L, 123570820625925126L, -1L });
			nonTerminalSymbols[113].SetRuleData(new long[] { -4266065152L });
			// Symbols 114 through 123 each receive the same one-value array, -4266392832L. Symbols
			// 245, 246 and 270 receive it too, so thirteen symbols in all get this single value.
			nonTerminalSymbols[114].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[115].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[116].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[117].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[118].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[119].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[120].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[121].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[122].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[123].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[124].SetRuleData(new long[] { 144962920718205952L, -279112694225661L });
			// Symbol 125 gets five values, the last being -1L.
			nonTerminalSymbols[125].SetRuleData(new long[] { 217863470270710784L, 217860541656531496L, 432952507615281653L, -71455044502706173L, -1L });
			nonTerminalSymbols[126].SetRuleData(new long[] { 217864071566198016L, -64961L });
			nonTerminalSymbols[127].SetRuleData(new long[] { 155377493178778880L, -4267179258L });
			nonTerminalSymbols[128].SetRuleData(new long[] { 217863332831757312L, 216608201703883304L, 217864002846720551L, -65112L });
			nonTerminalSymbols[129].SetRuleData(new long[] { 123570819887727872L, -8862237511380793085L, -255L });
			nonTerminalSymbols[130].SetRuleData(new long[] { 2955205870730216704L, -254L });
			nonTerminalSymbols[131].SetRuleData(new long[] { 111748871654409216L, -1L });
			nonTerminalSymbols[132].SetRuleData(new long[] { 156221919769854976L, 3675784134686551811L, -4258004222L });
			nonTerminalSymbols[133].SetRuleData(new long[] { 64742552473109760L, -279104104289277L });
			// Symbols 134 and 138 share their second and third values, 3315496143021963011L and
			// -4269473022L, and differ only in the first.
			nonTerminalSymbols[134].SetRuleData(new long[] { 144118493204382976L, 3315496143021963011L, -4269473022L });
			nonTerminalSymbols[135].SetRuleData(new long[] { -4266917120L });
			nonTerminalSymbols[136].SetRuleData(new long[] { 110622966949283072L, -279804183991805L });
			nonTerminalSymbols[137].SetRuleData(new long[] { 94297425027728640L, -279104104288253L });
			nonTerminalSymbols[138].SetRuleData(new long[] { 157910767063205120L, 3315496143021963011L, -4269473022L });
			nonTerminalSymbols[139].SetRuleData(new long[] { -4266917120L });
			nonTerminalSymbols[140].SetRuleData(new long[] { 159318144647890176L, -1296191382938836477L, -255L });
			nonTerminalSymbols[141].SetRuleData(new long[] { 4396360040706278400L, -71457247793511680L, 17173289330410245L, 216194789509487363L, -64990L });
			nonTerminalSymbols[142].SetRuleData(new long[] { 155940442226230528L, -16677629L });
			nonTerminalSymbols[143].SetRuleData(new long[] { -4258659584L });
			nonTerminalSymbols[144].SetRuleData(new long[] { 43913412165895424L, 73749745352508421L, 61646348482544131L, 287951336472248319L, -65372L });
			nonTerminalSymbols[145].SetRuleData(new long[] { 39128323284206592L, -280388299606269L });
			nonTerminalSymbols[146].SetRuleData(new long[] { 3603730729114207488L, 160444061067051777L, -1L });
			nonTerminalSymbols[147].SetRuleData(new long[] { 122444919997662464L, 76283021065651206L, -4269472769L });
			nonTerminalSymbols[148].SetRuleData(new long[] { 110622968643781888L, -279804183998461L });
			nonTerminalSymbols[149].SetRuleData(new long[] { 161569944763565056L, -1L });
			nonTerminalSymbols[150].SetRuleData(new long[] { -8574008604107668480L, -8718118925998423295L, 109498159729804033L, 104430517478426111L, -16629501L });
			// Symbol 151 gets eight values, matching the length of symbol 51's array.
			nonTerminalSymbols[151].SetRuleData(new long[] { 47572572417754112L, -8141663177319354365L, 216338821264179968L, 63335171566534846L, -719730471721700861L, 216469663154897664L, 87260546499543324L, -279937328000509L });
			nonTerminalSymbols[152].SetRuleData(new long[] { 110622970321503488L, -8718117834996958461L, 109498159729410817L, -1L });
			nonTerminalSymbols[153].SetRuleData(new long[] { 123570820021945344L, -1L });
			nonTerminalSymbols[154].SetRuleData(new long[] { 217587863309714688L, -1089780645497L });
			nonTerminalSymbols[155].SetRuleData(new long[] { 165792069565219840L, -1L });
			nonTerminalSymbols[156].SetRuleData(new long[] { 164103219721733120L, -16627709L });
			nonTerminalSymbols[157].SetRuleData(new long[] { -4262526208L });
			nonTerminalSymbols[158].SetRuleData(new long[] { 110622968828331264L, -279804183951101L });
			nonTerminalSymbols[159].SetRuleData(new long[] { 110622965422556416L, -279804183951101L });
			nonTerminalSymbols[160].SetRuleData(new long[] { 217587863427155200L, -1089663204985L });
			nonTerminalSymbols[161].SetRuleData(new long[] { -8574003758260616192L, -8718118925998095615L, 109498159730131713L, -1L });
			nonTerminalSymbols[162].SetRuleData(new long[] { 80786619166295296L, 362260790453045507L, 287951396601431811L, -65147L });
			nonTerminalSymbols[163].SetRuleData(new long[] { 166917969656611840L, -1L });
			// Symbols 164 and 165 share the first value 139051939496396032L and differ in the
			// second.
			nonTerminalSymbols[164].SetRuleData(new long[] { 139051939496396032L, -16670973L });
			nonTerminalSymbols[165].SetRuleData(new long[] { 139051939496396032L, -278923715698941L });
			nonTerminalSymbols[166].SetRuleData(new long[] { 116815415463838976L, -1L });
			nonTerminalSymbols[167].SetRuleData(new long[] { 168888286088201472L, -16668157L });
			nonTerminalSymbols[168].SetRuleData(new long[] { 86697592888689920L, -16668157L });
			nonTerminalSymbols[169].SetRuleData(new long[] { 168888285568107776L, 217864230479748099L, 217301293411467865L, -1089461878186L });
			nonTerminalSymbols[170].SetRuleData(new long[] { 216303636966671616L, -6556396542259953408L, -255L });
			nonTerminalSymbols[171].SetRuleData(new long[] { 170577134774060288L, -1L });
			nonTerminalSymbols[172].SetRuleData(new long[] { 66431396981441536L, -1L });
			nonTerminalSymbols[173].SetRuleData(new long[] { -8574003757925071872L, -71629871090367743L, -1L });
			nonTerminalSymbols[174].SetRuleData(new long[] { 217587863762699520L, -1089327660665L });
			nonTerminalSymbols[175].SetRuleData(new long[] { -4266917120L });
			nonTerminalSymbols[176].SetRuleData(new long[] { -8069604415050021376L, -255L });
			nonTerminalSymbols[177].SetRuleData(new long[] { 52357646031979776L, 8623601411L, -71574895522741499L, -1L });
			nonTerminalSymbols[178].SetRuleData(new long[] { 124133769908258048L, 8287473262642463494L, 217306374335496961L, 218142011130314970L, -65292L });
			nonTerminalSymbols[179].SetRuleData(new long[] { 171703040267715840L, 171703040888472839L, -1L });
			nonTerminalSymbols[180].SetRuleData(new long[] { 70372044340134912L, -16620797L });
			nonTerminalSymbols[181].SetRuleData(new long[] { 7494834647306863872L, 2666979802732560128L, 216416886598402816L, -65100L });
			nonTerminalSymbols[182].SetRuleData(new long[] { -7132854584455330560L, -6844620401134074368L, -4254792960L });
			nonTerminalSymbols[183].SetRuleData(new long[] { 7350725624354505984L, 173391894506833410L, -1L });
			nonTerminalSymbols[184].SetRuleData(new long[] { 119911645207266560L, -16677629L });
			// Symbol 185 gets seven values, and its first two values differ only in their lower
			// digits.
			nonTerminalSymbols[185].SetRuleData(new long[] { -7493144410070907904L, -7493144410070843646L, 111467406502724354L, -8574003737977050109L, -71629871101902079L, 186902686761944326L, -1L });
			nonTerminalSymbols[186].SetRuleData(new long[] { 182962043748549632L, -1L });
			nonTerminalSymbols[187].SetRuleData(new long[] { 6125740257507083264L, 7711008451622993665L, 7711008666371294978L, -254L });
			nonTerminalSymbols[188].SetRuleData(new long[] { 174799265665844480L, 174799265632290055L, -4269472769L });
			nonTerminalSymbols[189].SetRuleData(new long[] { 139333413332255744L, -1L });
			nonTerminalSymbols[190].SetRuleData(new long[] { 5765454748333769984L, -9150463410347768320L, 173110435022701312L, 433045966120188675L, -16613373L });
			nonTerminalSymbols[191].SetRuleData(new long[] { 5765454748333769984L, 175925169448224257L, 216848994750592003L, 217864367918940795L, -64896L });
			nonTerminalSymbols[192].SetRuleData(new long[] { 125259668556809472L, -4279958778L });
			nonTerminalSymbols[193].SetRuleData(new long[] { 217304190081500160L, 218142016062816883L, -64961L });
			nonTerminalSymbols[194].SetRuleData(new long[] { -4269014272L });
			nonTerminalSymbols[195].SetRuleData(new long[] { -4266917120L });
			nonTerminalSymbols[196].SetRuleData(new long[] { 177332538661078272L, 177332540422685959L, -1L });
			nonTerminalSymbols[197].SetRuleData(new long[] { 177895494402638848L, -1L });
			nonTerminalSymbols[198].SetRuleData(new long[] { -5187300507504016384L, 22239829999944705L, -5187300644942905345L, -8357829890662268159L, 216643385999688449L, -1091206708808L });
			nonTerminalSymbols[199].SetRuleData(new long[] { -4262132992L });
			// Symbols 200 and 201 receive arrays with identical contents, 55453875657966592L
			// followed by -1L.
			nonTerminalSymbols[200].SetRuleData(new long[] { 55453875657966592L, -1L });
			nonTerminalSymbols[201].SetRuleData(new long[] { 55453875657966592L, -1L });
			nonTerminalSymbols[202].SetRuleData(new long[] { 3819897463041754624L, 3819898588323186434L, -254L });
			nonTerminalSymbols[203].SetRuleData(new long[] { -1296187863800281856L, -4253154559L });
			nonTerminalSymbols[204].SetRuleData(new long[] { 56861244887598336L, -16613629L });
			nonTerminalSymbols[205].SetRuleData(new long[] { 216319030146171904L, -279774102617673L });
			nonTerminalSymbols[206].SetRuleData(new long[] { 110622967989470464L, 110060036021191171L, -71629866851466749L });
			nonTerminalSymbols[207].SetRuleData(new long[] { 181273194324493312L, -16611325L });
			// Symbol 208 gets eighteen values, the second-longest array here, written one value
			// per line like those of symbols 27 and 244.
			nonTerminalSymbols[208].SetRuleData(new long[] { 
				216325627182384128L,
				432064677728420057L,
				216325627118355204L,
				432065510952075447L,
				216374005638234884L,
				432064793692536971L,
				432065583949835011L,
				432065807288135427L,
				287949833233266691L,
				-1800594713002835818L,
				-1800594708707803392L,
				-8069605334172958976L,
				-8069605325583024383L,
				217299652733959937L,
				288229278670324002L,
				-1800594296391008006L,
				-1800593969973428480L,
				-4266392832L
			});
			// Symbol 209 is the first index after the eighteen-value array, which keeps the
			// indexes continuous across the multi-line literal.
			nonTerminalSymbols[209].SetRuleData(new long[] { 8575699034617218048L, -3025567931866152192L, 216604903076201216L, 216602704129491590L, -279804167388538L });
			nonTerminalSymbols[210].SetRuleData(new long[] { 217306385245996288L, -5475531128468864690L, -255L });
			nonTerminalSymbols[211].SetRuleData(new long[] { 39972750395376896L, 361978658346338563L, 362260747503372035L, -279022499952893L, -16677629L });
			nonTerminalSymbols[212].SetRuleData(new long[] { -8429891277138033408L, -254L });
			nonTerminalSymbols[213].SetRuleData(new long[] { -6844620400261659392L, -6268166037275605502L, 217864569782468354L, -64896L });
			nonTerminalSymbols[214].SetRuleData(new long[] { 184087939242984704L, 184087939863741703L, -1L });
			nonTerminalSymbols[215].SetRuleData(new long[] { 217586761147286784L, 109497071622619529L, -71566099454032897L });
			nonTerminalSymbols[216].SetRuleData(new long[] { -7925484317491133184L, 186902694127142402L, -16609277L });
			nonTerminalSymbols[217].SetRuleData(new long[] { 361979654779045120L, 362260721733501187L, -279048269756669L, 186339758930461446L, -4251516154L });
			nonTerminalSymbols[218].SetRuleData(new long[] { 23928671790367744L, -1L });
			nonTerminalSymbols[219].SetRuleData(new long[] { 125259668556809472L, 7062494163990020870L, -4274257151L });
			nonTerminalSymbols[220].SetRuleData(new long[] { 120474591268373760L, -1L });
			nonTerminalSymbols[221].SetRuleData(new long[] { 139051942935725312L, -1L });
			nonTerminalSymbols[222].SetRuleData(new long[] { 10136399995143424L, -16629245L });
			nonTerminalSymbols[223].SetRuleData(new long[] { 139051939378955520L, -1L });
			nonTerminalSymbols[224].SetRuleData(new long[] { 217587864752555264L, -1088337804921L });
			nonTerminalSymbols[225].SetRuleData(new long[] { -7132851881125936128L, 72080696768005634L, -279774119221501L, -8646065021324556795L, 6413970672313499393L, 216637888517897984L, -1091206708877L });
			nonTerminalSymbols[226].SetRuleData(new long[] { 216261855507973120L, 217300365714849950L, 432344471896785262L, 7927181452779826179L, -1091206643967L });
			nonTerminalSymbols[227].SetRuleData(new long[] { 141022269232317440L, -1L });
			nonTerminalSymbols[228].SetRuleData(new long[] { 189154493873718272L, -1L });
			nonTerminalSymbols[229].SetRuleData(new long[] { 190280389384930560L, -16677629L });
			nonTerminalSymbols[230].SetRuleData(new long[] { 10136401337320704L, 110060036021199619L, -16604413L });
			nonTerminalSymbols[231].SetRuleData(new long[] { 217305287395312896L, -1098118922218L });
			nonTerminalSymbols[232].SetRuleData(new long[] { 190561869025707008L, -6340220934074227197L, -254L });
			nonTerminalSymbols[233].SetRuleData(new long[] { 93171527167706368L, -16605437L });
			// Symbols 233 and 234 share the first value 93171527167706368L. Symbols 233, 235 and
			// 236 also share the second value -16605437L.
			nonTerminalSymbols[234].SetRuleData(new long[] { 93171527167706368L, -278593003319805L });
			nonTerminalSymbols[235].SetRuleData(new long[] { 28713757500966144L, -16605437L });
			nonTerminalSymbols[236].SetRuleData(new long[] { 45039306150184192L, -16605437L });
			nonTerminalSymbols[237].SetRuleData(new long[] { 217587865037767936L, 362257206974022023L, -279344622590973L });
			nonTerminalSymbols[238].SetRuleData(new long[] { 4252242580592657664L, 216375105149928192L, 96267745670398255L, 287950211190446339L, 109497072746693001L, -1L });
			nonTerminalSymbols[239].SetRuleData(new long[] { 193095144050983936L, -278519988703485L });
			nonTerminalSymbols[240].SetRuleData(new long[] { 9573449739732224L, -1L });
			nonTerminalSymbols[241].SetRuleData(new long[] { 67838769918838016L, -16724221L });
			nonTerminalSymbols[242].SetRuleData(new long[] { 94578892706350336L, 119911642002818310L, -1L });
			nonTerminalSymbols[243].SetRuleData(new long[] { 193939559485211904L, -1L });
			// Symbol 244 gets fourteen values, the third-longest array in the method, and its last
			// value is -1L.
			nonTerminalSymbols[244].SetRuleData(new long[] { 
				361415412040401920L,
				110622985957732355L,
				-279804183924221L,
				433106443437086723L,
				101334307356214021L,
				-8574003742231690491L,
				-71629871084535039L,
				-71295619477536769L,
				433106439165969157L,
				-71661756941401339L,
				217586757892507135L,
				109497076051804553L,
				195065483210523647L,
				-1L
			});
			// Symbols 245 and 246 repeat the single value -4266392832L also given to symbols 114
			// through 123 and 270.
			nonTerminalSymbols[245].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[246].SetRuleData(new long[] { -4266392832L });
			nonTerminalSymbols[247].SetRuleData(new long[] { 216602704129426688L, 362257195968167967L, 504123096383457027L, 432638047231083269L, 216931458047607557L, -65147L });
			nonTerminalSymbols[248].SetRuleData(new long[] { 27024902859195648L, 3099529352250374L, -1L });
			nonTerminalSymbols[249].SetRuleData(new long[] { 195909883634320640L, 195909888885589255L, -1L });
			nonTerminalSymbols[250].SetRuleData(new long[] { 1514060503440360704L, 8287473262648689408L, -4262526207L });
			nonTerminalSymbols[251].SetRuleData(new long[] { 196472833587741952L, -1L });
			nonTerminalSymbols[252].SetRuleData(new long[] { 1514060503440360704L, -4249156864L });
			nonTerminalSymbols[253].SetRuleData(new long[] { 110622969549751552L, 110060036021206275L, -71629866851451645L });
			nonTerminalSymbols[254].SetRuleData(new long[] { 202383818567648256L, -1L });
			// Symbol 255 gets nine values, the longest one-line array in this last part of the
			// table.
			nonTerminalSymbols[255].SetRuleData(new long[] { -5115240346350844672L, 139333412359177473L, 216225571641163775L, 5693399868781822672L, -8069599514514554112L, -3385860806879672832L, 216966642419565314L, 865543249966596485L, -1087717046783L });
			nonTerminalSymbols[256].SetRuleData(new long[] { -4538776291049798400L, -254L });
			nonTerminalSymbols[257].SetRuleData(new long[] { 199006118914229248L, -16595965L });
			nonTerminalSymbols[258].SetRuleData(new long[] { -4250552790033234688L, -256L });
			nonTerminalSymbols[259].SetRuleData(new long[] { 110622965087012096L, -279804183974397L });
			nonTerminalSymbols[260].SetRuleData(new long[] { 217863057953850368L, 216428981308555973L, -278429794172763L });
			nonTerminalSymbols[261].SetRuleData(new long[] { 110622970321503488L, 110060036021208835L, -71629866851449085L });
			nonTerminalSymbols[262].SetRuleData(new long[] { 202102343758709760L, -16594429L });
			nonTerminalSymbols[263].SetRuleData(new long[] { 104430526856889600L, -71834380279086332L, -1L });
			nonTerminalSymbols[264].SetRuleData(new long[] { 62772220841362432L, 6630144373550033411L, 216190387198165760L, -65521L });
			nonTerminalSymbols[265].SetRuleData(new long[] { 104430516069139712L, 216468563639206660L, -71271430221791008L });
			nonTerminalSymbols[266].SetRuleData(new long[] { 63898121704506624L, 362261374568597763L, 287951980716984067L, -65147L });
			nonTerminalSymbols[267].SetRuleData(new long[] { -4262526208L });
			nonTerminalSymbols[268].SetRuleData(new long[] { 8287468237558711296L, -5475526129151376639L, 105837915572208384L, -16674813L });
			nonTerminalSymbols[269].SetRuleData(new long[] { -1656474723103210496L, 93454086030295808L, 216641186977874943L, 216218974587650437L, 109497072763470217L, -1L });
			nonTerminalSymbols[270].SetRuleData(new long[] { -4266392832L });
			// Symbols 271 and 272 receive the single value -4268752128L, which no other symbol in
			// this method receives.
			nonTerminalSymbols[271].SetRuleData(new long[] { -4268752128L });
			nonTerminalSymbols[272].SetRuleData(new long[] { -4268752128L });
			nonTerminalSymbols[273].SetRuleData(new long[] { 217584559842329856L, 216603803641053580L, -1224132783861988946L, 8287469440149618433L, -4247518463L });
			nonTerminalSymbols[274].SetRuleData(new long[] { -3097625520489954048L, -2953510321374689790L, 33498826300130818L, -16610813L });
			nonTerminalSymbols[275].SetRuleData(new long[] { 77690394221151232L, -1L });
			nonTerminalSymbols[276].SetRuleData(new long[] { 47854049609057280L, -280989595050493L });
			nonTerminalSymbols[277].SetRuleData(new long[] { 77971871194350592L, -16722685L });
			// Symbol 278 is the last index set here. A non-terminal at any higher position gets no
			// call from this method and is left as it was.
			nonTerminalSymbols[278].SetRuleData(new long[] { 22239823221949696L, 110060036021136387L, -16667645L });
		}
	}
}
