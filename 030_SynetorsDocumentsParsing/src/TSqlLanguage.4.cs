/*
 * Fills a grammar's non-terminal symbols with packed rule data and returns a parse table that is
 * built once and then reused. CreateSyntaxRules walks the grammar's NonTerminalSymbols by
 * position, from 0 to 279, and hands each symbol its own new array of 64-bit values through
 * SetRuleData; nothing here reads those values back. GetParseTable guards Grammar.CachedParseTable
 * with double-checked locking on _syncLock, so concurrent callers share the table produced by
 * GetParseTableHelper. Neither method calls the other.
 */
namespace Synetors.Documents.Parsing {
    
    public sealed partial class TSqlLanguage : LanguageBase {
        
        /// <summary>
        /// Works only on the grammar passed in and adds no symbols. It indexes positions 0 through
        /// 279 directly, so the grammar's NonTerminalSymbols must already hold at least 280
        /// entries. Each array is bound to a position, not to a symbol name. If a non-terminal is
        /// inserted, removed or reordered in that collection, every later position receives data
        /// written for a different symbol.
        /// </summary>
        private static void CreateSyntaxRules(Grammar grammar) {
            // Read once into a local, so all 280 SetRuleData calls below go to the same collection
            // object instead of reading the NonTerminalSymbols property again for every entry.
            NonTerminalSymbolCollection nonTerminals = grammar.NonTerminalSymbols;
            // Index 0 opens an unbroken run that fills each position once, in ascending order.
            // Every call passes a new long[] built from a literal, so no two symbols share an
            // array instance, even where their values match. The arrays range from one element up
            // to 35. Editing, adding or dropping an element changes only the array handed to that
            // one symbol.
            nonTerminals[0].SetRuleData(new long[] {
                        362260068898899200L,
                        218144880822688515L,
                        -71605681756634723L});
            nonTerminals[1].SetRuleData(new long[] {
                        -7060794286249147392L,
                        -1092565661951L});
            nonTerminals[2].SetRuleData(new long[] {
                        -8069599507999685376L,
                        -1092901206527L});
            nonTerminals[3].SetRuleData(new long[] {
                        -8501945067512855296L,
                        -255L});
            nonTerminals[4].SetRuleData(new long[] {
                        117941320789722112L,
                        5765453751901129475L,
                        216829203479528194L,
                        203791193384092343L,
                        8071297632993174787L,
                        -4247190782L});
            // Like many two-element arrays in this method, this one ends in -1L. That trailing
            // element is part of the data: dropping it changes the array's length as well as its
            // content.
            nonTerminals[5].SetRuleData(new long[] {
                        117378373856199680L,
                        -1L});
            nonTerminals[6].SetRuleData(new long[] {
                        110904449391854848L,
                        -1L});
            nonTerminals[7].SetRuleData(new long[] {
                        -5259355536104422144L,
                        -4268948735L});
            nonTerminals[8].SetRuleData(new long[] {
                        139614890909435136L,
                        -1L});
            nonTerminals[9].SetRuleData(new long[] {
                        118504264200029440L,
                        -16752125L});
            nonTerminals[10].SetRuleData(new long[] {
                        -7060792087259446016L,
                        -255L});
            // A one-element array. Index 102 receives an array holding the same value, and the two
            // stay independent because each is its own allocation.
            nonTerminals[11].SetRuleData(new long[] {
                        -4266196224L});
            // Starts with the same value as indices 16 and 132 but has a different second element,
            // so the three cannot be told apart by their first element alone.
            nonTerminals[12].SetRuleData(new long[] {
                        111748871654409216L,
                        -279602320536573L});
            nonTerminals[13].SetRuleData(new long[] {
                        119067220277134592L,
                        119067220243580167L,
                        -4269472769L});
            // The last element here also ends the arrays of indices 66, 148 and 189. Searching for
            // it will find all four.
            nonTerminals[14].SetRuleData(new long[] {
                        217587860759577856L,
                        -1092330782329L});
            nonTerminals[15].SetRuleData(new long[] {
                        432345564278031616L,
                        110341496603084293L,
                        -4266851329L});
            // Identical values to index 132: the same first element followed by -1L. Changing one
            // does not change the other.
            nonTerminals[16].SetRuleData(new long[] {
                        111748871654409216L,
                        -1L});
            // Indices 17 and 18 differ only in their last element, and those two values are one
            // apart. A slip in either is easy to miss when comparing them by eye.
            nonTerminals[17].SetRuleData(new long[] {
                        217587860944127232L,
                        -1092146232952L});
            nonTerminals[18].SetRuleData(new long[] {
                        217587860944127232L,
                        -1092146232953L});
            nonTerminals[19].SetRuleData(new long[] {
                        112874771510920192L,
                        -8357834774022081789L,
                        -4282055935L});
            nonTerminals[20].SetRuleData(new long[] {
                        112311820953519104L,
                        -1L});
            nonTerminals[21].SetRuleData(new long[] {
                        123289345665991680L,
                        -1L});
            nonTerminals[22].SetRuleData(new long[] {
                        -7925484315393981184L,
                        -4268555519L});
            nonTerminals[23].SetRuleData(new long[] {
                        -7709311533229865728L,
                        -4268358911L});
            nonTerminals[24].SetRuleData(new long[] {
                        44757826459075584L,
                        1081708954024695555L,
                        216564221147415297L,
                        -1093991726918L});
            nonTerminals[25].SetRuleData(new long[] {
                        108089695816320000L,
                        -9078410856135295997L,
                        216571917744603905L,
                        -1093354192527L});
            nonTerminals[26].SetRuleData(new long[] {
                        124696720633431040L,
                        -16663549L});
            // The longest array in the method, with 35 elements. Several values occur twice within
            // it; for example, the third and seventh elements are equal, as are the fourth and
            // eighth. A find-and-replace on one value can therefore hit more than one position, so
            // edit by position rather than by first match.
            nonTerminals[27].SetRuleData(new long[] {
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
                        -4273143039L});
            nonTerminals[28].SetRuleData(new long[] {
                        110622970405389568L,
                        24491622448432134L,
                        -71629871101770753L});
            // One of five one-element arrays holding this same value. The others belong to indices
            // 136, 140, 176 and 196.
            nonTerminals[29].SetRuleData(new long[] {
                        -4266917120L});
            nonTerminals[30].SetRuleData(new long[] {
                        144118493892248576L,
                        -4754954591089349629L,
                        -4265671935L});
            // Ends with the same second element as the two-element arrays of indices 32, 143, 185
            // and 230, while each has a different first element.
            nonTerminals[31].SetRuleData(new long[] {
                        139051943623591168L,
                        -16677629L});
            nonTerminals[32].SetRuleData(new long[] {
                        183524989943874816L,
                        -16677629L});
            nonTerminals[33].SetRuleData(new long[] {
                        126385570544026624L,
                        -279537896013309L});
            // Indices 34, 35 and 36 each pair a different first element with the same -1L second
            // element. Likewise, 48, 49, 50 and 52 form a run of two-element arrays ending in -1L.
            nonTerminals[34].SetRuleData(new long[] {
                        126104094560683264L,
                        -1L});
            nonTerminals[35].SetRuleData(new long[] {
                        126104094493574400L,
                        -1L});
            nonTerminals[36].SetRuleData(new long[] {
                        126104094611014912L,
                        -1L});
            nonTerminals[37].SetRuleData(new long[] {
                        127511470501200896L,
                        -279520716143101L});
            // Indices 38 to 40 share their second element. Indices 42 to 46, and 53 together with
            // 55 to 60, form similar runs: the second element is shared within each run and the
            // first element differs.
            nonTerminals[38].SetRuleData(new long[] {
                        103023147594482944L,
                        -16662525L});
            nonTerminals[39].SetRuleData(new long[] {
                        108934122105406720L,
                        -16662525L});
            nonTerminals[40].SetRuleData(new long[] {
                        107808222198564096L,
                        -16662525L});
            nonTerminals[41].SetRuleData(new long[] {
                        128637370475152384L,
                        -3746148493601682941L,
                        -4264754431L});
            nonTerminals[42].SetRuleData(new long[] {
                        108371172219094272L,
                        -16661501L});
            nonTerminals[43].SetRuleData(new long[] {
                        107245272312251648L,
                        -16661501L});
            nonTerminals[44].SetRuleData(new long[] {
                        102460197708170496L,
                        -16661501L});
            nonTerminals[45].SetRuleData(new long[] {
                        103586097615013120L,
                        -16661501L});
            nonTerminals[46].SetRuleData(new long[] {
                        104149047568434432L,
                        -16661501L});
            nonTerminals[47].SetRuleData(new long[] {
                        130326220402525184L,
                        -279477766467581L});
            nonTerminals[48].SetRuleData(new long[] {
                        125822613359625472L,
                        -1L});
            nonTerminals[49].SetRuleData(new long[] {
                        125822613443511552L,
                        -1L});
            nonTerminals[50].SetRuleData(new long[] {
                        125822618107577600L,
                        -1L});
            nonTerminals[51].SetRuleData(new long[] {
                        131452121030788096L,
                        -2881457322196872189L,
                        216692864029426433L,
                        133703920425042391L,
                        -2449111723609564157L,
                        216703859146294017L,
                        136800145353408996L,
                        -1L});
            nonTerminals[52].SetRuleData(new long[] {
                        125822614886352128L,
                        -1L});
            nonTerminals[53].SetRuleData(new long[] {
                        104430522645808384L,
                        -16658941L});
            nonTerminals[54].SetRuleData(new long[] {
                        8791875303355122944L,
                        130045833016247041L,
                        -1L});
            nonTerminals[55].SetRuleData(new long[] {
                        105837897529361664L,
                        -16658941L});
            nonTerminals[56].SetRuleData(new long[] {
                        105556422552651008L,
                        -16658941L});
            nonTerminals[57].SetRuleData(new long[] {
                        106682322459493632L,
                        -16658941L});
            nonTerminals[58].SetRuleData(new long[] {
                        106119372506072320L,
                        -16658941L});
            nonTerminals[59].SetRuleData(new long[] {
                        104993472599229696L,
                        -16658941L});
            nonTerminals[60].SetRuleData(new long[] {
                        105274947575940352L,
                        -16658941L});
            nonTerminals[61].SetRuleData(new long[] {
                        8166080510100736L,
                        -4034380763833972733L,
                        -255L});
            // Indices 62, 64 and 68 all start with the same value but continue differently and
            // have 3, 2 and 3 elements respectively.
            nonTerminals[62].SetRuleData(new long[] {
                        54609451667358976L,
                        1297883076168260867L,
                        -4265082112L});
            nonTerminals[63].SetRuleData(new long[] {
                        43068977622222080L,
                        -16654333L});
            nonTerminals[64].SetRuleData(new long[] {
                        54609451667358976L,
                        -279413342037757L});
            nonTerminals[65].SetRuleData(new long[] {
                        135392769832322048L,
                        -1L});
            nonTerminals[66].SetRuleData(new long[] {
                        128355894508586240L,
                        128355894475031815L,
                        -4269472769L});
            nonTerminals[67].SetRuleData(new long[] {
                        49261427109856512L,
                        28432292758276099L,
                        -16665597L});
            nonTerminals[68].SetRuleData(new long[] {
                        54609451667358976L,
                        361978778605367043L,
                        -279602320612093L});
            // Indices 69 and 70 begin with the same value and differ only in their second element.
            nonTerminals[69].SetRuleData(new long[] {
                        45883727389328640L,
                        -16726781L});
            nonTerminals[70].SetRuleData(new long[] {
                        45883727389328640L,
                        -280628817772029L});
            nonTerminals[71].SetRuleData(new long[] {
                        137363094988063744L,
                        -1L});
            nonTerminals[72].SetRuleData(new long[] {
                        137081615447950592L,
                        -1L});
            nonTerminals[73].SetRuleData(new long[] {
                        137926045293806592L,
                        -1L});
            nonTerminals[74].SetRuleData(new long[] {
                        5069856319931648L,
                        -16652541L});
            nonTerminals[75].SetRuleData(new long[] {
                        138488995280782336L,
                        -1L});
            nonTerminals[76].SetRuleData(new long[] {
                        60801901742195968L,
                        -16652029L});
            nonTerminals[77].SetRuleData(new long[] {
                        98801016014832896L,
                        -1296190919082381821L,
                        -1296191859680016895L,
                        -255L});
            nonTerminals[78].SetRuleData(new long[] {
                        139614895221179392L,
                        -279357507373565L});
            nonTerminals[79].SetRuleData(new long[] {
                        138207519582651392L,
                        -1L});
            nonTerminals[80].SetRuleData(new long[] {
                        -4265082112L});
            nonTerminals[81].SetRuleData(new long[] {
                        217587861866874112L,
                        -1091223486073L});
            nonTerminals[82].SetRuleData(new long[] {
                        3891955048489682176L,
                        140740793483919104L,
                        216652182135604995L,
                        110060036020961676L,
                        216652182135548931L,
                        -71629866834919028L});
            nonTerminals[83].SetRuleData(new long[] {
                        103023147191829504L,
                        504873762152841989L,
                        -71586990150712571L,
                        -16677629L});
            nonTerminals[84].SetRuleData(new long[] {
                        -8574007092279180288L,
                        109497072914466305L,
                        -4261280769L});
            nonTerminals[85].SetRuleData(new long[] {
                        217587862051423488L,
                        -1091038936697L});
            nonTerminals[86].SetRuleData(new long[] {
                        139614893124027392L,
                        -1L});
            nonTerminals[87].SetRuleData(new long[] {
                        216730247494960128L,
                        4180184986571178423L,
                        216317930537419520L,
                        85290219565416627L,
                        6413971763234942979L,
                        -4274978047L});
            nonTerminals[88].SetRuleData(new long[] {
                        143837020157051904L,
                        -1L});
            nonTerminals[89].SetRuleData(new long[] {
                        110341496619861248L,
                        -1L});
            nonTerminals[90].SetRuleData(new long[] {
                        109778546632885504L,
                        -1L});
            nonTerminals[91].SetRuleData(new long[] {
                        123570821884216576L,
                        -1L});
            nonTerminals[92].SetRuleData(new long[] {
                        -143265257047784448L,
                        -8357829890669018367L,
                        -719724922648657151L,
                        -4269276415L});
            // Indices 93, 94 and 200 receive one-element arrays holding the same value.
            nonTerminals[93].SetRuleData(new long[] {
                        -4262067456L});
            nonTerminals[94].SetRuleData(new long[] {
                        -4262067456L});
            nonTerminals[95].SetRuleData(new long[] {
                        110622965053457664L,
                        -71514422376398076L,
                        -8862237747604089597L,
                        -255L});
            nonTerminals[96].SetRuleData(new long[] {
                        146933245102195712L,
                        -279254428152317L});
            nonTerminals[97].SetRuleData(new long[] {
                        146370295098442752L,
                        1441998564891953667L,
                        -254L});
            nonTerminals[98].SetRuleData(new long[] {
                        110341498096256256L,
                        155658982231485443L,
                        -4267179258L});
            nonTerminals[99].SetRuleData(new long[] {
                        110622967888807168L,
                        -5475531042569713917L,
                        -4269473023L});
            nonTerminals[100].SetRuleData(new long[] {
                        122726395746124800L,
                        -1L});
            nonTerminals[101].SetRuleData(new long[] {
                        110622967905584384L,
                        -5475531042569713405L,
                        2955211303838614273L,
                        -1092397890046L});
            nonTerminals[102].SetRuleData(new long[] {
                        -4266196224L});
            // Indices 103 and 107 begin with the same value and end with the same two values.
            // Index 107 has six elements against five here, so their middle elements do not line
            // up one for one.
            nonTerminals[103].SetRuleData(new long[] {
                        110622967922361600L,
                        865537232767945475L,
                        216750038628893442L,
                        432953607126909317L,
                        -16668669L});
            nonTerminals[104].SetRuleData(new long[] {
                        -4260953344L});
            nonTerminals[105].SetRuleData(new long[] {
                        -8501949365097266176L,
                        216606002615288577L,
                        -279155627326949L});
            nonTerminals[106].SetRuleData(new long[] {
                        152844218069615616L,
                        -1L});
            nonTerminals[107].SetRuleData(new long[] {
                        110622967922361600L,
                        -8718122130031500541L,
                        81912525599474689L,
                        287950159650825219L,
                        432953607126909317L,
                        -16668669L});
            nonTerminals[108].SetRuleData(new long[] {
                        217587862454076672L,
                        -1090636283513L});
            // Thirteen elements, the fourth longest array in the method after those of indices 27,
            // 209 and 245.
            nonTerminals[109].SetRuleData(new long[] {
                        8287467941205967872L,
                        8935992678443713281L,
                        -71461645826456832L,
                        216580713819144965L,
                        216301437959733792L,
                        217860539173503347L,
                        112593295443689645L,
                        104430517931410943L,
                        76564517953310723L,
                        432065807288201987L,
                        1369940399623297283L,
                        1369940391033636610L,
                        -1092985028862L});
            nonTerminals[110].SetRuleData(new long[] {
                        217305286271239424L,
                        -1098118922218L});
            nonTerminals[111].SetRuleData(new long[] {
                        110622967939138816L,
                        2450804301602327555L,
                        -8069604427934923262L,
                        217586760593702657L,
                        216604903152550242L,
                        -6051713092264197611L,
                        -71449551105425663L});
            nonTerminals[112].SetRuleData(new long[] {
                        217587862554739968L,
                        -1090535620217L});
            nonTerminals[113].SetRuleData(new long[] {
                        150873893232641280L,
                        123570820625925126L,
                        -1L});
            // The single value for index 114 differs from the one shared by indices 115 through
            // 124, which follow it.
            nonTerminals[114].SetRuleData(new long[] {
                        -4266065152L});
            // Indices 115 to 124, ten positions in a row, plus 246, 247 and 271, all receive this
            // same single value. It is also the last element of index 209's array.
            nonTerminals[115].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[116].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[117].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[118].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[119].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[120].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[121].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[122].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[123].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[124].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[125].SetRuleData(new long[] {
                        145244395711693824L,
                        -279108399258109L});
            nonTerminals[126].SetRuleData(new long[] {
                        217863470270710784L,
                        217860541673308713L,
                        432953607126909430L,
                        -71453944991078397L,
                        -1L});
            nonTerminals[127].SetRuleData(new long[] {
                        217864075861165312L,
                        -64960L});
            nonTerminals[128].SetRuleData(new long[] {
                        155658968155489536L,
                        -4267179258L});
            nonTerminals[129].SetRuleData(new long[] {
                        217863332831757312L,
                        216608201703883305L,
                        217864007141687848L,
                        -65112L});
            nonTerminals[130].SetRuleData(new long[] {
                        123570819887727872L,
                        -8862237507085825789L,
                        -255L});
            nonTerminals[131].SetRuleData(new long[] {
                        3027263464768144640L,
                        -254L});
            nonTerminals[132].SetRuleData(new long[] {
                        111748871654409216L,
                        -1L});
            nonTerminals[133].SetRuleData(new long[] {
                        156503394763342848L,
                        3747841733019447299L,
                        -4257938686L});
            nonTerminals[134].SetRuleData(new long[] {
                        64742552489886976L,
                        -279099809321725L});
            // Shares its second and third elements with index 139; only the first element tells
            // the two apart.
            nonTerminals[135].SetRuleData(new long[] {
                        144399968181093632L,
                        3387553741354858243L,
                        -4269473022L});
            nonTerminals[136].SetRuleData(new long[] {
                        -4266917120L});
            nonTerminals[137].SetRuleData(new long[] {
                        110622966949283072L,
                        -279804183991805L});
            nonTerminals[138].SetRuleData(new long[] {
                        94297425044505856L,
                        -279099809320701L});
            nonTerminals[139].SetRuleData(new long[] {
                        158192242039915776L,
                        3387553741354858243L,
                        -4269473022L});
            nonTerminals[140].SetRuleData(new long[] {
                        -4266917120L});
            nonTerminals[141].SetRuleData(new long[] {
                        159599619641378048L,
                        -1224133788900908285L,
                        -255L});
            nonTerminals[142].SetRuleData(new long[] {
                        4396360045001245696L,
                        -71456148281883904L,
                        17173289330475781L,
                        216194789509487363L,
                        -64989L});
            nonTerminals[143].SetRuleData(new long[] {
                        156221917202941184L,
                        -16677629L});
            nonTerminals[144].SetRuleData(new long[] {
                        -4258594048L});
            nonTerminals[145].SetRuleData(new long[] {
                        43913412165895424L,
                        73749745352508421L,
                        61646348482544131L,
                        287951340767215615L,
                        -65372L});
            nonTerminals[146].SetRuleData(new long[] {
                        39128323284206592L,
                        -280388299606269L});
            nonTerminals[147].SetRuleData(new long[] {
                        3603730729114207488L,
                        160725536043827969L,
                        -1L});
            nonTerminals[148].SetRuleData(new long[] {
                        122444919997662464L,
                        76283021065651206L,
                        -4269472769L});
            nonTerminals[149].SetRuleData(new long[] {
                        110622968643781888L,
                        -279804183998461L});
            nonTerminals[150].SetRuleData(new long[] {
                        161851419757052928L,
                        -1L});
            nonTerminals[151].SetRuleData(new long[] {
                        -8574008604107668480L,
                        -8718118925998357759L,
                        109498159729869569L,
                        104430517478426111L,
                        -16629245L});
            nonTerminals[152].SetRuleData(new long[] {
                        47572572417754112L,
                        -8141663177319354365L,
                        216338821264179968L,
                        63335171566534846L,
                        -719730471721700861L,
                        216469663154897664L,
                        87260546499543324L,
                        -279937328000509L});
            nonTerminals[153].SetRuleData(new long[] {
                        110622970321503488L,
                        -8718117834996958205L,
                        109498159729476353L,
                        -1L});
            nonTerminals[154].SetRuleData(new long[] {
                        123570820021945344L,
                        -1L});
            nonTerminals[155].SetRuleData(new long[] {
                        217587863326491904L,
                        -1089763868281L});
            nonTerminals[156].SetRuleData(new long[] {
                        166073544558707712L,
                        -1L});
            nonTerminals[157].SetRuleData(new long[] {
                        164384694715220992L,
                        -16627453L});
            // The same single value as index 268.
            nonTerminals[158].SetRuleData(new long[] {
                        -4262460672L});
            // Indices 159 and 160 share their second element and differ only in their first.
            nonTerminals[159].SetRuleData(new long[] {
                        110622968828331264L,
                        -279804183950845L});
            nonTerminals[160].SetRuleData(new long[] {
                        110622965422556416L,
                        -279804183950845L});
            nonTerminals[161].SetRuleData(new long[] {
                        217587863443932416L,
                        -1089646427769L});
            nonTerminals[162].SetRuleData(new long[] {
                        -8574003758243838976L,
                        -8718118925998030079L,
                        109498159730197249L,
                        -1L});
            nonTerminals[163].SetRuleData(new long[] {
                        80786619166295296L,
                        362260794748012803L,
                        287951400896399107L,
                        -65147L});
            nonTerminals[164].SetRuleData(new long[] {
                        167199444650099712L,
                        -1L});
            // Indices 165 and 166 start with the same value; their second elements differ.
            nonTerminals[165].SetRuleData(new long[] {
                        139333414473106688L,
                        -16670973L});
            nonTerminals[166].SetRuleData(new long[] {
                        139333414473106688L,
                        -278919420731645L});
            nonTerminals[167].SetRuleData(new long[] {
                        116815415463838976L,
                        -1L});
            nonTerminals[168].SetRuleData(new long[] {
                        169169761064912128L,
                        -16668157L});
            nonTerminals[169].SetRuleData(new long[] {
                        86697592888689920L,
                        -16668157L});
            nonTerminals[170].SetRuleData(new long[] {
                        169169760544818432L,
                        217864234774715651L,
                        217301297706435162L,
                        -1089445100969L});
            nonTerminals[171].SetRuleData(new long[] {
                        216303636966671616L,
                        -6556396542259953408L,
                        -255L});
            nonTerminals[172].SetRuleData(new long[] {
                        170858609750770944L,
                        -1L});
            nonTerminals[173].SetRuleData(new long[] {
                        66431396981441536L,
                        -1L});
            nonTerminals[174].SetRuleData(new long[] {
                        -8574003757908294656L,
                        -71629871090302207L,
                        -1L});
            nonTerminals[175].SetRuleData(new long[] {
                        217587863779476736L,
                        -1089310883449L});
            nonTerminals[176].SetRuleData(new long[] {
                        -4266917120L});
            nonTerminals[177].SetRuleData(new long[] {
                        -8069604415050021376L,
                        -255L});
            nonTerminals[178].SetRuleData(new long[] {
                        52357646031979776L,
                        8623601411L,
                        -71574895522741499L,
                        -1L});
            nonTerminals[179].SetRuleData(new long[] {
                        124133769908258048L,
                        8287473262642463494L,
                        217306374335496961L,
                        218142011130314970L,
                        -65292L});
            nonTerminals[180].SetRuleData(new long[] {
                        171984515244426496L,
                        171984515865183495L,
                        -1L});
            nonTerminals[181].SetRuleData(new long[] {
                        70372044340134912L,
                        -16620541L});
            nonTerminals[182].SetRuleData(new long[] {
                        7494834647306863872L,
                        2666979802732560128L,
                        216416886598402816L,
                        -65100L});
            nonTerminals[183].SetRuleData(new long[] {
                        -7132854580160363264L,
                        -6844620401117297152L,
                        -4254727424L});
            nonTerminals[184].SetRuleData(new long[] {
                        7422783218409211136L,
                        173673369500321282L,
                        -1L});
            nonTerminals[185].SetRuleData(new long[] {
                        119911645207266560L,
                        -16677629L});
            nonTerminals[186].SetRuleData(new long[] {
                        -7421086816032979968L,
                        -7421086816032915710L,
                        111467406502724354L,
                        -8574003737977050109L,
                        -71629871101902079L,
                        187184161738654982L,
                        -1L});
            nonTerminals[187].SetRuleData(new long[] {
                        183243518742037504L,
                        -1L});
            nonTerminals[188].SetRuleData(new long[] {
                        6125740257507083264L,
                        7783066045660921601L,
                        7783066260409222914L,
                        -254L});
            nonTerminals[189].SetRuleData(new long[] {
                        175080740642555136L,
                        175080740609000711L,
                        -4269472769L});
            nonTerminals[190].SetRuleData(new long[] {
                        139614888308966400L,
                        -1L});
            nonTerminals[191].SetRuleData(new long[] {
                        5765454752628737280L,
                        -9150463410330991104L,
                        173391909999477504L,
                        433047065631816707L,
                        -16613117L});
            nonTerminals[192].SetRuleData(new long[] {
                        5765454752628737280L,
                        176206644441712129L,
                        216850094262220035L,
                        217864372213908092L,
                        -64895L});
            nonTerminals[193].SetRuleData(new long[] {
                        125259668556809472L,
                        -4279958778L});
            nonTerminals[194].SetRuleData(new long[] {
                        217304190098277376L,
                        218142016079594100L,
                        -64960L});
            nonTerminals[195].SetRuleData(new long[] {
                        -4269014272L});
            nonTerminals[196].SetRuleData(new long[] {
                        -4266917120L});
            nonTerminals[197].SetRuleData(new long[] {
                        177614013637788928L,
                        177614015399396615L,
                        -1L});
            nonTerminals[198].SetRuleData(new long[] {
                        178176969396126720L,
                        -1L});
            nonTerminals[199].SetRuleData(new long[] {
                        -5187300507504016384L,
                        22239830016721921L,
                        -5187300644942905345L,
                        -8357829890662202623L,
                        216643385999688449L,
                        -1091189931592L});
            nonTerminals[200].SetRuleData(new long[] {
                        -4262067456L});
            // Indices 201 and 202 receive identical two-element arrays, built as separate
            // allocations.
            nonTerminals[201].SetRuleData(new long[] {
                        55453875657966592L,
                        -1L});
            nonTerminals[202].SetRuleData(new long[] {
                        55453875657966592L,
                        -1L});
            nonTerminals[203].SetRuleData(new long[] {
                        3891955057079682560L,
                        3891956182361114370L,
                        -254L});
            nonTerminals[204].SetRuleData(new long[] {
                        -1224130269762353920L,
                        -4253089023L});
            nonTerminals[205].SetRuleData(new long[] {
                        56861244887598336L,
                        -16613373L});
            nonTerminals[206].SetRuleData(new long[] {
                        216319030146171904L,
                        -279774102617673L});
            nonTerminals[207].SetRuleData(new long[] {
                        110622967989470464L,
                        110060036021191427L,
                        -71629866851466493L});
            nonTerminals[208].SetRuleData(new long[] {
                        181554669317981184L,
                        -16611069L});
            // Eighteen elements, the second longest array in the method.
            nonTerminals[209].SetRuleData(new long[] {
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
                        -4266392832L});
            nonTerminals[210].SetRuleData(new long[] {
                        8575699034617218048L,
                        -3025567931866152192L,
                        216604903076201216L,
                        216602704129491591L,
                        -279804167388537L});
            nonTerminals[211].SetRuleData(new long[] {
                        217306385245996288L,
                        -5475531128468864690L,
                        -255L});
            nonTerminals[212].SetRuleData(new long[] {
                        39972750395376896L,
                        361978658346338563L,
                        362260751798339331L,
                        -279018204985597L,
                        -16677629L});
            nonTerminals[213].SetRuleData(new long[] {
                        -8357833678805138176L,
                        -254L});
            nonTerminals[214].SetRuleData(new long[] {
                        -6772562806206954240L,
                        -6196108443237677566L,
                        217864574077435650L,
                        -64895L});
            nonTerminals[215].SetRuleData(new long[] {
                        184369414219695360L,
                        184369414840452359L,
                        -1L});
            nonTerminals[216].SetRuleData(new long[] {
                        217586761147286784L,
                        109497071622619529L,
                        -71566099454032897L});
            nonTerminals[217].SetRuleData(new long[] {
                        -7853426723453205248L,
                        187184169120630274L,
                        -16609021L});
            nonTerminals[218].SetRuleData(new long[] {
                        361979659074012416L,
                        362260726028468483L,
                        -279043974789373L,
                        186621233907237638L,
                        -4251450618L});
            nonTerminals[219].SetRuleData(new long[] {
                        23928671790367744L,
                        -1L});
            nonTerminals[220].SetRuleData(new long[] {
                        125259668556809472L,
                        7062494163990020870L,
                        -4274257151L});
            nonTerminals[221].SetRuleData(new long[] {
                        120474591268373760L,
                        -1L});
            nonTerminals[222].SetRuleData(new long[] {
                        139333417912435968L,
                        -1L});
            nonTerminals[223].SetRuleData(new long[] {
                        10136399995143424L,
                        -16628989L});
            nonTerminals[224].SetRuleData(new long[] {
                        139333414355666176L,
                        -1L});
            nonTerminals[225].SetRuleData(new long[] {
                        217587864769332480L,
                        -1088321027705L});
            nonTerminals[226].SetRuleData(new long[] {
                        -7060794287088008192L,
                        72080696768005634L,
                        -279774119221501L,
                        -8646065021324556795L,
                        6413970672313499393L,
                        216637888517897984L,
                        -1091189931661L});
            nonTerminals[227].SetRuleData(new long[] {
                        216261855507973120L,
                        217300365714849950L,
                        432344471896785262L,
                        7927181452779826179L,
                        -1091189866751L});
            nonTerminals[228].SetRuleData(new long[] {
                        141303744209028096L,
                        -1L});
            nonTerminals[229].SetRuleData(new long[] {
                        189435968867206144L,
                        -1L});
            nonTerminals[230].SetRuleData(new long[] {
                        190561864361641216L,
                        -16677629L});
            nonTerminals[231].SetRuleData(new long[] {
                        10136401337320704L,
                        110060036021199875L,
                        -16604157L});
            nonTerminals[232].SetRuleData(new long[] {
                        217305287412090112L,
                        -1098118922218L});
            nonTerminals[233].SetRuleData(new long[] {
                        190843344019194880L,
                        -6268163335741331709L,
                        -254L});
            // Indices 234, 236 and 237 share their second element. Index 235 shares only its first
            // element with 234.
            nonTerminals[234].SetRuleData(new long[] {
                        93171527184483584L,
                        -16605181L});
            nonTerminals[235].SetRuleData(new long[] {
                        93171527184483584L,
                        -278588708352509L});
            nonTerminals[236].SetRuleData(new long[] {
                        28713757517743360L,
                        -16605181L});
            nonTerminals[237].SetRuleData(new long[] {
                        45039306166961408L,
                        -16605181L});
            nonTerminals[238].SetRuleData(new long[] {
                        217587865054545152L,
                        362257206990799239L,
                        -279340327623677L});
            nonTerminals[239].SetRuleData(new long[] {
                        4252242580592657664L,
                        216375105149928192L,
                        96267745670398255L,
                        287950211190446339L,
                        109497072763470217L,
                        -1L});
            nonTerminals[240].SetRuleData(new long[] {
                        193376619044471808L,
                        -278515693735933L});
            nonTerminals[241].SetRuleData(new long[] {
                        9573449739732224L,
                        -1L});
            nonTerminals[242].SetRuleData(new long[] {
                        67838769918838016L,
                        -16724221L});
            nonTerminals[243].SetRuleData(new long[] {
                        94578892706350336L,
                        119911642002818310L,
                        -1L});
            nonTerminals[244].SetRuleData(new long[] {
                        194221034461922560L,
                        -1L});
            // Fourteen elements, the third longest array in the method.
            nonTerminals[245].SetRuleData(new long[] {
                        361415412040401920L,
                        110622985957732355L,
                        -279804183923965L,
                        433107542948714499L,
                        101334307356214021L,
                        -8574003742231690491L,
                        -71629871084469503L,
                        -71294519965908993L,
                        433107538677596933L,
                        -71661756941401339L,
                        217586757892507135L,
                        109497076068581769L,
                        195346958187299839L,
                        -1L});
            nonTerminals[246].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[247].SetRuleData(new long[] {
                        -4266392832L});
            nonTerminals[248].SetRuleData(new long[] {
                        216602704129426688L,
                        362257195968167967L,
                        504123096383457027L,
                        432638047231083269L,
                        216932557559235333L,
                        -65147L});
            nonTerminals[249].SetRuleData(new long[] {
                        27024902859195648L,
                        3099529352250374L,
                        -1L});
            nonTerminals[250].SetRuleData(new long[] {
                        196191358611031296L,
                        196191363862299911L,
                        -1L});
            nonTerminals[251].SetRuleData(new long[] {
                        1514060503440360704L,
                        8287473262648689408L,
                        -4262460671L});
            nonTerminals[252].SetRuleData(new long[] {
                        196754308564452608L,
                        -1L});
            nonTerminals[253].SetRuleData(new long[] {
                        1514060503440360704L,
                        -4249091328L});
            nonTerminals[254].SetRuleData(new long[] {
                        110622969549751552L,
                        110060036021206531L,
                        -71629866851451389L});
            nonTerminals[255].SetRuleData(new long[] {
                        202665293561136128L,
                        -1L});
            nonTerminals[256].SetRuleData(new long[] {
                        -5115240346350844672L,
                        139614887335888129L,
                        216225571641163775L,
                        5693399868781822673L,
                        -8069599514514554112L,
                        -3313803212841744896L,
                        216967741931193090L,
                        865543249966596485L,
                        -1087700269567L});
            nonTerminals[257].SetRuleData(new long[] {
                        -4466718696995093248L,
                        -254L});
            nonTerminals[258].SetRuleData(new long[] {
                        199287593907717120L,
                        -16595709L});
            nonTerminals[259].SetRuleData(new long[] {
                        -4250552790033234688L,
                        -256L});
            nonTerminals[260].SetRuleData(new long[] {
                        110622965087012096L,
                        -279804183974141L});
            nonTerminals[261].SetRuleData(new long[] {
                        217863057953850368L,
                        216428981308555974L,
                        -278425499205467L});
            nonTerminals[262].SetRuleData(new long[] {
                        110622970321503488L,
                        110060036021209091L,
                        -71629866851448829L});
            nonTerminals[263].SetRuleData(new long[] {
                        202383818752197632L,
                        -16594173L});
            nonTerminals[264].SetRuleData(new long[] {
                        104430526873666816L,
                        -71834380279086332L,
                        -1L});
            nonTerminals[265].SetRuleData(new long[] {
                        62772220841362432L,
                        6630144373550033411L,
                        216190387198165760L,
                        -65521L});
            nonTerminals[266].SetRuleData(new long[] {
                        104430516069139712L,
                        216468563639206660L,
                        -71270330710163232L});
            nonTerminals[267].SetRuleData(new long[] {
                        63898121704506624L,
                        362261378863565059L,
                        287951985011951363L,
                        -65147L});
            nonTerminals[268].SetRuleData(new long[] {
                        -4262460672L});
            nonTerminals[269].SetRuleData(new long[] {
                        8287468237558711296L,
                        -5475526129151376639L,
                        105837915572208384L,
                        -16674813L});
            nonTerminals[270].SetRuleData(new long[] {
                        -1656474723103210496L,
                        93454086030295808L,
                        216641186977874943L,
                        216218974587650437L,
                        109497072780247433L,
                        -1L});
            nonTerminals[271].SetRuleData(new long[] {
                        -4266392832L});
            // Indices 272 and 273 receive the same single value.
            nonTerminals[272].SetRuleData(new long[] {
                        -4268752128L});
            nonTerminals[273].SetRuleData(new long[] {
                        -4268752128L});
            nonTerminals[274].SetRuleData(new long[] {
                        217584559842329856L,
                        216603803641053580L,
                        -1152075189824061010L,
                        8287469440149618433L,
                        -4247452927L});
            nonTerminals[275].SetRuleData(new long[] {
                        -3025567926452026112L,
                        -2881452727319984638L,
                        33498826300130818L,
                        -16610557L});
            nonTerminals[276].SetRuleData(new long[] {
                        77690394221151232L,
                        -1L});
            nonTerminals[277].SetRuleData(new long[] {
                        47854049609057280L,
                        -280989595050493L});
            nonTerminals[278].SetRuleData(new long[] {
                        77971871194350592L,
                        -16722685L});
            // Index 279 is the last position filled here. Any non-terminal beyond it in the
            // collection gets no rule data from this method.
            nonTerminals[279].SetRuleData(new long[] {
                        22239823221949696L,
                        110060036021136387L,
                        -16667645L});
        }
        
