/*
 * Hands each non-terminal symbol of a supplied grammar its own fixed array of 64-bit integers
 * through SetRuleData, inside the VisualBasicLanguage class. The single static method reads the
 * grammar's NonTerminalSymbols collection once. It then visits positions 0 through 456 in
 * ascending order, writing each position exactly once, so the arrays passed are the same on every
 * call. Arrays are bound to positions, not to symbol names, so the collection must list its
 * symbols in the order these tables were laid out for.
 */
namespace Synetors.Documents.Parsing
{
    #region VisualBasicLanguage Class

    public sealed partial class VisualBasicLanguage : LanguageBase
    {
        /// <summary>
        /// Takes the grammar whose symbols are filled and returns nothing, so its only effect is
        /// whatever the SetRuleData calls do to those symbols. A null grammar throws
        /// NullReferenceException at the first member access below, before any symbol is touched.
        /// Being static, it reads no instance state. Nothing here checks whether a symbol already
        /// holds rule data, so a second call hands every position another array with the same
        /// contents.
        /// </summary>
        private static void CreateSyntaxRules(Grammar grammar)
        {
#pragma warning disable 219 // Unused variable warning

            // Reads the collection property a single time and keeps it in a local, so each of the
            // 457 calls below indexes that reference instead of going back through the grammar.
            // Positions are used rather than names. If a non-terminal is inserted, removed or
            // reordered in the grammar without changing these tables to match, every later symbol
            // would receive another symbol's array.
            NonTerminalSymbolCollection ntsList = grammar.NonTerminalSymbols;

            // Position 0 receives six values. Lengths vary across the method from one value up to
            // sixty-nine, so SetRuleData has to accept arrays of any length. No position here
            // receives an empty array.
            ntsList[0].SetRuleData(new long[] { 362259390294000896L, -71777205587213053L, -71206567541537529L, 432702918475906816L, 1658174619703639811L, -1095233239551L });
            // Position 1 receives a single value; one-element arrays like this recur throughout
            // the table, mixed in among longer ones.
            ntsList[1].SetRuleData(new long[] { -4278189312L });
            // Each call builds its own array with new. No two positions therefore share an array
            // instance, even where their contents are equal, and an array given to one symbol here
            // is never the object given to another.
            ntsList[2].SetRuleData(new long[] { 849926800212992L, -4278123775L });
            ntsList[3].SetRuleData(new long[] { 63335168395641856L, -1L });
            ntsList[4].SetRuleData(new long[] { 433190955576132864L, -256L });
            ntsList[5].SetRuleData(new long[] { -1099410766336L });
            ntsList[6].SetRuleData(new long[] { 74875646769300480L, -280336759978493L });
            ntsList[7].SetRuleData(new long[] { 10980824774280448L, -280371119716605L });
            ntsList[8].SetRuleData(new long[] { 47291094941238272L, -1L });
            // Positions 9, 10 and 11 share the same second value and differ only in the first. A
            // change meant for one of them belongs on that one line alone.
            ntsList[9].SetRuleData(new long[] { 20269499005732096L, -71775006647188730L });
            ntsList[10].SetRuleData(new long[] { 25617523563234560L, -71775006647188730L });
            ntsList[11].SetRuleData(new long[] { 45602246909691136L, -71775006647188730L });
            ntsList[12].SetRuleData(new long[] { 35187672737842176L, -1L });
            ntsList[13].SetRuleData(new long[] { 75720068763419904L, -16711421L });
            ntsList[14].SetRuleData(new long[] { 217587858125554944L, -1094964805314L });
            ntsList[15].SetRuleData(new long[] { 76845971740492800L, -1L });
            ntsList[16].SetRuleData(new long[] { 60238948299113728L, -280014637431805L });
            // This one-value array appears again, exactly, at position 55. Removing either line
            // because it matches the other would leave that position without its call, since each
            // line is the only assignment its position gets.
            ntsList[17].SetRuleData(new long[] { -4273143040L });
            ntsList[18].SetRuleData(new long[] { -71206567407319808L, 217862830320584448L, -280285203726081L });
            ntsList[19].SetRuleData(new long[] { 78253343990023424L, -16711421L });
            ntsList[20].SetRuleData(new long[] { 32372921947325696L, -16711421L });
            // Position 21 takes four values, against one for its neighbours at positions 17 and
            // 25. That shows again that the amount of data per position is set individually for
            // each line.
            ntsList[21].SetRuleData(new long[] { 1586116996054057984L, -71747518859312383L, 216419085621527301L, -65250L });
            ntsList[22].SetRuleData(new long[] { 78816296611021824L, -1L });
            ntsList[23].SetRuleData(new long[] { 79097772846023680L, -1L });
            ntsList[24].SetRuleData(new long[] { 102178721255064576L, 9080102794177902083L, -255L });
            // Same single value as position 344 further down; the two lines are separate
            // assignments to separate symbols.
            ntsList[25].SetRuleData(new long[] { -4276419840L });
            ntsList[26].SetRuleData(new long[] { 63898122073605120L, -16704509L });
            // Position 27 gets fourteen values, the second-longest array in the method. Because
            // the values form one literal, an edit that drops or adds an element shifts every
            // later value in this array, not only the one touched.
            ntsList[27].SetRuleData(new long[] { 3943948376802304L, 1297881190677614595L, 216195884744114944L, 15765898069737511L, 5188991483474098947L, 216266253492093696L, 27024897893138523L, 7278661852307940099L, 216310233959236352L, 38565372575809668L, -6772568735979894013L, 216357512963097344L, 52076172229673138L, -1L });
            ntsList[28].SetRuleData(new long[] { 80505146622280704L, -1L });
            // Position 29 receives the longest array in the method, sixty-nine values on one line.
            // Counting is easy to get wrong here. The literal must still hold exactly sixty-nine
            // elements after any edit, since a missing or extra comma-separated value moves all
            // later values by one place within the array.
            ntsList[29].SetRuleData(new long[] { 2536573459694592L, 865535600680241667L, 216188188162327296L, 4788373407596559L, 1441996387343405571L, 216196984255873792L, 7040173355499543L, 2018457174006569475L, 216205780349420288L, 9291973303402527L, 2594917960669733379L, 216214576442966784L, 11543773251305511L, 3171378747332897283L, 216223372536513280L, 13795573199208495L, 3747839533996061187L, 216232168630059776L, 16047373147111479L, 4324300320659225091L, 216240964723606272L, 18299173095014463L, 4900761107322388995L, 216249760817152768L, 20550973042917447L, 5477221893985552899L, 216258556910699264L, 23084247984308304L, 6125740278981612291L, 216268452515939072L, 25336047932211288L, 6702201065644776195L, 216277248609485568L, 27587847880114272L, 7278661852307940099L, 216286044703032064L, 29839647828017256L, 7855122638971104003L, 216294840796578560L, 32091447775920240L, 8431583425634267907L, 216303636890125056L, 34343247723823224L, 9008044212297431811L, 216312432983671552L, 36595047671726208L, -8862239079043922941L, 216321229077218048L, 38846847619629192L, -8285778288085791997L, 216330025170764544L, 41098647567532176L, -7709317501422628093L, 216338821264311040L, 43350447515435160L, -7132856714759464189L, 216347617357857536L, 45602247463338144L, -6556395928096300285L, 216356413451404032L, 47854047411241128L, -5979935141433136381L, 216365209544950528L, 50105847359144112L, -5403474354769972477L, 216374005638497024L, 52357647307047096L, -4827013568106808573L, -71847574419668224L });
            ntsList[30].SetRuleData(new long[] { 81631046613009408L, 2739034252552250627L, -71733225203432703L });
            ntsList[31].SetRuleData(new long[] { -4276026624L });
            // Positions 32 and 34 start with the same first value and differ only in the second,
            // so a glance at the line start is not enough to tell them apart.
            ntsList[32].SetRuleData(new long[] { -719724914201656064L, -4278779136L });
            ntsList[33].SetRuleData(new long[] { -4275895552L });
            ntsList[34].SetRuleData(new long[] { -719724914201656064L, -4278713600L });
            ntsList[35].SetRuleData(new long[] { -4290182400L });
            ntsList[36].SetRuleData(new long[] { -4283694336L });
            ntsList[37].SetRuleData(new long[] { 64742547020514304L, -1L });
            ntsList[38].SetRuleData(new long[] { -4287102208L });
            ntsList[39].SetRuleData(new long[] { -4278975744L });
            ntsList[40].SetRuleData(new long[] { -1094511819264L });
            ntsList[41].SetRuleData(new long[] { 3027268877097829376L, -4275371263L });
            ntsList[42].SetRuleData(new long[] { 39972747627136000L, -7349029565592744957L, 216305835912921856L, 34343247958704283L, -8501951095969380349L, 216332224188449536L, 53483545016074429L, -280976710124797L });
            // Positions 43 and 82 both take four values with equal first and last elements; only
            // the two middle values distinguish them.
            ntsList[43].SetRuleData(new long[] { 73186796120507648L, 362259592157101059L, 287950198305513219L, -1095853997820L });
            ntsList[44].SetRuleData(new long[] { 3387557946144785664L, 85571717243273985L, -1L });
            ntsList[45].SetRuleData(new long[] { 37439471947547648L, -1L });
            ntsList[46].SetRuleData(new long[] { 86134646525592576L, -1L });
            ntsList[47].SetRuleData(new long[] { 87260541567042816L, -1L });
            ntsList[48].SetRuleData(new long[] { 61646318686373120L, -2593227843693366525L, -256L });
            ntsList[49].SetRuleData(new long[] { 217587858763089152L, -1094327271201L });
            ntsList[50].SetRuleData(new long[] { 87260545677460736L, -1L });
            ntsList[51].SetRuleData(new long[] { 87542021560140800L, -280134896502525L });
            ntsList[52].SetRuleData(new long[] { -4287298816L });
            ntsList[53].SetRuleData(new long[] { -4292607232L });
            ntsList[54].SetRuleData(new long[] { -4284218624L });
            // Same single value as position 17 above.
            ntsList[55].SetRuleData(new long[] { -4273143040L });
            ntsList[56].SetRuleData(new long[] { 182962033648665856L, -1L });
            ntsList[57].SetRuleData(new long[] { 89793816357438720L, -16691965L });
            ntsList[58].SetRuleData(new long[] { 198161686501459200L, -1L });
            ntsList[59].SetRuleData(new long[] { 73186796221170944L, -1L });
            ntsList[60].SetRuleData(new long[] { -1094142720512L });
            ntsList[61].SetRuleData(new long[] { 4612535946301342720L, -4273929471L });
            ntsList[62].SetRuleData(new long[] { 90638244609459456L, -280358234827005L });
            ntsList[63].SetRuleData(new long[] { 217587859014747392L, 289355181982941407L, -255L });
            ntsList[64].SetRuleData(new long[] { 95423320002069760L, -4253089018L });
            ntsList[65].SetRuleData(new long[] { 72342373019092224L, -1L });
            ntsList[66].SetRuleData(new long[] { 5044881510629573632L, -4273536255L });
            ntsList[67].SetRuleData(new long[] { 92327094469723392L, -280551508343805L });
            ntsList[68].SetRuleData(new long[] { 217587859115410688L, -1093974949665L });
            ntsList[69].SetRuleData(new long[] { 93171520188384512L, -71354993122127101L });
            ntsList[70].SetRuleData(new long[] { 63335173865014528L, -1L });
            ntsList[71].SetRuleData(new long[] { 30965546258465792L, -1L });
            ntsList[72].SetRuleData(new long[] { 95141846266872832L, -1L });
            ntsList[73].SetRuleData(new long[] { 94297421403849984L, -1L });
            ntsList[74].SetRuleData(new long[] { 5693399857121920000L, -4272946431L });
            ntsList[75].SetRuleData(new long[] { 73186796120507648L, 73186796221170951L, -4280679425L });
            ntsList[76].SetRuleData(new long[] { 97675121141154816L, -1L });
            ntsList[77].SetRuleData(new long[] { 97956596134642688L, -1L });
            ntsList[78].SetRuleData(new long[] { 5909572639336367104L, -71682647673273600L, 216419085625590533L, -65195L });
            ntsList[79].SetRuleData(new long[] { 2162577749364114432L, -1093740067327L });
            ntsList[80].SetRuleData(new long[] { 96549220278010880L, -1L });
            ntsList[81].SetRuleData(new long[] { 96830695271499008L, -1L });
            ntsList[82].SetRuleData(new long[] { 73186796120507648L, 362259781135662083L, 287950387284074243L, -1095853997820L });
            ntsList[83].SetRuleData(new long[] { 93734470141805824L, -1L });
            ntsList[84].SetRuleData(new long[] { 62490749035545856L, -1L });
            // Position 85 receives seven values. Odd and even lengths both occur, so nothing
            // handling these arrays can assume the length is even or a multiple of any fixed size.
            ntsList[85].SetRuleData(new long[] { 42506020404265984L, -5763762428038827005L, 216367408562897664L, 17173274748452969L, 1441996834020013059L, 216210178397373184L, -65373L });
            ntsList[86].SetRuleData(new long[] { -71206566149028608L, 217863148148164352L, -279963081178881L });
            // Position 87 begins with a value that several later positions also begin with, among
            // them 91, 98, 101, 106, 112 and 113. Only the values after the first tell those
            // arrays apart.
            ntsList[87].SetRuleData(new long[] { 83601371970077952L, 72903234494164483L, -255L });
            ntsList[88].SetRuleData(new long[] { 30965547063772416L, -16711421L });
            ntsList[89].SetRuleData(new long[] { 108371169283081216L, -7853431607166664189L, 216673072817439489L, -65084L });
            // Position 90 takes six values, while its neighbours at 89 and 91 take four and three.
            // Adjacent positions in the collection do not imply arrays of similar shape.
            ntsList[90].SetRuleData(new long[] { -71206566048365312L, 217863173917967872L, 101334311759708415L, 217588948812104454L, 287949996442386794L, -65178L });
            ntsList[91].SetRuleData(new long[] { 83601371970077952L, 217862847500133379L, -1095199686356L });
            ntsList[92].SetRuleData(new long[] { 10136398787183872L, -16711421L });
            ntsList[93].SetRuleData(new long[] { 95141842206786816L, -16711421L });
            ntsList[94].SetRuleData(new long[] { 101615766604023040L, -16711421L });
            ntsList[95].SetRuleData(new long[] { 7566897302141600768L, -71685946201996543L, -1L });
            ntsList[96].SetRuleData(new long[] { 132015068534735872L, -1L });
            ntsList[97].SetRuleData(new long[] { -71206565897370368L, 217863178212935424L, 101897261713129727L, 103305710221067014L, -1L });
            ntsList[98].SetRuleData(new long[] { 83601371970077952L, 217862847500166147L, -1095199686356L });
            ntsList[99].SetRuleData(new long[] { 46165195806147840L, -16711421L });
            ntsList[100].SetRuleData(new long[] { -71206565830261504L, 217863229752542976L, -279881476800257L });
            ntsList[101].SetRuleData(new long[] { 83601371970077952L, 217862847500141059L, -1095199686340L });
            ntsList[102].SetRuleData(new long[] { 18580648088503552L, -16711421L });
            ntsList[103].SetRuleData(new long[] { 79660722296128768L, -71775006640241914L });
            ntsList[104].SetRuleData(new long[] { 89230869742683392L, -1L });
            ntsList[105].SetRuleData(new long[] { -71206565712820992L, 217863259817314048L, 107245286270632191L, 106401934964884230L, -1L });
            ntsList[106].SetRuleData(new long[] { 83601371970077952L, 217862847500148227L, -1095199686356L });
            ntsList[107].SetRuleData(new long[] { 26461947436401920L, -16711421L });
            ntsList[108].SetRuleData(new long[] { 106963791228634368L, -16711421L });
            ntsList[109].SetRuleData(new long[] { 8935991588862231552L, -71685946201996543L, -1L });
            ntsList[110].SetRuleData(new long[] { 133985392163750912L, -2521169326237427197L, -4263967999L });
            ntsList[111].SetRuleData(new long[] { 72903663991194624L, 72903668286226177L, -255L });
            ntsList[112].SetRuleData(new long[] { 83601371970077952L, -279610910558461L });
            ntsList[113].SetRuleData(new long[] { 83601371970077952L, -279572255852797L });
            // Positions 114 and 115 share their first value and differ in the second; position 197
            // further down repeats position 114's array exactly.
            ntsList[114].SetRuleData(new long[] { 83882846946788608L, -16711421L });
            ntsList[115].SetRuleData(new long[] { 83882846946788608L, -280371119684861L });
            ntsList[116].SetRuleData(new long[] { 217587860105266432L, -1092985093826L });
            ntsList[117].SetRuleData(new long[] { 4252244148255785984L, 217863307062017793L, -279872903184068L });
            ntsList[118].SetRuleData(new long[] { -8790176543578848256L, -71627672085724415L, -1L });
            ntsList[119].SetRuleData(new long[] { -8646060257803303680L, -255L });
            ntsList[120].SetRuleData(new long[] { 110622968106910720L, -71625473068760315L, -1L });
            ntsList[121].SetRuleData(new long[] { 110904444979446784L, -1L });
            ntsList[122].SetRuleData(new long[] { 5693400957623403776L, -255L });
            ntsList[123].SetRuleData(new long[] { 111467392953156864L, -280538623441917L });
            ntsList[124].SetRuleData(new long[] { -8357830979250617344L, -71621075022183679L, -1L });
            ntsList[125].SetRuleData(new long[] { 112311820919964672L, -1L });
            // Position 126's single value also appears alone at positions 372 and 434. It is also
            // the second value of each of positions 255 through 260.
            ntsList[126].SetRuleData(new long[] { -4274191616L });
            ntsList[127].SetRuleData(new long[] { 64742547540608256L, -278451269358845L });
            ntsList[128].SetRuleData(new long[] { 83601371970077952L, -7997547237624240125L, -4278123775L });
            ntsList[129].SetRuleData(new long[] { -7997543008977091584L, 216417986108719873L, -65134L });
            ntsList[130].SetRuleData(new long[] { 4324306669023724800L, -4270521599L });
            ntsList[131].SetRuleData(new long[] { 72903754185507840L, -1092548821247L });
            ntsList[132].SetRuleData(new long[] { 83601371970077952L, -7493144139488279037L, -1092716657151L });
            ntsList[133].SetRuleData(new long[] { 114282140556002560L, -1L });
            ntsList[134].SetRuleData(new long[] { -7637255038703565824L, 216417986108719873L, -65129L });
            ntsList[135].SetRuleData(new long[] { 63053699022521600L, -16704253L });
            ntsList[136].SetRuleData(new long[] { 4324301823898158080L, -255L });
            ntsList[137].SetRuleData(new long[] { -7349023566227897088L, -71817887601130751L });
            ntsList[138].SetRuleData(new long[] { 217587860491142400L, -1092599217953L });
            ntsList[139].SetRuleData(new long[] { 89793820467856640L, 432775486186062599L, -71647463215121405L });
            ntsList[140].SetRuleData(new long[] { 6195748425368576L, -280886515826429L });
            ntsList[141].SetRuleData(new long[] { -71206565041732352L, 217863431616005888L, -279679613337345L });
            ntsList[142].SetRuleData(new long[] { 83601371970077952L, 1946399764652241411L, 114000689893212929L, -16711421L });
            ntsList[143].SetRuleData(new long[] { 19706547995346176L, -16711421L });
            ntsList[144].SetRuleData(new long[] { 119067220730119168L, -16668157L });
            ntsList[145].SetRuleData(new long[] { 72623849589638400L, -279662450057725L });
            // Positions 146 and 147 begin with values that differ only in their lower digits, and
            // their second values differ as well. These are two distinct arrays, despite looking
            // alike.
            ntsList[146].SetRuleData(new long[] { 2255103700698368L, -16672509L });
            ntsList[147].SetRuleData(new long[] { 2255099439285504L, -16711421L });
            ntsList[148].SetRuleData(new long[] { 72623849639970048L, -279649565155837L });
            ntsList[149].SetRuleData(new long[] { 41661600440190208L, -16672509L });
            ntsList[150].SetRuleData(new long[] { 41661596178777344L, -16711421L });
            ntsList[151].SetRuleData(new long[] { 72623849690301696L, -279636680253949L });
            ntsList[152].SetRuleData(new long[] { 40535700533347584L, -16672509L });
            ntsList[153].SetRuleData(new long[] { 40535696271934720L, -16711421L });
            ntsList[154].SetRuleData(new long[] { 123570820525261824L, -71775006635588859L, -71775006635523323L, -71775006635457787L, -71775006635392251L, -1L });
            ntsList[155].SetRuleData(new long[] { 72623849757410560L, -279619500384765L });
            ntsList[156].SetRuleData(new long[] { 83601371970077952L, -71579293494169085L });
            ntsList[157].SetRuleData(new long[] { 72342374814254336L, -1L });
            // Positions 158 and 179 share the same first value. This one ends in -1 and position
            // 179's ends in -16711421, so the second value alone separates them.
            ntsList[158].SetRuleData(new long[] { 46446670782858496L, -1L });
            ntsList[159].SetRuleData(new long[] { 79660719712437504L, 115126589799006982L, -1L });
            ntsList[160].SetRuleData(new long[] { 114000671417762816L, -1L });
            ntsList[161].SetRuleData(new long[] { 123007864800478464L, -1L });
            ntsList[162].SetRuleData(new long[] { -5403469623007706112L, -71575995039218943L, -1L });
            ntsList[163].SetRuleData(new long[] { -2304997368757156864L, 8143359144009466624L, -71744220324429056L, 216419085610779397L, 216290442843455773L, -1094729924384L });
            ntsList[164].SetRuleData(new long[] { 72623849908405504L, -279580845679101L });
            ntsList[165].SetRuleData(new long[] { 83601371970077952L, -71579293494166781L });
            ntsList[166].SetRuleData(new long[] { 72342374965249280L, -1L });
            ntsList[167].SetRuleData(new long[] { 21958347809031424L, -1L });
            ntsList[168].SetRuleData(new long[] { 79660718252819712L, 115126589799006982L, -4274257146L });
            ntsList[169].SetRuleData(new long[] { 83601371970077952L, -5619646634372599805L, -1092213340671L });
            ntsList[170].SetRuleData(new long[] { 83601371970077952L, -4971128288031248381L, -1092213340671L });
            ntsList[171].SetRuleData(new long[] { 46446677208532224L, 217863564759735043L, -279718284361277L });
            ntsList[172].SetRuleData(new long[] { 21958354234705152L, 217863564759735043L, 217863388666397123L, -65220L });
            ntsList[173].SetRuleData(new long[] { 83601371970077952L, -71563900331477757L });
            ntsList[174].SetRuleData(new long[] { 50105844624458752L, -16772605L });
            ntsList[175].SetRuleData(new long[] { 81068093555803392L, -1L });
            ntsList[176].SetRuleData(new long[] { 81068092012299520L, -1L });
            ntsList[177].SetRuleData(new long[] { 72623850126509312L, -279525011104253L });
            ntsList[178].SetRuleData(new long[] { 83601371970077952L, 217862134535595267L, -65127L });
            ntsList[179].SetRuleData(new long[] { 46446670782858496L, -16711421L });
            ntsList[180].SetRuleData(new long[] { 131452120309367808L, -16657405L });
            ntsList[181].SetRuleData(new long[] { 72623850210395392L, -71206564320312057L, -1091810623744L });
            ntsList[182].SetRuleData(new long[] { 83601371970077952L, 217862847500160259L, 217862989234438553L, -65131L });
            ntsList[183].SetRuleData(new long[] { 39691271341802752L, -16711421L });
            ntsList[184].SetRuleData(new long[] { 130607695463121920L, -1L });
            ntsList[185].SetRuleData(new long[] { 72623850277504256L, -279486356398589L });
            ntsList[186].SetRuleData(new long[] { 83601371970077952L, -16756733L });
            ntsList[187].SetRuleData(new long[] { 22521297762452736L, -16711421L });
            ntsList[188].SetRuleData(new long[] { 72623850327835904L, -279473471496701L });
            ntsList[189].SetRuleData(new long[] { 83601371970077952L, -71607880796563197L });
            ntsList[190].SetRuleData(new long[] { 43068971062330624L, -16711421L });
            ntsList[191].SetRuleData(new long[] { 83601371970077952L, -8285777613775933437L, 115126589797892864L, 114000689893212934L, -16711421L });
            ntsList[192].SetRuleData(new long[] { 2955207150630405120L, 432656738912371457L, 432693022887614723L, 216618097308693763L, 216523539308544257L, 79660719309783337L, 432691923302023942L, -280371119680253L });
            ntsList[193].SetRuleData(new long[] { 72623850411721984L, -279451996660221L });
            ntsList[194].SetRuleData(new long[] { 83601371970077952L, -7421085733701517565L, -1094209829375L });
            ntsList[195].SetRuleData(new long[] { 35750621667853568L, -16711421L });
            // Position 196 receives ten values. Only positions 29 and 27 receive more anywhere in
            // the method.
            ntsList[196].SetRuleData(new long[] { 58831572157268992L, -3241746404783108349L, 216287144221475584L, 36595045708791917L, -3746149554458673405L, 216408090500465408L, 59957472181551305L, 8575698970192430339L, 216278348121441024L, -65490L });
            ntsList[197].SetRuleData(new long[] { 83882846946788608L, -16711421L });
            ntsList[198].SetRuleData(new long[] { 83601371970077952L, -280371119672829L });
            ntsList[199].SetRuleData(new long[] { 83601371970077952L, -280371119670525L });
            ntsList[200].SetRuleData(new long[] { 83601371970077952L, -7493144139488279037L, -4278123775L });
            ntsList[201].SetRuleData(new long[] { 83601371970077952L, 217862847500160259L, 72903376228450713L, -255L });
            // Position 202 begins with the same value as position 0 but takes three values instead
            // of six. Arrays that start alike are not copies of each other.
            ntsList[202].SetRuleData(new long[] { 362259390294000896L, -71777205587156989L, -1L });
            ntsList[203].SetRuleData(new long[] { 136518670359921664L, -1L });
            ntsList[204].SetRuleData(new long[] { 217587861682324736L, -1091408035615L });
            ntsList[205].SetRuleData(new long[] { 139333420177359872L, 721422560088158979L, 216816009337832194L, -64933L });
            ntsList[206].SetRuleData(new long[] { 72904093487924224L, 154251595016830721L, 3531668916545922563L, 216750038636823298L, 171140093837509100L, -279374687231741L });
            ntsList[207].SetRuleData(new long[] { 63335176448705792L, -1L });
            ntsList[208].SetRuleData(new long[] { 64742547926483968L, -1L });
            ntsList[209].SetRuleData(new long[] { 108934122709386496L, -1L });
            ntsList[210].SetRuleData(new long[] { 16047374875165696L, -16766973L });
            ntsList[211].SetRuleData(new long[] { 72342375770555648L, -279366097314301L });
            ntsList[212].SetRuleData(new long[] { 198161685293499648L, -1L });
            ntsList[213].SetRuleData(new long[] { 52920595247203584L, -16711421L });
            ntsList[214].SetRuleData(new long[] { 134548345673942272L, -16650749L });
            ntsList[215].SetRuleData(new long[] { 198161684924400896L, -16711421L });
            ntsList[216].SetRuleData(new long[] { 46728145759569152L, -16711421L });
            ntsList[217].SetRuleData(new long[] { 139896370281776128L, -16649725L });
            ntsList[218].SetRuleData(new long[] { 79379244383405312L, -4253089018L });
            // Positions 219 and 220 share their second value and differ only in the first.
            ntsList[219].SetRuleData(new long[] { 198161682273600768L, -278451269345533L });
            ntsList[220].SetRuleData(new long[] { 198161684622411008L, -278451269345533L });
            ntsList[221].SetRuleData(new long[] { 141022270255727616L, -575614166954281469L, 216729147915436801L, 143274070203630075L, -16646653L });
            // Positions 222 through 231 form a run of ten two-value arrays that all end in the
            // same second value, with only the first value separating them. The same trailing
            // value also appears at positions 364, 445, 447 and 455.
            ntsList[222].SetRuleData(new long[] { 60238954724787456L, -16696061L });
            ntsList[223].SetRuleData(new long[] { 54890930167284992L, -16696061L });
            ntsList[224].SetRuleData(new long[] { 54327980213863680L, -16696061L });
            ntsList[225].SetRuleData(new long[] { 55172405143995648L, -16696061L });
            ntsList[226].SetRuleData(new long[] { 54609455190574336L, -16696061L });
            ntsList[227].SetRuleData(new long[] { 56861255004259584L, -16696061L });
            ntsList[228].SetRuleData(new long[] { 56298305050838272L, -16696061L });
            ntsList[229].SetRuleData(new long[] { 54046505237153024L, -16696061L });
            ntsList[230].SetRuleData(new long[] { 55735355097416960L, -16696061L });
            ntsList[231].SetRuleData(new long[] { 57142729980970240L, -16696061L });
            ntsList[232].SetRuleData(new long[] { -2160876797325802240L, 216408090528908032L, -64832L });
            ntsList[233].SetRuleData(new long[] { 7206603936147834112L, -254L });
            ntsList[234].SetRuleData(new long[] { 289082506286925056L, 146651770108708354L, -1L });
            // Positions 235, 237, 240, 249, 262, 285, 287 and 290 all end in the same second
            // value. Their first values differ, so each must stay on its own line.
            ntsList[235].SetRuleData(new long[] { 72342376189986048L, -16654845L });
            // Positions 236 and 238 share their second value, and position 244 shares this line's
            // first value. Each of the three pairs with a different partner value, so all three
            // arrays are distinct.
            ntsList[236].SetRuleData(new long[] { 198161683599000832L, -4283890938L });
            ntsList[237].SetRuleData(new long[] { 72342376223540480L, -16654845L });
            ntsList[238].SetRuleData(new long[] { 198161690829980928L, -4283890938L });
            ntsList[239].SetRuleData(new long[] { 4540478347951670272L, -4289264896L });
            ntsList[240].SetRuleData(new long[] { 72342376273872128L, -16654845L });
            // Position 241 is repeated exactly at position 264.
            ntsList[241].SetRuleData(new long[] { -4290837760L });
            ntsList[242].SetRuleData(new long[] { 24491622599427328L, -16711421L });
            ntsList[243].SetRuleData(new long[] { 865542159229715712L, -254L });
            ntsList[244].SetRuleData(new long[] { 198161683599000832L, -279409047066365L });
            ntsList[245].SetRuleData(new long[] { 135392771057059072L, -1L });
            ntsList[246].SetRuleData(new long[] { -71206563196238592L, 2162578852013082368L, -4260363518L });
            ntsList[247].SetRuleData(new long[] { 1874348469536359680L, -71775006618549504L });
            ntsList[248].SetRuleData(new long[] { 42787496085619968L, -16711421L });
            ntsList[249].SetRuleData(new long[] { 72342376441644288L, -16654845L });
            ntsList[250].SetRuleData(new long[] { 149466511604647168L, -1L });
            ntsList[251].SetRuleData(new long[] { 1369944218134578176L, 216458668036522754L, -65004L });
            ntsList[252].SetRuleData(new long[] { 150310945040827392L, 1802286578031269635L, 216765431801316098L, -64996L });
            // Position 253 is repeated exactly at position 363.
            ntsList[253].SetRuleData(new long[] { -4248829184L });
            ntsList[254].SetRuleData(new long[] { 48135531363763456L, -16596989L });
            // Positions 255 to 260 share their second value and differ in the first. That shared
            // second value is also the whole of position 126's array.
            ntsList[255].SetRuleData(new long[] { -3025572201034808064L, -4274191616L });
            ntsList[256].SetRuleData(new long[] { -3962320923527871232L, -4274191616L });
            ntsList[257].SetRuleData(new long[] { -3097629795072736000L, -4274191616L });
            ntsList[258].SetRuleData(new long[] { -2953514606996880128L, -4274191616L });
            ntsList[259].SetRuleData(new long[] { -4106436111603727104L, -4274191616L });
            ntsList[260].SetRuleData(new long[] { -4250551299679582976L, -4274191616L });
            ntsList[261].SetRuleData(new long[] { 73186794107241728L, -1L });
            ntsList[262].SetRuleData(new long[] { 72342376659748096L, -16654845L });
            ntsList[263].SetRuleData(new long[] { 153125686301885696L, -1L });
            ntsList[264].SetRuleData(new long[] { -4290837760L });
            ntsList[265].SetRuleData(new long[] { 72342376710079744L, -279125579145725L });
            ntsList[266].SetRuleData(new long[] { 198161685259945216L, -1L });
            ntsList[267].SetRuleData(new long[] { 52357645293782272L, -16711421L });
            ntsList[268].SetRuleData(new long[] { 72342368556352768L, -279116989211133L });
            ntsList[269].SetRuleData(new long[] { 72342369328104704L, -1L });
            ntsList[270].SetRuleData(new long[] { 155377486685996288L, -279116989211133L });
            ntsList[271].SetRuleData(new long[] { 72342368556352768L, 2883148641764236803L, -254L });
            ntsList[272].SetRuleData(new long[] { 155940444910584832L, -1L });
            ntsList[273].SetRuleData(new long[] { 198161685142504704L, -16711421L });
            // Positions 274 and 266 share their first value, but position 266 ends in -1 where
            // this one ends in -16711421.
            ntsList[274].SetRuleData(new long[] { 198161685259945216L, -16711421L });
            ntsList[275].SetRuleData(new long[] { 134548346730906880L, -16634109L });
            ntsList[276].SetRuleData(new long[] { 157066336797918464L, -6124049706738723325L, 156784886378660608L, -16711421L });
            ntsList[277].SetRuleData(new long[] { 198161684823737600L, -1L });
            ntsList[278].SetRuleData(new long[] { -8646060257820080896L, -1094209829375L });
            ntsList[279].SetRuleData(new long[] { 3459615537800348928L, -4278123774L });
            ntsList[280].SetRuleData(new long[] { 3459614448120169472L, 216417986108719874L, -64832L });
            ntsList[281].SetRuleData(new long[] { 134548346831570176L, -16634109L });
            ntsList[282].SetRuleData(new long[] { 17454748349433088L, 4396358047841267203L, -4278123775L });
            ntsList[283].SetRuleData(new long[] { 161851419773830144L, 5188993695382388739L, -254L });
            ntsList[284].SetRuleData(new long[] { 4036077397131592960L, 161288469770077698L, -1L });
            ntsList[285].SetRuleData(new long[] { 72342377062401280L, -16654845L });
            ntsList[286].SetRuleData(new long[] { -4283563264L });
            ntsList[287].SetRuleData(new long[] { 72342377095955712L, -16654845L });
            ntsList[288].SetRuleData(new long[] { 217586754520286464L, 504123040549175578L, -16631293L });
            ntsList[289].SetRuleData(new long[] { 198161685226390784L, -1L });
            ntsList[290].SetRuleData(new long[] { 72342377146287360L, -16654845L });
            ntsList[291].SetRuleData(new long[] { -4290116864L });
            ntsList[292].SetRuleData(new long[] { 48979945573254400L, -16711421L });
            // Positions 293 and 321 share their second value and differ in the first.
            ntsList[293].SetRuleData(new long[] { -4610834993575164672L, -254L });
            ntsList[294].SetRuleData(new long[] { 198161683297010944L, -1L });
            ntsList[295].SetRuleData(new long[] { 162695844754293760L, -278983845199101L });
            // Positions 296, 297 and 298 share their first value, and only the second value sets
            // each one apart.
            ntsList[296].SetRuleData(new long[] { 23647206326338816L, -16704765L });
            ntsList[297].SetRuleData(new long[] { 23647206326338816L, -280487083847421L });
            ntsList[298].SetRuleData(new long[] { 23647206326338816L, -16718333L });
            ntsList[299].SetRuleData(new long[] { 41943079812531456L, -16747005L });
            ntsList[300].SetRuleData(new long[] { 19425074042045696L, -1L });
            ntsList[301].SetRuleData(new long[] { 164103212457198848L, -1L });
            ntsList[302].SetRuleData(new long[] { -4287233280L });
            ntsList[303].SetRuleData(new long[] { 136800139716265216L, -1L });
            ntsList[304].SetRuleData(new long[] { 165229119695684608L, 6413972871336580099L, -4255513854L });
            ntsList[305].SetRuleData(new long[] { 136800138625746176L, -1L });
            ntsList[306].SetRuleData(new long[] { 165792069682660352L, 5765454486340521475L, 216825904944448258L, -64941L });
            // Positions 307 through 314 each take two values ending in -1, so again only the first
            // value separates them.
            ntsList[307].SetRuleData(new long[] { 16891798328902912L, -1L });
            ntsList[308].SetRuleData(new long[] { 21113922979562752L, -1L });
            ntsList[309].SetRuleData(new long[] { 52357645394445568L, -1L });
            ntsList[310].SetRuleData(new long[] { 42787496186283264L, -1L });
            ntsList[311].SetRuleData(new long[] { 46446670883521792L, -1L });
            ntsList[312].SetRuleData(new long[] { 21958347909694720L, -1L });
            ntsList[313].SetRuleData(new long[] { 39691271442466048L, -1L });
            ntsList[314].SetRuleData(new long[] { 48979945673917696L, -1L });
            ntsList[315].SetRuleData(new long[] { 168325344624051200L, -16623869L });
            // Positions 316, 317 and 318 begin with values resembling those of positions 307, 308
            // and 309, but none are equal. Entries that look alike have to be compared digit by
            // digit before any edit.
            ntsList[316].SetRuleData(new long[] { 16891797825586432L, -1L });
            ntsList[317].SetRuleData(new long[] { 21113922476246272L, -1L });
            ntsList[318].SetRuleData(new long[] { 52357644891129088L, -1L });
            ntsList[319].SetRuleData(new long[] { -4284415232L });
            ntsList[320].SetRuleData(new long[] { -4290706688L });
            ntsList[321].SetRuleData(new long[] { -4610834993910708992L, -254L });
            ntsList[322].SetRuleData(new long[] { 170295669578466304L, -16621821L });
            ntsList[323].SetRuleData(new long[] { 170577136871212288L, -1L });
            ntsList[324].SetRuleData(new long[] { 39128322747335936L, -16622077L });
            ntsList[325].SetRuleData(new long[] { 6774263773864854528L, -71709035952405758L, -1L });
            ntsList[326].SetRuleData(new long[] { 170577135562589440L, -1L });
            ntsList[327].SetRuleData(new long[] { 72342377767044352L, -278854996206077L });
            ntsList[328].SetRuleData(new long[] { 171984512341968128L, -1L });
            ntsList[329].SetRuleData(new long[] { 50950270410228992L, -16711421L });
            ntsList[330].SetRuleData(new long[] { 198161688632165376L, -1L });
            ntsList[331].SetRuleData(new long[] { 173954844426699776L, 8647758419656340227L, -71326405878021374L });
            ntsList[332].SetRuleData(new long[] { 172828939050484736L, 7566894444662908675L, -254L });
            ntsList[333].SetRuleData(new long[] { 198161685780038912L, -16721405L });
            ntsList[334].SetRuleData(new long[] { 32091447675257856L, -16748285L });
            ntsList[335].SetRuleData(new long[] { -4272553216L });
            ntsList[336].SetRuleData(new long[] { 172265984432997632L, -1L });
            ntsList[337].SetRuleData(new long[] { 175925169364337664L, -1L });
            ntsList[338].SetRuleData(new long[] { 61083369840248064L, -280538623349757L });
            ntsList[339].SetRuleData(new long[] { 174799264659211264L, -1L });
            ntsList[340].SetRuleData(new long[] { 7927180984628610048L, -2304998232045519102L, -71373684901870848L, 216419085644006149L, 217860542898045213L, 80223670655713620L, -16617981L });
            ntsList[341].SetRuleData(new long[] { 34906199287858432L, 216458668062802695L, -65318L });
            ntsList[342].SetRuleData(new long[] { 62772222703633664L, -1L });
            ntsList[343].SetRuleData(new long[] { 61083369806693632L, -71817887577144570L });
            // Same single value as position 25 near the top.
            ntsList[344].SetRuleData(new long[] { -4276419840L });
            ntsList[345].SetRuleData(new long[] { -2304995886993373952L, 96830716311831296L, -4280417530L });
            ntsList[346].SetRuleData(new long[] { 177332544415663104L, -1L });
            ntsList[347].SetRuleData(new long[] { -4254858496L });
            ntsList[348].SetRuleData(new long[] { -2304998232045583360L, 97957685669200640L, -1L });
            ntsList[349].SetRuleData(new long[] { -2521168737826634496L, -4276288768L });
            ntsList[350].SetRuleData(new long[] { 7206609336901239808L, -4253089022L });
            ntsList[351].SetRuleData(new long[] { 178739919383102464L, -278739032048637L });
            // Positions 352, 353 and 354 share their second and third values, so only the first
            // value distinguishes each of the three arrays.
            ntsList[352].SetRuleData(new long[] { 61083369454372096L, 5549280123678801923L, -4280679679L });
            ntsList[353].SetRuleData(new long[] { 61083371383751936L, 5549280123678801923L, -4280679679L });
            ntsList[354].SetRuleData(new long[] { 61083369253045504L, 5549280123678801923L, -4280679679L });
            ntsList[355].SetRuleData(new long[] { 61083379185157376L, -280538623328253L });
            ntsList[356].SetRuleData(new long[] { 8166073329452032L, 2378745161376079363L, 216211277907755776L, 11825248194461733L, 3243436345665792771L, 216225571559899904L, -65487L });
            ntsList[357].SetRuleData(new long[] { 73186796120507648L, -9006348222003477242L, -1095853932798L });
            ntsList[358].SetRuleData(new long[] { 362261065331180544L, -8934296119031046397L, 72767891535036162L, 73186796221170951L, -1095233272829L });
            ntsList[359].SetRuleData(new long[] { -4294573312L });
            ntsList[360].SetRuleData(new long[] { 181554669351535616L, -1L });
            ntsList[361].SetRuleData(new long[] { 182399094298444800L, -1L });
            ntsList[362].SetRuleData(new long[] { -65536L });
            ntsList[363].SetRuleData(new long[] { -4248829184L });
            ntsList[364].SetRuleData(new long[] { 60801898286089472L, -16696061L });
            ntsList[365].SetRuleData(new long[] { 186621218999436288L, -278623067925757L });
            // Positions 366 and 377 share their first value. This one continues with two more
            // values and position 377 with one.
            ntsList[366].SetRuleData(new long[] { 95141842626217216L, 183243534185202438L, -1L });
            ntsList[367].SetRuleData(new long[] { 185213844149437440L, -1L });
            ntsList[368].SetRuleData(new long[] { 61646321588831488L, -280530033406717L });
            ntsList[369].SetRuleData(new long[] { 217587864568005888L, 289355187536199903L, -255L });
            ntsList[370].SetRuleData(new long[] { 184932369239835648L, -1L });
            ntsList[371].SetRuleData(new long[] { 7278668024192894208L, 216486155827282688L, -1087700270890L });
            ntsList[372].SetRuleData(new long[] { -4274191616L });
            ntsList[373].SetRuleData(new long[] { 185495309479249152L, -1L });
            ntsList[374].SetRuleData(new long[] { -7781369130421910272L, -71815688577875198L });
            ntsList[375].SetRuleData(new long[] { 217587864685446400L, -1088404913953L });
            ntsList[376].SetRuleData(new long[] { -4610837191088470784L, -4251778302L });
            ntsList[377].SetRuleData(new long[] { 95141842626217216L, -278644542830333L });
            ntsList[378].SetRuleData(new long[] { 183524985313363200L, -1L });
            // Position 379 receives five values, one of the few arrays longer than four entries in
            // this part of the table.
            ntsList[379].SetRuleData(new long[] { 61083369940911360L, 4396358619071855875L, 4396358619072103937L, 61364847820144385L, -1L });
            ntsList[380].SetRuleData(new long[] { 187747118268744704L, -278601593086973L });
            ntsList[381].SetRuleData(new long[] { 187465636514039040L, -1L });
            ntsList[382].SetRuleData(new long[] { 187465636530816256L, -1L });
            ntsList[383].SetRuleData(new long[] { 187465635020866816L, -1L });
            ntsList[384].SetRuleData(new long[] { 188873019081556992L, -1L });
            ntsList[385].SetRuleData(new long[] { 59676004838475008L, -16605181L });
            ntsList[386].SetRuleData(new long[] { 187465637386454272L, -1L });
            ntsList[387].SetRuleData(new long[] { 189717444078797824L, -6556393729072913661L, -254L });
            // Positions 388 to 391 end in one shared second value, and positions 394 to 396 end in
            // another.
            ntsList[388].SetRuleData(new long[] { 58268630005253376L, -16603645L });
            ntsList[389].SetRuleData(new long[] { 59113054935385344L, -16603645L });
            ntsList[390].SetRuleData(new long[] { 59394529912096000L, -16603645L });
            ntsList[391].SetRuleData(new long[] { 30684082287609088L, -16603645L });
            ntsList[392].SetRuleData(new long[] { 188591537293296896L, -1L });
            ntsList[393].SetRuleData(new long[] { 191406293989393408L, -278545758508797L });
            ntsList[394].SetRuleData(new long[] { 58550105082627328L, -16602365L });
            ntsList[395].SetRuleData(new long[] { 58831580059337984L, -16602365L });
            ntsList[396].SetRuleData(new long[] { 57987155129206016L, -16602365L });
            ntsList[397].SetRuleData(new long[] { 189435962223428864L, -1L });
            ntsList[398].SetRuleData(new long[] { 192813668973609984L, -16601597L });
            // Positions 399, 400, 402 to 405 and 407 to 409 all end in the same second value.
            // Positions 401 and 406 sit between them and take four and three values instead.
            ntsList[399].SetRuleData(new long[] { 57424205175784704L, -278537168681981L });
            ntsList[400].SetRuleData(new long[] { 57705680152495360L, -278537168681981L });
            ntsList[401].SetRuleData(new long[] { 193658093987628032L, -5547587352412376829L, 216934756602086146L, -1087851265354L });
            ntsList[402].SetRuleData(new long[] { 59957480100398336L, -278537168681981L });
            ntsList[403].SetRuleData(new long[] { 60520430053819648L, -278537168681981L });
            ntsList[404].SetRuleData(new long[] { 56016830426449152L, -278537168681981L });
            ntsList[405].SetRuleData(new long[] { 55453880473027840L, -278537168681981L });
            ntsList[406].SetRuleData(new long[] { 193376610471314688L, 5549280282592436483L, -255L });
            ntsList[407].SetRuleData(new long[] { 27306382801962240L, -278537168681981L });
            ntsList[408].SetRuleData(new long[] { 27587857778672896L, -278537168681981L });
            ntsList[409].SetRuleData(new long[] { 29276707638936832L, -278537168681981L });
            ntsList[410].SetRuleData(new long[] { 196191368828355584L, -16598525L });
            ntsList[411].SetRuleData(new long[] { 60238955077108992L, -278485629074429L });
            ntsList[412].SetRuleData(new long[] { 56579780379870464L, -278485629074429L });
            // Positions 413 to 417 each receive three values. All fifteen values differ from one
            // another, so the five lines cannot stand in for each other.
            ntsList[413].SetRuleData(new long[] { -4971124054451616768L, 216458668022694658L, -64840L });
            ntsList[414].SetRuleData(new long[] { -4899066460363357184L, 216458668034425602L, -64837L });
            ntsList[415].SetRuleData(new long[] { -4827008866308652032L, 216458668030427906L, -64836L });
            ntsList[416].SetRuleData(new long[] { -4754951272253946880L, 216458668022760194L, -64835L });
            ntsList[417].SetRuleData(new long[] { -4682893678199241728L, 216458668030493442L, -64834L });
            ntsList[418].SetRuleData(new long[] { 198443168910476288L, -16594685L });
            ntsList[419].SetRuleData(new long[] { 199287593890939904L, -278421204449789L });
            ntsList[420].SetRuleData(new long[] { 135955724147819776L, -1L });
            ntsList[421].SetRuleData(new long[] { -7421081161138240256L, -255L });
            ntsList[422].SetRuleData(new long[] { 198161694034429184L, -1L });
            // Positions 423 and 426 share their first value and differ in the second. Position
            // 421, just above, begins with a different value despite its similar start.
            ntsList[423].SetRuleData(new long[] { -7421081162597858048L, -255L });
            ntsList[424].SetRuleData(new long[] { 72623854387922176L, -279615205417469L });
            ntsList[425].SetRuleData(new long[] { 72623854471808256L, -279576550711805L });
            ntsList[426].SetRuleData(new long[] { -7421081162597858048L, -1094209829375L });
            ntsList[427].SetRuleData(new long[] { 217587865574638848L, -1087347949308L });
            // Position 428 shares its first value with position 435, which continues for five more
            // values where this one has only one more.
            ntsList[428].SetRuleData(new long[] { 202665293779239936L, -1L });
            ntsList[429].SetRuleData(new long[] { 201820858128467200L, -1L });
            ntsList[430].SetRuleData(new long[] { 217587865641747712L, -1087448612641L });
            // Positions 431 and 450 begin with the same value and diverge in every value after it.
            ntsList[431].SetRuleData(new long[] { 79660721306273024L, 216271751065895686L, -65219L });
            ntsList[432].SetRuleData(new long[] { 202383806957815040L, 204072661012382983L, 216277248620364799L, -64814L });
            ntsList[433].SetRuleData(new long[] { 217587865725633792L, -1087364726561L });
            // Third position to receive this same single value, after positions 126 and 372.
            ntsList[434].SetRuleData(new long[] { -4274191616L });
            ntsList[435].SetRuleData(new long[] { 202665293779239936L, -2881456214095243773L, 216980936092877570L, 207731843712352992L, -1728534640768916733L, -254L });
            ntsList[436].SetRuleData(new long[] { 89230868702496000L, -1L });
            ntsList[437].SetRuleData(new long[] { -4291099904L });
            ntsList[438].SetRuleData(new long[] { 89230869256144128L, -1L });
            ntsList[439].SetRuleData(new long[] { 5914275260597504L, -16590333L });
            ntsList[440].SetRuleData(new long[] { 217587865859851520L, -1087230508833L });
            ntsList[441].SetRuleData(new long[] { 206605943738401792L, -1L });
            ntsList[442].SetRuleData(new long[] { 1153772531925320960L, -256L });
            ntsList[443].SetRuleData(new long[] { 15765902549255424L, -1L });
            ntsList[444].SetRuleData(new long[] { 89230868954154240L, -1L });
            ntsList[445].SetRuleData(new long[] { 52357647005058304L, -16696061L });
            ntsList[446].SetRuleData(new long[] { 89230868803159296L, -1L });
            ntsList[447].SetRuleData(new long[] { 52357646854063360L, -16696061L });
            ntsList[448].SetRuleData(new long[] { 208294783012242688L, -1L });
            ntsList[449].SetRuleData(new long[] { 217587866027623680L, -1087062736673L });
            ntsList[450].SetRuleData(new long[] { 79660721306273024L, 104993490638471942L, -1L });
            ntsList[451].SetRuleData(new long[] { -2016761609635822336L, 216195884759909122L, 26743425684669156L, -16592381L });
            ntsList[452].SetRuleData(new long[] { 210828068590388224L, -1L });
            ntsList[453].SetRuleData(new long[] { 202383808467764480L, 209420685569885446L, 216311333480825855L, -64790L });
            ntsList[454].SetRuleData(new long[] { 217587866128286976L, -1086962073588L });
            ntsList[455].SetRuleData(new long[] { 18862127293072640L, -16696061L });
            // Position 456 is the last, with five values. With it, every position from 0 through
            // 456 has been assigned exactly once, 457 calls in all. Any non-terminal at a higher
            // position in the collection receives nothing from this method.
            ntsList[456].SetRuleData(new long[] { 28150797632210176L, 73186814055337731L, 216458672300288003L, 73186804995653758L, -278296650555645L });
        }
    }
    #endregion
}