        /// <summary>
        /// Returns the table held in Grammar.CachedParseTable, first building and storing it if
        /// that value is still null. The unlocked read lets callers skip _syncLock once a table
        /// exists; only callers that find null enter the lock.
        /// </summary>
        protected internal override ParseTable GetParseTable() {
            // Read into a local so the null test and the return value use the same reference, even
            // if the cached value changes between the two.
            ParseTable result = Grammar.CachedParseTable;
            // ReferenceEquals tests for null by identity, so an equality operator defined on
            // ParseTable, if any, plays no part in this check.
            if ((object.ReferenceEquals(result, null))) {
                // Threads that found null wait here; only one at a time can recheck and fill the
                // cache.
                lock (_syncLock) {
                    // Read again under the lock, because another thread may have stored a table
                    // after the first check. Example: threads A and B both read null. A enters the
                    // lock, builds a table and stores it. B enters next, reads A's table here and
                    // skips the build, so both return the same object.
                    result = Grammar.CachedParseTable;
                    // Still null under the lock, so this thread does the build. The check and the
                    // store both happen while the lock is held.
                    if ((object.ReferenceEquals(result, null))) {
                        // If GetParseTableHelper throws, nothing is stored, and the lock is
                        // released as the exception leaves the lock block, so a later call tries
                        // again. If it returns null, the cache stays empty and the next call
                        // builds again.
                        result = GetParseTableHelper();
                        // Stored while the lock is still held, so any thread waiting at the lock
                        // finds this table on its recheck and does not call GetParseTableHelper.
                        Grammar.CachedParseTable = result;
                    }
                }
            }
            // Either the table read from the cache or the one just built and stored.
            return result;
        }
    }
}
