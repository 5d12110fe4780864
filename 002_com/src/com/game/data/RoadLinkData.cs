/*
 * Builds a fixed table of routes over eighteen area ids and returns it as a dictionary. Every
 * ordered pair of different areas has a key, and its list names the areas passed through after
 * leaving the start, ending at the destination. The links between areas form a tree. Area 10000
 * joins 10001, 10003 and 10004. Area 10001 joins 10005 and 10006. Then 10003, 10004, 10005 and
 * 10006 each serve three areas from the 11001 to 11012 range. Each route walks that tree, so the
 * route for B to A is the route for A to B reversed, with the endpoints swapped.
 */
namespace com.game.data
{
  using System.Collections.Generic;
	   /// <summary>
	   /// Has no fields and no instance members, so there is nothing to set up or share between
	   /// callers. All the data lives in the one static method below and is rebuilt on each call.
	   /// </summary>
	   public class RoadLinkData
	   {
	       /// <summary>
	       /// Each call allocates a new dictionary with 306 keys (18 areas, each paired with the 17
	       /// others) and a new list for every key. Code that looks routes up often can keep one
	       /// result rather than call again. A caller that changes a returned list changes only its
	       /// own copy, never a later call's result. No key pairs an area with itself, and none
	       /// uses an id outside the eighteen. Indexing such a key throws KeyNotFoundException, and
	       /// TryGetValue returns false with a null list.
	       /// </summary>
	       public static Dictionary<string, List<uint>> GetRoadLinks()
	       {
	       // Uses the default string comparer, which is ordinal and case-sensitive. A lookup key
	       // must therefore be exactly the start id, an underscore and the destination id, in
	       // decimal with no padding or spaces. Each block below calls Add once with an empty
	       // list, then appends hops through the indexer. The two key strings in a block must
	       // match character for character, or the indexer throws KeyNotFoundException. Adding the
	       // same key twice makes Add throw ArgumentException, so one duplicated block makes every
	       // call fail before anything is returned.
	       var temp_dictionary = new Dictionary<string, List<uint>>();

	        //-10000_10001
	        temp_dictionary.Add( "10000_10001",new List<uint>());
	        // Areas 10000 and 10001 are linked directly, so the list holds only the destination
	        // and has Count 1. Across the table, a list's Count always equals the number of steps
	        // between the two areas, because the start is never included and the destination
	        // always is.
	        temp_dictionary["10000_10001"].Add(10001);

	        //-10000_10003
	        temp_dictionary.Add( "10000_10003",new List<uint>());
	        // Area 10003 is another direct neighbour of 10000. It is also the only link to 11001,
	        // 11002 and 11003, which is why every route from 10000 to those three areas goes
	        // through 10003 first.
	        temp_dictionary["10000_10003"].Add(10003);

	        //-10000_10004
	        temp_dictionary.Add( "10000_10004",new List<uint>());
	        // Area 10004 is the third and last direct neighbour of 10000. It is the only gateway
	        // to 11004, 11005 and 11006, so later routes into those areas all pass through it.
	        temp_dictionary["10000_10004"].Add(10004);

	        //-10000_10005
	        temp_dictionary.Add( "10000_10005",new List<uint>());
	        // There is no direct link between 10000 and 10005, so the route goes through 10001.
	        // Trace: 10000 steps to 10001, then to 10005, giving the list [10001, 10005] with
	        // Count 2. The list is in travel order, first step first. Writing the two Add calls
	        // the other way round would make the destination the first step.
	        temp_dictionary["10000_10005"].Add(10001);
	        // The final element is the destination itself. This holds for every list in the table,
	        // so the last element of any list always matches the part of its key after the
	        // underscore.
	        temp_dictionary["10000_10005"].Add(10005);

	        //-10000_10006
	        temp_dictionary.Add( "10000_10006",new List<uint>());
	        // Area 10006 hangs off 10001 like 10005 does, so it shares the same first step. Both
	        // routes from 10000 begin with 10001 and differ only in the last area.
	        temp_dictionary["10000_10006"].Add(10001);
	        temp_dictionary["10000_10006"].Add(10006);

	        //-10000_11001
	        temp_dictionary.Add( "10000_11001",new List<uint>());
	        // Routes from 10000 to the 11001 group follow one pattern: the branch area 10003, then
	        // the leaf. The result is [10003, 11001], Count 2.
	        temp_dictionary["10000_11001"].Add(10003);
	        temp_dictionary["10000_11001"].Add(11001);

	        //-10000_11002
	        temp_dictionary.Add( "10000_11002",new List<uint>());
	        // Same shape as the 11001 route: 11002 is only reachable through 10003, so the first
	        // step is 10003 and the list ends with 11002.
	        temp_dictionary["10000_11002"].Add(10003);
	        temp_dictionary["10000_11002"].Add(11002);

	        //-10000_11003
	        temp_dictionary.Add( "10000_11003",new List<uint>());
	        // The last of the three leaves under 10003. Together, the three routes from 10000 into
	        // this group share the single first step 10003.
	        temp_dictionary["10000_11003"].Add(10003);
	        temp_dictionary["10000_11003"].Add(11003);

	        //-10000_11004
	        temp_dictionary.Add( "10000_11004",new List<uint>());
	        // The 11004 group mirrors the 10003 group. Its gateway is 10004, so the list is
	        // [10004, 11004], Count 2.
	        temp_dictionary["10000_11004"].Add(10004);
	        temp_dictionary["10000_11004"].Add(11004);

	        //-10000_11005
	        temp_dictionary.Add( "10000_11005",new List<uint>());
	        // Under 10004 like 11004. Only the final element differs between the three routes from
	        // 10000 into this group.
	        temp_dictionary["10000_11005"].Add(10004);
	        temp_dictionary["10000_11005"].Add(11005);

	        //-10000_11006
	        temp_dictionary.Add( "10000_11006",new List<uint>());
	        // The third leaf under 10004, finishing the routes from 10000 into that branch.
	        temp_dictionary["10000_11006"].Add(10004);
	        temp_dictionary["10000_11006"].Add(11006);

	        //-10000_11007
	        temp_dictionary.Add( "10000_11007",new List<uint>());
	        // The first three-step route. Area 11007 hangs off 10005, which hangs off 10001.
	        // Trace: 10000 to 10001, to 10005, to 11007, giving Count 3. That is the longest list
	        // for any route that starts at 10000.
	        temp_dictionary["10000_11007"].Add(10001);
	        temp_dictionary["10000_11007"].Add(10005);
	        temp_dictionary["10000_11007"].Add(11007);

	        //-10000_11008
	        temp_dictionary.Add( "10000_11008",new List<uint>());
	        // Same path as 11007 up to 10005, then on to its sibling leaf 11008.
	        temp_dictionary["10000_11008"].Add(10001);
	        temp_dictionary["10000_11008"].Add(10005);
	        temp_dictionary["10000_11008"].Add(11008);

	        //-10000_11009
	        temp_dictionary.Add( "10000_11009",new List<uint>());
	        // The third leaf under 10005. The first two steps, 10001 then 10005, are shared by
	        // every route from 10000 into this group.
	        temp_dictionary["10000_11009"].Add(10001);
	        temp_dictionary["10000_11009"].Add(10005);
	        temp_dictionary["10000_11009"].Add(11009);

	        //-10000_11010
	        temp_dictionary.Add( "10000_11010",new List<uint>());
	        // Switches to the 10006 branch. Trace: 10000 to 10001, to 10006, to 11010, Count 3.
	        // The first step matches the 10005 routes because both branches sit under 10001.
	        temp_dictionary["10000_11010"].Add(10001);
	        temp_dictionary["10000_11010"].Add(10006);
	        temp_dictionary["10000_11010"].Add(11010);

	        //-10000_11011
	        temp_dictionary.Add( "10000_11011",new List<uint>());
	        // Same path through 10001 and 10006 as the 11010 route; only the leaf differs.
	        temp_dictionary["10000_11011"].Add(10001);
	        temp_dictionary["10000_11011"].Add(10006);
	        temp_dictionary["10000_11011"].Add(11011);

	        //-10000_11012
	        temp_dictionary.Add( "10000_11012",new List<uint>());
	        // The last route starting at 10000. After this point the table holds 17 keys beginning
	        // with "10000_", one for each other area.
	        temp_dictionary["10000_11012"].Add(10001);
	        temp_dictionary["10000_11012"].Add(10006);
	        temp_dictionary["10000_11012"].Add(11012);

	        //-10001_10000
	        temp_dictionary.Add( "10001_10000",new List<uint>());
	        // The reverse of the "10000_10001" route. A direct link gives a single-element list in
	        // both directions.
	        temp_dictionary["10001_10000"].Add(10000);

	        //-10001_10003
	        temp_dictionary.Add( "10001_10003",new List<uint>());
	        // Areas 10001 and 10003 are not linked, so the route crosses the hub. Trace: 10001 to
	        // 10000, to 10003, Count 2. Every route between the 10001 side and the 10003 or 10004
	        // side passes through 10000.
	        temp_dictionary["10001_10003"].Add(10000);
	        temp_dictionary["10001_10003"].Add(10003);

	        //-10001_10004
	        temp_dictionary.Add( "10001_10004",new List<uint>());
	        // Crosses the hub like the 10003 route: [10000, 10004].
	        temp_dictionary["10001_10004"].Add(10000);
	        temp_dictionary["10001_10004"].Add(10004);

	        //-10001_10005
	        temp_dictionary.Add( "10001_10005",new List<uint>());
	        // Area 10005 is a direct neighbour of 10001. The route from 10000 needs two steps, but
	        // from 10001 it needs one.
	        temp_dictionary["10001_10005"].Add(10005);

	        //-10001_10006
	        temp_dictionary.Add( "10001_10006",new List<uint>());
	        // Area 10006 is also linked straight to 10001, so this is a one-step route like the
	        // 10005 one.
	        temp_dictionary["10001_10006"].Add(10006);

	        //-10001_11001
	        temp_dictionary.Add( "10001_11001",new List<uint>());
	        // Reaching a leaf under 10003 from 10001 takes three steps: [10000, 10003, 11001].
	        // That is one more than from 10000, because 10001 sits one step farther from that
	        // branch.
	        temp_dictionary["10001_11001"].Add(10000);
	        temp_dictionary["10001_11001"].Add(10003);
	        temp_dictionary["10001_11001"].Add(11001);

	        //-10001_11002
	        temp_dictionary.Add( "10001_11002",new List<uint>());
	        // Same three-step shape as 11001: the hub, the branch area 10003, then the leaf.
	        temp_dictionary["10001_11002"].Add(10000);
	        temp_dictionary["10001_11002"].Add(10003);
	        temp_dictionary["10001_11002"].Add(11002);

	        //-10001_11003
	        temp_dictionary.Add( "10001_11003",new List<uint>());
	        temp_dictionary["10001_11003"].Add(10000);
	        temp_dictionary["10001_11003"].Add(10003);
	        temp_dictionary["10001_11003"].Add(11003);

	        //-10001_11004
	        temp_dictionary.Add( "10001_11004",new List<uint>());
	        // The same three-step shape as the 10003 leaves, through 10004 instead: [10000, 10004,
	        // 11004].
	        temp_dictionary["10001_11004"].Add(10000);
	        temp_dictionary["10001_11004"].Add(10004);
	        temp_dictionary["10001_11004"].Add(11004);

	        //-10001_11005
	        temp_dictionary.Add( "10001_11005",new List<uint>());
	        temp_dictionary["10001_11005"].Add(10000);
	        temp_dictionary["10001_11005"].Add(10004);
	        temp_dictionary["10001_11005"].Add(11005);

	        //-10001_11006
	        temp_dictionary.Add( "10001_11006",new List<uint>());
	        temp_dictionary["10001_11006"].Add(10000);
	        temp_dictionary["10001_11006"].Add(10004);
	        temp_dictionary["10001_11006"].Add(11006);

	        //-10001_11007
	        temp_dictionary.Add( "10001_11007",new List<uint>());
	        // From 10001, a leaf under 10005 is two steps away: [10005, 11007]. This is one step
	        // shorter than the matching route from 10000, because the first step through 10001 is
	        // already done.
	        temp_dictionary["10001_11007"].Add(10005);
	        temp_dictionary["10001_11007"].Add(11007);

	        //-10001_11008
	        temp_dictionary.Add( "10001_11008",new List<uint>());
	        temp_dictionary["10001_11008"].Add(10005);
	        temp_dictionary["10001_11008"].Add(11008);

	        //-10001_11009
	        temp_dictionary.Add( "10001_11009",new List<uint>());
	        temp_dictionary["10001_11009"].Add(10005);
	        temp_dictionary["10001_11009"].Add(11009);

	        //-10001_11010
	        temp_dictionary.Add( "10001_11010",new List<uint>());
	        // The 10006 leaves are also two steps from 10001: [10006, 11010].
	        temp_dictionary["10001_11010"].Add(10006);
	        temp_dictionary["10001_11010"].Add(11010);

	        //-10001_11011
	        temp_dictionary.Add( "10001_11011",new List<uint>());
	        temp_dictionary["10001_11011"].Add(10006);
	        temp_dictionary["10001_11011"].Add(11011);

	        //-10001_11012
	        temp_dictionary.Add( "10001_11012",new List<uint>());
	        // The last route starting at 10001. The six routes into the 10005 and 10006 leaves
	        // never touch 10000.
	        temp_dictionary["10001_11012"].Add(10006);
	        temp_dictionary["10001_11012"].Add(11012);

	        //-10003_10000
	        temp_dictionary.Add( "10003_10000",new List<uint>());
	        // Area 10003's only neighbours are 10000 and its three leaves. Any route leaving 10003
	        // for an area outside that group must therefore start with 10000, as this one-step
	        // route to the hub does.
	        temp_dictionary["10003_10000"].Add(10000);

	        //-10003_10001
	        temp_dictionary.Add( "10003_10001",new List<uint>());
	        // Trace: 10003 to 10000, to 10001, giving Count 2. This is the reverse of the first
	        // two steps of "10001_10003".
	        temp_dictionary["10003_10001"].Add(10000);
	        temp_dictionary["10003_10001"].Add(10001);

	        //-10003_10004
	        temp_dictionary.Add( "10003_10004",new List<uint>());
	        temp_dictionary["10003_10004"].Add(10000);
	        temp_dictionary["10003_10004"].Add(10004);

	        //-10003_10005
	        temp_dictionary.Add( "10003_10005",new List<uint>());
	        // The route to 10005 crosses the hub and then 10001: [10000, 10001, 10005], Count 3.
	        // It is the reverse of "10005_10003" without its last element, with 10003's own id
	        // dropped because it is the start.
	        temp_dictionary["10003_10005"].Add(10000);
	        temp_dictionary["10003_10005"].Add(10001);
	        temp_dictionary["10003_10005"].Add(10005);

	        //-10003_10006
	        temp_dictionary.Add( "10003_10006",new List<uint>());
	        temp_dictionary["10003_10006"].Add(10000);
	        temp_dictionary["10003_10006"].Add(10001);
	        temp_dictionary["10003_10006"].Add(10006);

	        //-10003_11001
	        temp_dictionary.Add( "10003_11001",new List<uint>());
	        // Area 10003's own leaves are one step away, so these three lists each hold only the
	        // destination.
	        temp_dictionary["10003_11001"].Add(11001);

	        //-10003_11002
	        temp_dictionary.Add( "10003_11002",new List<uint>());
	        temp_dictionary["10003_11002"].Add(11002);

	        //-10003_11003
	        temp_dictionary.Add( "10003_11003",new List<uint>());
	        temp_dictionary["10003_11003"].Add(11003);

	        //-10003_11004
	        temp_dictionary.Add( "10003_11004",new List<uint>());
	        // The route between the two branch groups under 10000: up to the hub, across to 10004,
	        // then down to 11004, giving Count 3.
	        temp_dictionary["10003_11004"].Add(10000);
	        temp_dictionary["10003_11004"].Add(10004);
	        temp_dictionary["10003_11004"].Add(11004);

	        //-10003_11005
	        temp_dictionary.Add( "10003_11005",new List<uint>());
	        temp_dictionary["10003_11005"].Add(10000);
	        temp_dictionary["10003_11005"].Add(10004);
	        temp_dictionary["10003_11005"].Add(11005);

	        //-10003_11006
	        temp_dictionary.Add( "10003_11006",new List<uint>());
	        temp_dictionary["10003_11006"].Add(10000);
	        temp_dictionary["10003_11006"].Add(10004);
	        temp_dictionary["10003_11006"].Add(11006);

	        //-10003_11007
	        temp_dictionary.Add( "10003_11007",new List<uint>());
	        // The longest routes from 10003 have four steps: [10000, 10001, 10005, 11007]. Three
	        // of those steps are shared with the matching route from 10000, with 10000 added at
	        // the front.
	        temp_dictionary["10003_11007"].Add(10000);
	        temp_dictionary["10003_11007"].Add(10001);
	        temp_dictionary["10003_11007"].Add(10005);
	        temp_dictionary["10003_11007"].Add(11007);

	        //-10003_11008
	        temp_dictionary.Add( "10003_11008",new List<uint>());
	        temp_dictionary["10003_11008"].Add(10000);
	        temp_dictionary["10003_11008"].Add(10001);
	        temp_dictionary["10003_11008"].Add(10005);
	        temp_dictionary["10003_11008"].Add(11008);

	        //-10003_11009
	        temp_dictionary.Add( "10003_11009",new List<uint>());
	        temp_dictionary["10003_11009"].Add(10000);
	        temp_dictionary["10003_11009"].Add(10001);
	        temp_dictionary["10003_11009"].Add(10005);
	        temp_dictionary["10003_11009"].Add(11009);

	        //-10003_11010
	        temp_dictionary.Add( "10003_11010",new List<uint>());
	        // Reaching the 10006 leaves takes the same four-step climb, ending 10006 then the
	        // leaf.
	        temp_dictionary["10003_11010"].Add(10000);
	        temp_dictionary["10003_11010"].Add(10001);
	        temp_dictionary["10003_11010"].Add(10006);
	        temp_dictionary["10003_11010"].Add(11010);

	        //-10003_11011
	        temp_dictionary.Add( "10003_11011",new List<uint>());
	        temp_dictionary["10003_11011"].Add(10000);
	        temp_dictionary["10003_11011"].Add(10001);
	        temp_dictionary["10003_11011"].Add(10006);
	        temp_dictionary["10003_11011"].Add(11011);

	        //-10003_11012
	        temp_dictionary.Add( "10003_11012",new List<uint>());
	        temp_dictionary["10003_11012"].Add(10000);
	        temp_dictionary["10003_11012"].Add(10001);
	        temp_dictionary["10003_11012"].Add(10006);
	        temp_dictionary["10003_11012"].Add(11012);

	        //-10004_10000
	        temp_dictionary.Add( "10004_10000",new List<uint>());
	        // Routes from 10004 mirror those from 10003, with the branches swapped. Anything
	        // outside 10004's own leaves starts with 10000.
	        temp_dictionary["10004_10000"].Add(10000);

	        //-10004_10001
	        temp_dictionary.Add( "10004_10001",new List<uint>());
	        temp_dictionary["10004_10001"].Add(10000);
	        temp_dictionary["10004_10001"].Add(10001);

	        //-10004_10003
	        temp_dictionary.Add( "10004_10003",new List<uint>());
	        // Crosses from 10004 to its neighbouring branch area 10003 through the hub: [10000,
	        // 10003].
	        temp_dictionary["10004_10003"].Add(10000);
	        temp_dictionary["10004_10003"].Add(10003);

	        //-10004_10005
	        temp_dictionary.Add( "10004_10005",new List<uint>());
	        temp_dictionary["10004_10005"].Add(10000);
	        temp_dictionary["10004_10005"].Add(10001);
	        temp_dictionary["10004_10005"].Add(10005);

	        //-10004_10006
	        temp_dictionary.Add( "10004_10006",new List<uint>());
	        temp_dictionary["10004_10006"].Add(10000);
	        temp_dictionary["10004_10006"].Add(10001);
	        temp_dictionary["10004_10006"].Add(10006);

	        //-10004_11001
	        temp_dictionary.Add( "10004_11001",new List<uint>());
	        // Reaching a leaf in the other group under 10000 takes three steps: hub, 10003, then
	        // the leaf.
	        temp_dictionary["10004_11001"].Add(10000);
	        temp_dictionary["10004_11001"].Add(10003);
	        temp_dictionary["10004_11001"].Add(11001);

	        //-10004_11002
	        temp_dictionary.Add( "10004_11002",new List<uint>());
	        temp_dictionary["10004_11002"].Add(10000);
	        temp_dictionary["10004_11002"].Add(10003);
	        temp_dictionary["10004_11002"].Add(11002);

	        //-10004_11003
	        temp_dictionary.Add( "10004_11003",new List<uint>());
	        temp_dictionary["10004_11003"].Add(10000);
	        temp_dictionary["10004_11003"].Add(10003);
	        temp_dictionary["10004_11003"].Add(11003);

	        //-10004_11004
	        temp_dictionary.Add( "10004_11004",new List<uint>());
	        // Areas 11004, 11005 and 11006 are 10004's own leaves, so these routes are single
	        // steps.
	        temp_dictionary["10004_11004"].Add(11004);

	        //-10004_11005
	        temp_dictionary.Add( "10004_11005",new List<uint>());
	        temp_dictionary["10004_11005"].Add(11005);

	        //-10004_11006
	        temp_dictionary.Add( "10004_11006",new List<uint>());
	        temp_dictionary["10004_11006"].Add(11006);

	        //-10004_11007
	        temp_dictionary.Add( "10004_11007",new List<uint>());
	        // Four steps, as from 10003: [10000, 10001, 10005, 11007]. Routes from the two sibling
	        // branch areas differ only in their start.
	        temp_dictionary["10004_11007"].Add(10000);
	        temp_dictionary["10004_11007"].Add(10001);
	        temp_dictionary["10004_11007"].Add(10005);
	        temp_dictionary["10004_11007"].Add(11007);

	        //-10004_11008
	        temp_dictionary.Add( "10004_11008",new List<uint>());
	        temp_dictionary["10004_11008"].Add(10000);
	        temp_dictionary["10004_11008"].Add(10001);
	        temp_dictionary["10004_11008"].Add(10005);
	        temp_dictionary["10004_11008"].Add(11008);

	        //-10004_11009
	        temp_dictionary.Add( "10004_11009",new List<uint>());
	        temp_dictionary["10004_11009"].Add(10000);
	        temp_dictionary["10004_11009"].Add(10001);
	        temp_dictionary["10004_11009"].Add(10005);
	        temp_dictionary["10004_11009"].Add(11009);

	        //-10004_11010
	        temp_dictionary.Add( "10004_11010",new List<uint>());
	        temp_dictionary["10004_11010"].Add(10000);
	        temp_dictionary["10004_11010"].Add(10001);
	        temp_dictionary["10004_11010"].Add(10006);
	        temp_dictionary["10004_11010"].Add(11010);

	        //-10004_11011
	        temp_dictionary.Add( "10004_11011",new List<uint>());
	        temp_dictionary["10004_11011"].Add(10000);
	        temp_dictionary["10004_11011"].Add(10001);
	        temp_dictionary["10004_11011"].Add(10006);
	        temp_dictionary["10004_11011"].Add(11011);

	        //-10004_11012
	        temp_dictionary.Add( "10004_11012",new List<uint>());
	        temp_dictionary["10004_11012"].Add(10000);
	        temp_dictionary["10004_11012"].Add(10001);
	        temp_dictionary["10004_11012"].Add(10006);
	        temp_dictionary["10004_11012"].Add(11012);

	        //-10005_10000
	        temp_dictionary.Add( "10005_10000",new List<uint>());
	        // From 10005, every route outside its own leaves starts with 10001, its only other
	        // neighbour. The hub then comes second: [10001, 10000]. This is the reverse of
	        // "10000_10005", which ran 10001 then 10005.
	        temp_dictionary["10005_10000"].Add(10001);
	        temp_dictionary["10005_10000"].Add(10000);

	        //-10005_10001
	        temp_dictionary.Add( "10005_10001",new List<uint>());
	        // The one-step route to 10005's parent area.
	        temp_dictionary["10005_10001"].Add(10001);

	        //-10005_10003
	        temp_dictionary.Add( "10005_10003",new List<uint>());
	        // Trace: 10005 to 10001, to 10000, to 10003, giving Count 3. Each move up toward the
	        // hub adds one element before the route turns down into another branch.
	        temp_dictionary["10005_10003"].Add(10001);
	        temp_dictionary["10005_10003"].Add(10000);
	        temp_dictionary["10005_10003"].Add(10003);

	        //-10005_10004
	        temp_dictionary.Add( "10005_10004",new List<uint>());
	        temp_dictionary["10005_10004"].Add(10001);
	        temp_dictionary["10005_10004"].Add(10000);
	        temp_dictionary["10005_10004"].Add(10004);

	        //-10005_10006
	        temp_dictionary.Add( "10005_10006",new List<uint>());
	        // Areas 10005 and 10006 are both linked to 10001, so the route between them turns at
	        // 10001: [10001, 10006]. It never reaches 10000.
	        temp_dictionary["10005_10006"].Add(10001);
	        temp_dictionary["10005_10006"].Add(10006);

	        //-10005_11001
	        temp_dictionary.Add( "10005_11001",new List<uint>());
	        // Four steps: up to 10001, up to 10000, down to 10003, down to 11001. It is the
	        // reverse of "11001_10005", which is [10003, 10000, 10001, 10005].
	        temp_dictionary["10005_11001"].Add(10001);
	        temp_dictionary["10005_11001"].Add(10000);
	        temp_dictionary["10005_11001"].Add(10003);
	        temp_dictionary["10005_11001"].Add(11001);

	        //-10005_11002
	        temp_dictionary.Add( "10005_11002",new List<uint>());
	        temp_dictionary["10005_11002"].Add(10001);
	        temp_dictionary["10005_11002"].Add(10000);
	        temp_dictionary["10005_11002"].Add(10003);
	        temp_dictionary["10005_11002"].Add(11002);

	        //-10005_11003
	        temp_dictionary.Add( "10005_11003",new List<uint>());
	        temp_dictionary["10005_11003"].Add(10001);
	        temp_dictionary["10005_11003"].Add(10000);
	        temp_dictionary["10005_11003"].Add(10003);
	        temp_dictionary["10005_11003"].Add(11003);

	        //-10005_11004
	        temp_dictionary.Add( "10005_11004",new List<uint>());
	        temp_dictionary["10005_11004"].Add(10001);
	        temp_dictionary["10005_11004"].Add(10000);
	        temp_dictionary["10005_11004"].Add(10004);
	        temp_dictionary["10005_11004"].Add(11004);

	        //-10005_11005
	        temp_dictionary.Add( "10005_11005",new List<uint>());
	        // The same four-step climb, ending in the 10004 branch instead of the 10003 branch.
	        temp_dictionary["10005_11005"].Add(10001);
	        temp_dictionary["10005_11005"].Add(10000);
	        temp_dictionary["10005_11005"].Add(10004);
	        temp_dictionary["10005_11005"].Add(11005);

	        //-10005_11006
	        temp_dictionary.Add( "10005_11006",new List<uint>());
	        temp_dictionary["10005_11006"].Add(10001);
	        temp_dictionary["10005_11006"].Add(10000);
	        temp_dictionary["10005_11006"].Add(10004);
	        temp_dictionary["10005_11006"].Add(11006);

	        //-10005_11007
	        temp_dictionary.Add( "10005_11007",new List<uint>());
	        // Areas 11007, 11008 and 11009 are 10005's own leaves, so each route is one step.
	        temp_dictionary["10005_11007"].Add(11007);

	        //-10005_11008
	        temp_dictionary.Add( "10005_11008",new List<uint>());
	        temp_dictionary["10005_11008"].Add(11008);

	        //-10005_11009
	        temp_dictionary.Add( "10005_11009",new List<uint>());
	        temp_dictionary["10005_11009"].Add(11009);

	        //-10005_11010
	        temp_dictionary.Add( "10005_11010",new List<uint>());
	        // Leaves under the sibling area 10006 are three steps away: [10001, 10006, 11010].
	        // Like the "10005_10006" route, these turn at 10001 and skip the hub.
	        temp_dictionary["10005_11010"].Add(10001);
	        temp_dictionary["10005_11010"].Add(10006);
	        temp_dictionary["10005_11010"].Add(11010);

	        //-10005_11011
	        temp_dictionary.Add( "10005_11011",new List<uint>());
	        temp_dictionary["10005_11011"].Add(10001);
	        temp_dictionary["10005_11011"].Add(10006);
	        temp_dictionary["10005_11011"].Add(11011);

	        //-10005_11012
	        temp_dictionary.Add( "10005_11012",new List<uint>());
	        temp_dictionary["10005_11012"].Add(10001);
	        temp_dictionary["10005_11012"].Add(10006);
	        temp_dictionary["10005_11012"].Add(11012);

	        //-10006_10000
	        temp_dictionary.Add( "10006_10000",new List<uint>());
	        // Routes from 10006 mirror those from 10005. Its first step is always 10001 unless the
	        // destination is one of its own leaves.
	        temp_dictionary["10006_10000"].Add(10001);
	        temp_dictionary["10006_10000"].Add(10000);

	        //-10006_10001
	        temp_dictionary.Add( "10006_10001",new List<uint>());
	        // The one-step route to 10006's parent area.
	        temp_dictionary["10006_10001"].Add(10001);

	        //-10006_10003
	        temp_dictionary.Add( "10006_10003",new List<uint>());
	        temp_dictionary["10006_10003"].Add(10001);
	        temp_dictionary["10006_10003"].Add(10000);
	        temp_dictionary["10006_10003"].Add(10003);

	        //-10006_10004
	        temp_dictionary.Add( "10006_10004",new List<uint>());
	        temp_dictionary["10006_10004"].Add(10001);
	        temp_dictionary["10006_10004"].Add(10000);
	        temp_dictionary["10006_10004"].Add(10004);

	        //-10006_10005
	        temp_dictionary.Add( "10006_10005",new List<uint>());
	        // The reverse of "10005_10006": the route turns at the shared parent 10001, giving
	        // [10001, 10005], Count 2.
	        temp_dictionary["10006_10005"].Add(10001);
	        temp_dictionary["10006_10005"].Add(10005);

	        //-10006_11001
	        temp_dictionary.Add( "10006_11001",new List<uint>());
	        // Trace: 10006 to 10001, to 10000, to 10003, to 11001, giving Count 4. It matches the
	        // route from 10005 except for its start.
	        temp_dictionary["10006_11001"].Add(10001);
	        temp_dictionary["10006_11001"].Add(10000);
	        temp_dictionary["10006_11001"].Add(10003);
	        temp_dictionary["10006_11001"].Add(11001);

	        //-10006_11002
	        temp_dictionary.Add( "10006_11002",new List<uint>());
	        temp_dictionary["10006_11002"].Add(10001);
	        temp_dictionary["10006_11002"].Add(10000);
	        temp_dictionary["10006_11002"].Add(10003);
	        temp_dictionary["10006_11002"].Add(11002);

	        //-10006_11003
	        temp_dictionary.Add( "10006_11003",new List<uint>());
	        temp_dictionary["10006_11003"].Add(10001);
	        temp_dictionary["10006_11003"].Add(10000);
	        temp_dictionary["10006_11003"].Add(10003);
	        temp_dictionary["10006_11003"].Add(11003);

	        //-10006_11004
	        temp_dictionary.Add( "10006_11004",new List<uint>());
	        temp_dictionary["10006_11004"].Add(10001);
	        temp_dictionary["10006_11004"].Add(10000);
	        temp_dictionary["10006_11004"].Add(10004);
	        temp_dictionary["10006_11004"].Add(11004);

	        //-10006_11005
	        temp_dictionary.Add( "10006_11005",new List<uint>());
	        temp_dictionary["10006_11005"].Add(10001);
	        temp_dictionary["10006_11005"].Add(10000);
	        temp_dictionary["10006_11005"].Add(10004);
	        temp_dictionary["10006_11005"].Add(11005);

	        //-10006_11006
	        temp_dictionary.Add( "10006_11006",new List<uint>());
	        temp_dictionary["10006_11006"].Add(10001);
	        temp_dictionary["10006_11006"].Add(10000);
	        temp_dictionary["10006_11006"].Add(10004);
	        temp_dictionary["10006_11006"].Add(11006);

	        //-10006_11007
	        temp_dictionary.Add( "10006_11007",new List<uint>());
	        // Leaves under 10005 are reached through the shared parent 10001: [10001, 10005,
	        // 11007], Count 3.
	        temp_dictionary["10006_11007"].Add(10001);
	        temp_dictionary["10006_11007"].Add(10005);
	        temp_dictionary["10006_11007"].Add(11007);

	        //-10006_11008
	        temp_dictionary.Add( "10006_11008",new List<uint>());
	        temp_dictionary["10006_11008"].Add(10001);
	        temp_dictionary["10006_11008"].Add(10005);
	        temp_dictionary["10006_11008"].Add(11008);

	        //-10006_11009
	        temp_dictionary.Add( "10006_11009",new List<uint>());
	        temp_dictionary["10006_11009"].Add(10001);
	        temp_dictionary["10006_11009"].Add(10005);
	        temp_dictionary["10006_11009"].Add(11009);

	        //-10006_11010
	        temp_dictionary.Add( "10006_11010",new List<uint>());
	        // Areas 11010, 11011 and 11012 are 10006's own leaves, so these routes are single
	        // steps.
	        temp_dictionary["10006_11010"].Add(11010);

	        //-10006_11011
	        temp_dictionary.Add( "10006_11011",new List<uint>());
	        temp_dictionary["10006_11011"].Add(11011);

	        //-10006_11012
	        temp_dictionary.Add( "10006_11012",new List<uint>());
	        temp_dictionary["10006_11012"].Add(11012);

	        //-11001_10000
	        temp_dictionary.Add( "11001_10000",new List<uint>());
	        // Area 11001 is a leaf whose only neighbour is 10003. Every route out of it therefore
	        // starts with 10003. The route to the hub is [10003, 10000].
	        temp_dictionary["11001_10000"].Add(10003);
	        temp_dictionary["11001_10000"].Add(10000);

	        //-11001_10001
	        temp_dictionary.Add( "11001_10001",new List<uint>());
	        temp_dictionary["11001_10001"].Add(10003);
	        temp_dictionary["11001_10001"].Add(10000);
	        temp_dictionary["11001_10001"].Add(10001);

	        //-11001_10003
	        temp_dictionary.Add( "11001_10003",new List<uint>());
	        // The single step from the leaf up to its own branch area.
	        temp_dictionary["11001_10003"].Add(10003);

	        //-11001_10004
	        temp_dictionary.Add( "11001_10004",new List<uint>());
	        // Trace: 11001 to 10003, to 10000, to 10004, giving Count 3. The route climbs to the
	        // hub before dropping into the 10004 branch.
	        temp_dictionary["11001_10004"].Add(10003);
	        temp_dictionary["11001_10004"].Add(10000);
	        temp_dictionary["11001_10004"].Add(10004);

	        //-11001_10005
	        temp_dictionary.Add( "11001_10005",new List<uint>());
	        temp_dictionary["11001_10005"].Add(10003);
	        temp_dictionary["11001_10005"].Add(10000);
	        temp_dictionary["11001_10005"].Add(10001);
	        temp_dictionary["11001_10005"].Add(10005);

	        //-11001_10006
	        temp_dictionary.Add( "11001_10006",new List<uint>());
	        temp_dictionary["11001_10006"].Add(10003);
	        temp_dictionary["11001_10006"].Add(10000);
	        temp_dictionary["11001_10006"].Add(10001);
	        temp_dictionary["11001_10006"].Add(10006);

	        //-11001_11002
	        temp_dictionary.Add( "11001_11002",new List<uint>());
	        // Areas 11001 and 11002 are sibling leaves, so the route turns at their shared parent:
	        // [10003, 11002], Count 2. It never reaches 10000.
	        temp_dictionary["11001_11002"].Add(10003);
	        temp_dictionary["11001_11002"].Add(11002);

	        //-11001_11003
	        temp_dictionary.Add( "11001_11003",new List<uint>());
	        temp_dictionary["11001_11003"].Add(10003);
	        temp_dictionary["11001_11003"].Add(11003);

	        //-11001_11004
	        temp_dictionary.Add( "11001_11004",new List<uint>());
	        // Up to 10003, across the hub, then down through 10004 to 11004, giving Count 4.
	        temp_dictionary["11001_11004"].Add(10003);
	        temp_dictionary["11001_11004"].Add(10000);
	        temp_dictionary["11001_11004"].Add(10004);
	        temp_dictionary["11001_11004"].Add(11004);

	        //-11001_11005
	        temp_dictionary.Add( "11001_11005",new List<uint>());
	        temp_dictionary["11001_11005"].Add(10003);
	        temp_dictionary["11001_11005"].Add(10000);
	        temp_dictionary["11001_11005"].Add(10004);
	        temp_dictionary["11001_11005"].Add(11005);

	        //-11001_11006
	        temp_dictionary.Add( "11001_11006",new List<uint>());
	        temp_dictionary["11001_11006"].Add(10003);
	        temp_dictionary["11001_11006"].Add(10000);
	        temp_dictionary["11001_11006"].Add(10004);
	        temp_dictionary["11001_11006"].Add(11006);

	        //-11001_11007
	        temp_dictionary.Add( "11001_11007",new List<uint>());
	        // Among the longest lists in the table, with Count 5. Trace: 11001 to 10003, to 10000,
	        // to 10001, to 10005, to 11007. Every route between a leaf under 10003 or 10004 and a
	        // leaf under 10005 or 10006 has this length, 72 keys in all.
	        temp_dictionary["11001_11007"].Add(10003);
	        temp_dictionary["11001_11007"].Add(10000);
	        temp_dictionary["11001_11007"].Add(10001);
	        temp_dictionary["11001_11007"].Add(10005);
	        temp_dictionary["11001_11007"].Add(11007);

	        //-11001_11008
	        temp_dictionary.Add( "11001_11008",new List<uint>());
	        temp_dictionary["11001_11008"].Add(10003);
	        temp_dictionary["11001_11008"].Add(10000);
	        temp_dictionary["11001_11008"].Add(10001);
	        temp_dictionary["11001_11008"].Add(10005);
	        temp_dictionary["11001_11008"].Add(11008);

	        //-11001_11009
	        temp_dictionary.Add( "11001_11009",new List<uint>());
	        temp_dictionary["11001_11009"].Add(10003);
	        temp_dictionary["11001_11009"].Add(10000);
	        temp_dictionary["11001_11009"].Add(10001);
	        temp_dictionary["11001_11009"].Add(10005);
	        temp_dictionary["11001_11009"].Add(11009);

	        //-11001_11010
	        temp_dictionary.Add( "11001_11010",new List<uint>());
	        // The same five-step crossing, ending in the 10006 branch.
	        temp_dictionary["11001_11010"].Add(10003);
	        temp_dictionary["11001_11010"].Add(10000);
	        temp_dictionary["11001_11010"].Add(10001);
	        temp_dictionary["11001_11010"].Add(10006);
	        temp_dictionary["11001_11010"].Add(11010);

	        //-11001_11011
	        temp_dictionary.Add( "11001_11011",new List<uint>());
	        temp_dictionary["11001_11011"].Add(10003);
	        temp_dictionary["11001_11011"].Add(10000);
	        temp_dictionary["11001_11011"].Add(10001);
	        temp_dictionary["11001_11011"].Add(10006);
	        temp_dictionary["11001_11011"].Add(11011);

	        //-11001_11012
	        temp_dictionary.Add( "11001_11012",new List<uint>());
	        temp_dictionary["11001_11012"].Add(10003);
	        temp_dictionary["11001_11012"].Add(10000);
	        temp_dictionary["11001_11012"].Add(10001);
	        temp_dictionary["11001_11012"].Add(10006);
	        temp_dictionary["11001_11012"].Add(11012);

	        //-11002_10000
	        temp_dictionary.Add( "11002_10000",new List<uint>());
	        // Area 11002 hangs off 10003 like 11001 does. Its routes match those from 11001 apart
	        // from the start and the sibling entries.
	        temp_dictionary["11002_10000"].Add(10003);
	        temp_dictionary["11002_10000"].Add(10000);

	        //-11002_10001
	        temp_dictionary.Add( "11002_10001",new List<uint>());
	        temp_dictionary["11002_10001"].Add(10003);
	        temp_dictionary["11002_10001"].Add(10000);
	        temp_dictionary["11002_10001"].Add(10001);

	        //-11002_10003
	        temp_dictionary.Add( "11002_10003",new List<uint>());
	        // The single step from 11002 up to 10003.
	        temp_dictionary["11002_10003"].Add(10003);

	        //-11002_10004
	        temp_dictionary.Add( "11002_10004",new List<uint>());
	        temp_dictionary["11002_10004"].Add(10003);
	        temp_dictionary["11002_10004"].Add(10000);
	        temp_dictionary["11002_10004"].Add(10004);

	        //-11002_10005
	        temp_dictionary.Add( "11002_10005",new List<uint>());
	        temp_dictionary["11002_10005"].Add(10003);
	        temp_dictionary["11002_10005"].Add(10000);
	        temp_dictionary["11002_10005"].Add(10001);
	        temp_dictionary["11002_10005"].Add(10005);

	        //-11002_10006
	        temp_dictionary.Add( "11002_10006",new List<uint>());
	        temp_dictionary["11002_10006"].Add(10003);
	        temp_dictionary["11002_10006"].Add(10000);
	        temp_dictionary["11002_10006"].Add(10001);
	        temp_dictionary["11002_10006"].Add(10006);

	        //-11002_11001
	        temp_dictionary.Add( "11002_11001",new List<uint>());
	        // The reverse of "11001_11002": it turns at 10003 to reach the sibling leaf, giving
	        // Count 2.
	        temp_dictionary["11002_11001"].Add(10003);
	        temp_dictionary["11002_11001"].Add(11001);

	        //-11002_11003
	        temp_dictionary.Add( "11002_11003",new List<uint>());
	        temp_dictionary["11002_11003"].Add(10003);
	        temp_dictionary["11002_11003"].Add(11003);

	        //-11002_11004
	        temp_dictionary.Add( "11002_11004",new List<uint>());
	        temp_dictionary["11002_11004"].Add(10003);
	        temp_dictionary["11002_11004"].Add(10000);
	        temp_dictionary["11002_11004"].Add(10004);
	        temp_dictionary["11002_11004"].Add(11004);

	        //-11002_11005
	        temp_dictionary.Add( "11002_11005",new List<uint>());
	        temp_dictionary["11002_11005"].Add(10003);
	        temp_dictionary["11002_11005"].Add(10000);
	        temp_dictionary["11002_11005"].Add(10004);
	        temp_dictionary["11002_11005"].Add(11005);

	        //-11002_11006
	        temp_dictionary.Add( "11002_11006",new List<uint>());
	        temp_dictionary["11002_11006"].Add(10003);
	        temp_dictionary["11002_11006"].Add(10000);
	        temp_dictionary["11002_11006"].Add(10004);
	        temp_dictionary["11002_11006"].Add(11006);

	        //-11002_11007
	        temp_dictionary.Add( "11002_11007",new List<uint>());
	        // A five-step crossing from the 10003 group to the 10005 group, following the same
	        // path as the route from 11001.
	        temp_dictionary["11002_11007"].Add(10003);
	        temp_dictionary["11002_11007"].Add(10000);
	        temp_dictionary["11002_11007"].Add(10001);
	        temp_dictionary["11002_11007"].Add(10005);
	        temp_dictionary["11002_11007"].Add(11007);

	        //-11002_11008
	        temp_dictionary.Add( "11002_11008",new List<uint>());
	        temp_dictionary["11002_11008"].Add(10003);
	        temp_dictionary["11002_11008"].Add(10000);
	        temp_dictionary["11002_11008"].Add(10001);
	        temp_dictionary["11002_11008"].Add(10005);
	        temp_dictionary["11002_11008"].Add(11008);

	        //-11002_11009
	        temp_dictionary.Add( "11002_11009",new List<uint>());
	        temp_dictionary["11002_11009"].Add(10003);
	        temp_dictionary["11002_11009"].Add(10000);
	        temp_dictionary["11002_11009"].Add(10001);
	        temp_dictionary["11002_11009"].Add(10005);
	        temp_dictionary["11002_11009"].Add(11009);

	        //-11002_11010
	        temp_dictionary.Add( "11002_11010",new List<uint>());
	        temp_dictionary["11002_11010"].Add(10003);
	        temp_dictionary["11002_11010"].Add(10000);
	        temp_dictionary["11002_11010"].Add(10001);
	        temp_dictionary["11002_11010"].Add(10006);
	        temp_dictionary["11002_11010"].Add(11010);

	        //-11002_11011
	        temp_dictionary.Add( "11002_11011",new List<uint>());
	        temp_dictionary["11002_11011"].Add(10003);
	        temp_dictionary["11002_11011"].Add(10000);
	        temp_dictionary["11002_11011"].Add(10001);
	        temp_dictionary["11002_11011"].Add(10006);
	        temp_dictionary["11002_11011"].Add(11011);

	        //-11002_11012
	        temp_dictionary.Add( "11002_11012",new List<uint>());
	        temp_dictionary["11002_11012"].Add(10003);
	        temp_dictionary["11002_11012"].Add(10000);
	        temp_dictionary["11002_11012"].Add(10001);
	        temp_dictionary["11002_11012"].Add(10006);
	        temp_dictionary["11002_11012"].Add(11012);

	        //-11003_10000
	        temp_dictionary.Add( "11003_10000",new List<uint>());
	        // Area 11003 is the third leaf under 10003. Its block repeats the pattern of the 11001
	        // and 11002 blocks.
	        temp_dictionary["11003_10000"].Add(10003);
	        temp_dictionary["11003_10000"].Add(10000);

	        //-11003_10001
	        temp_dictionary.Add( "11003_10001",new List<uint>());
	        temp_dictionary["11003_10001"].Add(10003);
	        temp_dictionary["11003_10001"].Add(10000);
	        temp_dictionary["11003_10001"].Add(10001);

	        //-11003_10003
	        temp_dictionary.Add( "11003_10003",new List<uint>());
	        // The single step from 11003 up to 10003.
	        temp_dictionary["11003_10003"].Add(10003);

	        //-11003_10004
	        temp_dictionary.Add( "11003_10004",new List<uint>());
	        temp_dictionary["11003_10004"].Add(10003);
	        temp_dictionary["11003_10004"].Add(10000);
	        temp_dictionary["11003_10004"].Add(10004);

	        //-11003_10005
	        temp_dictionary.Add( "11003_10005",new List<uint>());
	        temp_dictionary["11003_10005"].Add(10003);
	        temp_dictionary["11003_10005"].Add(10000);
	        temp_dictionary["11003_10005"].Add(10001);
	        temp_dictionary["11003_10005"].Add(10005);

	        //-11003_10006
	        temp_dictionary.Add( "11003_10006",new List<uint>());
	        temp_dictionary["11003_10006"].Add(10003);
	        temp_dictionary["11003_10006"].Add(10000);
	        temp_dictionary["11003_10006"].Add(10001);
	        temp_dictionary["11003_10006"].Add(10006);

	        //-11003_11001
	        temp_dictionary.Add( "11003_11001",new List<uint>());
	        // A sibling route that turns at 10003: [10003, 11001].
	        temp_dictionary["11003_11001"].Add(10003);
	        temp_dictionary["11003_11001"].Add(11001);

	        //-11003_11002
	        temp_dictionary.Add( "11003_11002",new List<uint>());
	        temp_dictionary["11003_11002"].Add(10003);
	        temp_dictionary["11003_11002"].Add(11002);

	        //-11003_11004
	        temp_dictionary.Add( "11003_11004",new List<uint>());
	        temp_dictionary["11003_11004"].Add(10003);
	        temp_dictionary["11003_11004"].Add(10000);
	        temp_dictionary["11003_11004"].Add(10004);
	        temp_dictionary["11003_11004"].Add(11004);

	        //-11003_11005
	        temp_dictionary.Add( "11003_11005",new List<uint>());
	        temp_dictionary["11003_11005"].Add(10003);
	        temp_dictionary["11003_11005"].Add(10000);
	        temp_dictionary["11003_11005"].Add(10004);
	        temp_dictionary["11003_11005"].Add(11005);

	        //-11003_11006
	        temp_dictionary.Add( "11003_11006",new List<uint>());
	        temp_dictionary["11003_11006"].Add(10003);
	        temp_dictionary["11003_11006"].Add(10000);
	        temp_dictionary["11003_11006"].Add(10004);
	        temp_dictionary["11003_11006"].Add(11006);

	        //-11003_11007
	        temp_dictionary.Add( "11003_11007",new List<uint>());
	        // The longest shape again, with Count 5, running through 10003, 10000, 10001 and
	        // 10005.
	        temp_dictionary["11003_11007"].Add(10003);
	        temp_dictionary["11003_11007"].Add(10000);
	        temp_dictionary["11003_11007"].Add(10001);
	        temp_dictionary["11003_11007"].Add(10005);
	        temp_dictionary["11003_11007"].Add(11007);

	        //-11003_11008
	        temp_dictionary.Add( "11003_11008",new List<uint>());
	        temp_dictionary["11003_11008"].Add(10003);
	        temp_dictionary["11003_11008"].Add(10000);
	        temp_dictionary["11003_11008"].Add(10001);
	        temp_dictionary["11003_11008"].Add(10005);
	        temp_dictionary["11003_11008"].Add(11008);

	        //-11003_11009
	        temp_dictionary.Add( "11003_11009",new List<uint>());
	        temp_dictionary["11003_11009"].Add(10003);
	        temp_dictionary["11003_11009"].Add(10000);
	        temp_dictionary["11003_11009"].Add(10001);
	        temp_dictionary["11003_11009"].Add(10005);
	        temp_dictionary["11003_11009"].Add(11009);

	        //-11003_11010
	        temp_dictionary.Add( "11003_11010",new List<uint>());
	        temp_dictionary["11003_11010"].Add(10003);
	        temp_dictionary["11003_11010"].Add(10000);
	        temp_dictionary["11003_11010"].Add(10001);
	        temp_dictionary["11003_11010"].Add(10006);
	        temp_dictionary["11003_11010"].Add(11010);

	        //-11003_11011
	        temp_dictionary.Add( "11003_11011",new List<uint>());
	        temp_dictionary["11003_11011"].Add(10003);
	        temp_dictionary["11003_11011"].Add(10000);
	        temp_dictionary["11003_11011"].Add(10001);
	        temp_dictionary["11003_11011"].Add(10006);
	        temp_dictionary["11003_11011"].Add(11011);

	        //-11003_11012
	        temp_dictionary.Add( "11003_11012",new List<uint>());
	        temp_dictionary["11003_11012"].Add(10003);
	        temp_dictionary["11003_11012"].Add(10000);
	        temp_dictionary["11003_11012"].Add(10001);
	        temp_dictionary["11003_11012"].Add(10006);
	        temp_dictionary["11003_11012"].Add(11012);

	        //-11004_10000
	        temp_dictionary.Add( "11004_10000",new List<uint>());
	        // Leaves under 10004 start every outgoing route with 10004. The route to the hub is
	        // [10004, 10000].
	        temp_dictionary["11004_10000"].Add(10004);
	        temp_dictionary["11004_10000"].Add(10000);

	        //-11004_10001
	        temp_dictionary.Add( "11004_10001",new List<uint>());
	        temp_dictionary["11004_10001"].Add(10004);
	        temp_dictionary["11004_10001"].Add(10000);
	        temp_dictionary["11004_10001"].Add(10001);

	        //-11004_10003
	        temp_dictionary.Add( "11004_10003",new List<uint>());
	        // Trace: 11004 to 10004, to 10000, to 10003, giving Count 3. It is the reverse of
	        // "10003_11004", which is [10000, 10004, 11004].
	        temp_dictionary["11004_10003"].Add(10004);
	        temp_dictionary["11004_10003"].Add(10000);
	        temp_dictionary["11004_10003"].Add(10003);

	        //-11004_10004
	        temp_dictionary.Add( "11004_10004",new List<uint>());
	        // The single step from 11004 up to its branch area.
	        temp_dictionary["11004_10004"].Add(10004);

	        //-11004_10005
	        temp_dictionary.Add( "11004_10005",new List<uint>());
	        temp_dictionary["11004_10005"].Add(10004);
	        temp_dictionary["11004_10005"].Add(10000);
	        temp_dictionary["11004_10005"].Add(10001);
	        temp_dictionary["11004_10005"].Add(10005);

	        //-11004_10006
	        temp_dictionary.Add( "11004_10006",new List<uint>());
	        temp_dictionary["11004_10006"].Add(10004);
	        temp_dictionary["11004_10006"].Add(10000);
	        temp_dictionary["11004_10006"].Add(10001);
	        temp_dictionary["11004_10006"].Add(10006);

	        //-11004_11001
	        temp_dictionary.Add( "11004_11001",new List<uint>());
	        // Up to 10004, across the hub, down through 10003 to 11001, giving Count 4. It is the
	        // reverse of "11001_11004".
	        temp_dictionary["11004_11001"].Add(10004);
	        temp_dictionary["11004_11001"].Add(10000);
	        temp_dictionary["11004_11001"].Add(10003);
	        temp_dictionary["11004_11001"].Add(11001);

	        //-11004_11002
	        temp_dictionary.Add( "11004_11002",new List<uint>());
	        temp_dictionary["11004_11002"].Add(10004);
	        temp_dictionary["11004_11002"].Add(10000);
	        temp_dictionary["11004_11002"].Add(10003);
	        temp_dictionary["11004_11002"].Add(11002);

	        //-11004_11003
	        temp_dictionary.Add( "11004_11003",new List<uint>());
	        temp_dictionary["11004_11003"].Add(10004);
	        temp_dictionary["11004_11003"].Add(10000);
	        temp_dictionary["11004_11003"].Add(10003);
	        temp_dictionary["11004_11003"].Add(11003);

	        //-11004_11005
	        temp_dictionary.Add( "11004_11005",new List<uint>());
	        // Sibling leaves under 10004 are joined through their shared parent, giving Count 2.
	        temp_dictionary["11004_11005"].Add(10004);
	        temp_dictionary["11004_11005"].Add(11005);

	        //-11004_11006
	        temp_dictionary.Add( "11004_11006",new List<uint>());
	        temp_dictionary["11004_11006"].Add(10004);
	        temp_dictionary["11004_11006"].Add(11006);

	        //-11004_11007
	        temp_dictionary.Add( "11004_11007",new List<uint>());
	        // A five-step crossing: [10004, 10000, 10001, 10005, 11007]. It matches the 11001
	        // route except that the first step is 10004.
	        temp_dictionary["11004_11007"].Add(10004);
	        temp_dictionary["11004_11007"].Add(10000);
	        temp_dictionary["11004_11007"].Add(10001);
	        temp_dictionary["11004_11007"].Add(10005);
	        temp_dictionary["11004_11007"].Add(11007);

	        //-11004_11008
	        temp_dictionary.Add( "11004_11008",new List<uint>());
	        temp_dictionary["11004_11008"].Add(10004);
	        temp_dictionary["11004_11008"].Add(10000);
	        temp_dictionary["11004_11008"].Add(10001);
	        temp_dictionary["11004_11008"].Add(10005);
	        temp_dictionary["11004_11008"].Add(11008);

	        //-11004_11009
	        temp_dictionary.Add( "11004_11009",new List<uint>());
	        temp_dictionary["11004_11009"].Add(10004);
	        temp_dictionary["11004_11009"].Add(10000);
	        temp_dictionary["11004_11009"].Add(10001);
	        temp_dictionary["11004_11009"].Add(10005);
	        temp_dictionary["11004_11009"].Add(11009);

	        //-11004_11010
	        temp_dictionary.Add( "11004_11010",new List<uint>());
	        temp_dictionary["11004_11010"].Add(10004);
	        temp_dictionary["11004_11010"].Add(10000);
	        temp_dictionary["11004_11010"].Add(10001);
	        temp_dictionary["11004_11010"].Add(10006);
	        temp_dictionary["11004_11010"].Add(11010);

	        //-11004_11011
	        temp_dictionary.Add( "11004_11011",new List<uint>());
	        temp_dictionary["11004_11011"].Add(10004);
	        temp_dictionary["11004_11011"].Add(10000);
	        temp_dictionary["11004_11011"].Add(10001);
	        temp_dictionary["11004_11011"].Add(10006);
	        temp_dictionary["11004_11011"].Add(11011);

	        //-11004_11012
	        temp_dictionary.Add( "11004_11012",new List<uint>());
	        temp_dictionary["11004_11012"].Add(10004);
	        temp_dictionary["11004_11012"].Add(10000);
	        temp_dictionary["11004_11012"].Add(10001);
	        temp_dictionary["11004_11012"].Add(10006);
	        temp_dictionary["11004_11012"].Add(11012);

	        //-11005_10000
	        temp_dictionary.Add( "11005_10000",new List<uint>());
	        // Area 11005 hangs off 10004 like 11004. Its block repeats 11004's apart from the
	        // start and the sibling entries.
	        temp_dictionary["11005_10000"].Add(10004);
	        temp_dictionary["11005_10000"].Add(10000);

	        //-11005_10001
	        temp_dictionary.Add( "11005_10001",new List<uint>());
	        temp_dictionary["11005_10001"].Add(10004);
	        temp_dictionary["11005_10001"].Add(10000);
	        temp_dictionary["11005_10001"].Add(10001);

	        //-11005_10003
	        temp_dictionary.Add( "11005_10003",new List<uint>());
	        temp_dictionary["11005_10003"].Add(10004);
	        temp_dictionary["11005_10003"].Add(10000);
	        temp_dictionary["11005_10003"].Add(10003);

	        //-11005_10004
	        temp_dictionary.Add( "11005_10004",new List<uint>());
	        // The single step from 11005 up to 10004.
	        temp_dictionary["11005_10004"].Add(10004);

	        //-11005_10005
	        temp_dictionary.Add( "11005_10005",new List<uint>());
	        temp_dictionary["11005_10005"].Add(10004);
	        temp_dictionary["11005_10005"].Add(10000);
	        temp_dictionary["11005_10005"].Add(10001);
	        temp_dictionary["11005_10005"].Add(10005);

	        //-11005_10006
	        temp_dictionary.Add( "11005_10006",new List<uint>());
	        temp_dictionary["11005_10006"].Add(10004);
	        temp_dictionary["11005_10006"].Add(10000);
	        temp_dictionary["11005_10006"].Add(10001);
	        temp_dictionary["11005_10006"].Add(10006);

	        //-11005_11001
	        temp_dictionary.Add( "11005_11001",new List<uint>());
	        temp_dictionary["11005_11001"].Add(10004);
	        temp_dictionary["11005_11001"].Add(10000);
	        temp_dictionary["11005_11001"].Add(10003);
	        temp_dictionary["11005_11001"].Add(11001);

	        //-11005_11002
	        temp_dictionary.Add( "11005_11002",new List<uint>());
	        temp_dictionary["11005_11002"].Add(10004);
	        temp_dictionary["11005_11002"].Add(10000);
	        temp_dictionary["11005_11002"].Add(10003);
	        temp_dictionary["11005_11002"].Add(11002);

	        //-11005_11003
	        temp_dictionary.Add( "11005_11003",new List<uint>());
	        temp_dictionary["11005_11003"].Add(10004);
	        temp_dictionary["11005_11003"].Add(10000);
	        temp_dictionary["11005_11003"].Add(10003);
	        temp_dictionary["11005_11003"].Add(11003);

	        //-11005_11004
	        temp_dictionary.Add( "11005_11004",new List<uint>());
	        // A sibling route that turns at 10004, giving Count 2.
	        temp_dictionary["11005_11004"].Add(10004);
	        temp_dictionary["11005_11004"].Add(11004);

	        //-11005_11006
	        temp_dictionary.Add( "11005_11006",new List<uint>());
	        temp_dictionary["11005_11006"].Add(10004);
	        temp_dictionary["11005_11006"].Add(11006);

	        //-11005_11007
	        temp_dictionary.Add( "11005_11007",new List<uint>());
	        temp_dictionary["11005_11007"].Add(10004);
	        temp_dictionary["11005_11007"].Add(10000);
	        temp_dictionary["11005_11007"].Add(10001);
	        temp_dictionary["11005_11007"].Add(10005);
	        temp_dictionary["11005_11007"].Add(11007);

	        //-11005_11008
	        temp_dictionary.Add( "11005_11008",new List<uint>());
	        temp_dictionary["11005_11008"].Add(10004);
	        temp_dictionary["11005_11008"].Add(10000);
	        temp_dictionary["11005_11008"].Add(10001);
	        temp_dictionary["11005_11008"].Add(10005);
	        temp_dictionary["11005_11008"].Add(11008);

	        //-11005_11009
	        temp_dictionary.Add( "11005_11009",new List<uint>());
	        // A five-step crossing into the 10005 group through the hub and 10001.
	        temp_dictionary["11005_11009"].Add(10004);
	        temp_dictionary["11005_11009"].Add(10000);
	        temp_dictionary["11005_11009"].Add(10001);
	        temp_dictionary["11005_11009"].Add(10005);
	        temp_dictionary["11005_11009"].Add(11009);

	        //-11005_11010
	        temp_dictionary.Add( "11005_11010",new List<uint>());
	        temp_dictionary["11005_11010"].Add(10004);
	        temp_dictionary["11005_11010"].Add(10000);
	        temp_dictionary["11005_11010"].Add(10001);
	        temp_dictionary["11005_11010"].Add(10006);
	        temp_dictionary["11005_11010"].Add(11010);

	        //-11005_11011
	        temp_dictionary.Add( "11005_11011",new List<uint>());
	        temp_dictionary["11005_11011"].Add(10004);
	        temp_dictionary["11005_11011"].Add(10000);
	        temp_dictionary["11005_11011"].Add(10001);
	        temp_dictionary["11005_11011"].Add(10006);
	        temp_dictionary["11005_11011"].Add(11011);

	        //-11005_11012
	        temp_dictionary.Add( "11005_11012",new List<uint>());
	        temp_dictionary["11005_11012"].Add(10004);
	        temp_dictionary["11005_11012"].Add(10000);
	        temp_dictionary["11005_11012"].Add(10001);
	        temp_dictionary["11005_11012"].Add(10006);
	        temp_dictionary["11005_11012"].Add(11012);

	        //-11006_10000
	        temp_dictionary.Add( "11006_10000",new List<uint>());
	        // Area 11006 is the last leaf under 10004. Every route out of it starts with 10004.
	        temp_dictionary["11006_10000"].Add(10004);
	        temp_dictionary["11006_10000"].Add(10000);

	        //-11006_10001
	        temp_dictionary.Add( "11006_10001",new List<uint>());
	        temp_dictionary["11006_10001"].Add(10004);
	        temp_dictionary["11006_10001"].Add(10000);
	        temp_dictionary["11006_10001"].Add(10001);

	        //-11006_10003
	        temp_dictionary.Add( "11006_10003",new List<uint>());
	        temp_dictionary["11006_10003"].Add(10004);
	        temp_dictionary["11006_10003"].Add(10000);
	        temp_dictionary["11006_10003"].Add(10003);

	        //-11006_10004
	        temp_dictionary.Add( "11006_10004",new List<uint>());
	        // The single step from 11006 up to 10004.
	        temp_dictionary["11006_10004"].Add(10004);

	        //-11006_10005
	        temp_dictionary.Add( "11006_10005",new List<uint>());
	        temp_dictionary["11006_10005"].Add(10004);
	        temp_dictionary["11006_10005"].Add(10000);
	        temp_dictionary["11006_10005"].Add(10001);
	        temp_dictionary["11006_10005"].Add(10005);

	        //-11006_10006
	        temp_dictionary.Add( "11006_10006",new List<uint>());
	        temp_dictionary["11006_10006"].Add(10004);
	        temp_dictionary["11006_10006"].Add(10000);
	        temp_dictionary["11006_10006"].Add(10001);
	        temp_dictionary["11006_10006"].Add(10006);

	        //-11006_11001
	        temp_dictionary.Add( "11006_11001",new List<uint>());
	        temp_dictionary["11006_11001"].Add(10004);
	        temp_dictionary["11006_11001"].Add(10000);
	        temp_dictionary["11006_11001"].Add(10003);
	        temp_dictionary["11006_11001"].Add(11001);

	        //-11006_11002
	        temp_dictionary.Add( "11006_11002",new List<uint>());
	        temp_dictionary["11006_11002"].Add(10004);
	        temp_dictionary["11006_11002"].Add(10000);
	        temp_dictionary["11006_11002"].Add(10003);
	        temp_dictionary["11006_11002"].Add(11002);

	        //-11006_11003
	        temp_dictionary.Add( "11006_11003",new List<uint>());
	        temp_dictionary["11006_11003"].Add(10004);
	        temp_dictionary["11006_11003"].Add(10000);
	        temp_dictionary["11006_11003"].Add(10003);
	        temp_dictionary["11006_11003"].Add(11003);

	        //-11006_11004
	        temp_dictionary.Add( "11006_11004",new List<uint>());
	        // The sibling routes from 11006 turn at 10004: [10004, 11004] and then [10004, 11005].
	        temp_dictionary["11006_11004"].Add(10004);
	        temp_dictionary["11006_11004"].Add(11004);

	        //-11006_11005
	        temp_dictionary.Add( "11006_11005",new List<uint>());
	        temp_dictionary["11006_11005"].Add(10004);
	        temp_dictionary["11006_11005"].Add(11005);

	        //-11006_11007
	        temp_dictionary.Add( "11006_11007",new List<uint>());
	        temp_dictionary["11006_11007"].Add(10004);
	        temp_dictionary["11006_11007"].Add(10000);
	        temp_dictionary["11006_11007"].Add(10001);
	        temp_dictionary["11006_11007"].Add(10005);
	        temp_dictionary["11006_11007"].Add(11007);

	        //-11006_11008
	        temp_dictionary.Add( "11006_11008",new List<uint>());
	        temp_dictionary["11006_11008"].Add(10004);
	        temp_dictionary["11006_11008"].Add(10000);
	        temp_dictionary["11006_11008"].Add(10001);
	        temp_dictionary["11006_11008"].Add(10005);
	        temp_dictionary["11006_11008"].Add(11008);

	        //-11006_11009
	        temp_dictionary.Add( "11006_11009",new List<uint>());
	        temp_dictionary["11006_11009"].Add(10004);
	        temp_dictionary["11006_11009"].Add(10000);
	        temp_dictionary["11006_11009"].Add(10001);
	        temp_dictionary["11006_11009"].Add(10005);
	        temp_dictionary["11006_11009"].Add(11009);

	        //-11006_11010
	        temp_dictionary.Add( "11006_11010",new List<uint>());
	        // A five-step crossing into the 10006 group: 10004, 10000, 10001, 10006, then 11010.
	        temp_dictionary["11006_11010"].Add(10004);
	        temp_dictionary["11006_11010"].Add(10000);
	        temp_dictionary["11006_11010"].Add(10001);
	        temp_dictionary["11006_11010"].Add(10006);
	        temp_dictionary["11006_11010"].Add(11010);

	        //-11006_11011
	        temp_dictionary.Add( "11006_11011",new List<uint>());
	        temp_dictionary["11006_11011"].Add(10004);
	        temp_dictionary["11006_11011"].Add(10000);
	        temp_dictionary["11006_11011"].Add(10001);
	        temp_dictionary["11006_11011"].Add(10006);
	        temp_dictionary["11006_11011"].Add(11011);

	        //-11006_11012
	        temp_dictionary.Add( "11006_11012",new List<uint>());
	        temp_dictionary["11006_11012"].Add(10004);
	        temp_dictionary["11006_11012"].Add(10000);
	        temp_dictionary["11006_11012"].Add(10001);
	        temp_dictionary["11006_11012"].Add(10006);
	        temp_dictionary["11006_11012"].Add(11012);

	        //-11007_10000
	        temp_dictionary.Add( "11007_10000",new List<uint>());
	        // Area 11007 sits under 10005, which sits under 10001. Reaching the hub therefore
	        // takes three steps: [10005, 10001, 10000]. This is the reverse of "10000_11007" with
	        // the endpoints swapped.
	        temp_dictionary["11007_10000"].Add(10005);
	        temp_dictionary["11007_10000"].Add(10001);
	        temp_dictionary["11007_10000"].Add(10000);

	        //-11007_10001
	        temp_dictionary.Add( "11007_10001",new List<uint>());
	        // Two steps up through 10005 to 10001, without reaching 10000.
	        temp_dictionary["11007_10001"].Add(10005);
	        temp_dictionary["11007_10001"].Add(10001);

	        //-11007_10003
	        temp_dictionary.Add( "11007_10003",new List<uint>());
	        temp_dictionary["11007_10003"].Add(10005);
	        temp_dictionary["11007_10003"].Add(10001);
	        temp_dictionary["11007_10003"].Add(10000);
	        temp_dictionary["11007_10003"].Add(10003);

	        //-11007_10004
	        temp_dictionary.Add( "11007_10004",new List<uint>());
	        temp_dictionary["11007_10004"].Add(10005);
	        temp_dictionary["11007_10004"].Add(10001);
	        temp_dictionary["11007_10004"].Add(10000);
	        temp_dictionary["11007_10004"].Add(10004);

	        //-11007_10005
	        temp_dictionary.Add( "11007_10005",new List<uint>());
	        // The single step from 11007 up to its branch area.
	        temp_dictionary["11007_10005"].Add(10005);

	        //-11007_10006
	        temp_dictionary.Add( "11007_10006",new List<uint>());
	        // Trace: 11007 to 10005, to 10001, to 10006, giving Count 3. The route turns at 10001
	        // and stays clear of 10000.
	        temp_dictionary["11007_10006"].Add(10005);
	        temp_dictionary["11007_10006"].Add(10001);
	        temp_dictionary["11007_10006"].Add(10006);

	        //-11007_11001
	        temp_dictionary.Add( "11007_11001",new List<uint>());
	        // Reversing "11001_11007", which is [10003, 10000, 10001, 10005, 11007], gives the
	        // start 11001 as the new destination. It drops 11007 because that area is now the
	        // start. The result is [10005, 10001, 10000, 10003, 11001], Count 5.
	        temp_dictionary["11007_11001"].Add(10005);
	        temp_dictionary["11007_11001"].Add(10001);
	        temp_dictionary["11007_11001"].Add(10000);
	        temp_dictionary["11007_11001"].Add(10003);
	        temp_dictionary["11007_11001"].Add(11001);

	        //-11007_11002
	        temp_dictionary.Add( "11007_11002",new List<uint>());
	        temp_dictionary["11007_11002"].Add(10005);
	        temp_dictionary["11007_11002"].Add(10001);
	        temp_dictionary["11007_11002"].Add(10000);
	        temp_dictionary["11007_11002"].Add(10003);
	        temp_dictionary["11007_11002"].Add(11002);

	        //-11007_11003
	        temp_dictionary.Add( "11007_11003",new List<uint>());
	        temp_dictionary["11007_11003"].Add(10005);
	        temp_dictionary["11007_11003"].Add(10001);
	        temp_dictionary["11007_11003"].Add(10000);
	        temp_dictionary["11007_11003"].Add(10003);
	        temp_dictionary["11007_11003"].Add(11003);

	        //-11007_11004
	        temp_dictionary.Add( "11007_11004",new List<uint>());
	        temp_dictionary["11007_11004"].Add(10005);
	        temp_dictionary["11007_11004"].Add(10001);
	        temp_dictionary["11007_11004"].Add(10000);
	        temp_dictionary["11007_11004"].Add(10004);
	        temp_dictionary["11007_11004"].Add(11004);

	        //-11007_11005
	        temp_dictionary.Add( "11007_11005",new List<uint>());
	        temp_dictionary["11007_11005"].Add(10005);
	        temp_dictionary["11007_11005"].Add(10001);
	        temp_dictionary["11007_11005"].Add(10000);
	        temp_dictionary["11007_11005"].Add(10004);
	        temp_dictionary["11007_11005"].Add(11005);

	        //-11007_11006
	        temp_dictionary.Add( "11007_11006",new List<uint>());
	        temp_dictionary["11007_11006"].Add(10005);
	        temp_dictionary["11007_11006"].Add(10001);
	        temp_dictionary["11007_11006"].Add(10000);
	        temp_dictionary["11007_11006"].Add(10004);
	        temp_dictionary["11007_11006"].Add(11006);

	        //-11007_11008
	        temp_dictionary.Add( "11007_11008",new List<uint>());
	        // Sibling leaves under 10005 are joined through their shared parent, giving Count 2.
	        temp_dictionary["11007_11008"].Add(10005);
	        temp_dictionary["11007_11008"].Add(11008);

	        //-11007_11009
	        temp_dictionary.Add( "11007_11009",new List<uint>());
	        temp_dictionary["11007_11009"].Add(10005);
	        temp_dictionary["11007_11009"].Add(11009);

	        //-11007_11010
	        temp_dictionary.Add( "11007_11010",new List<uint>());
	        // Reaching the 10006 leaves turns at 10001: [10005, 10001, 10006, 11010], Count 4.
	        // This is one step shorter than the crossings that go through 10000.
	        temp_dictionary["11007_11010"].Add(10005);
	        temp_dictionary["11007_11010"].Add(10001);
	        temp_dictionary["11007_11010"].Add(10006);
	        temp_dictionary["11007_11010"].Add(11010);

	        //-11007_11011
	        temp_dictionary.Add( "11007_11011",new List<uint>());
	        temp_dictionary["11007_11011"].Add(10005);
	        temp_dictionary["11007_11011"].Add(10001);
	        temp_dictionary["11007_11011"].Add(10006);
	        temp_dictionary["11007_11011"].Add(11011);

	        //-11007_11012
	        temp_dictionary.Add( "11007_11012",new List<uint>());
	        temp_dictionary["11007_11012"].Add(10005);
	        temp_dictionary["11007_11012"].Add(10001);
	        temp_dictionary["11007_11012"].Add(10006);
	        temp_dictionary["11007_11012"].Add(11012);

	        //-11008_10000
	        temp_dictionary.Add( "11008_10000",new List<uint>());
	        // Area 11008 shares 10005 with 11007. Its routes match 11007's apart from the start
	        // and the sibling entries.
	        temp_dictionary["11008_10000"].Add(10005);
	        temp_dictionary["11008_10000"].Add(10001);
	        temp_dictionary["11008_10000"].Add(10000);

	        //-11008_10001
	        temp_dictionary.Add( "11008_10001",new List<uint>());
	        temp_dictionary["11008_10001"].Add(10005);
	        temp_dictionary["11008_10001"].Add(10001);

	        //-11008_10003
	        temp_dictionary.Add( "11008_10003",new List<uint>());
	        temp_dictionary["11008_10003"].Add(10005);
	        temp_dictionary["11008_10003"].Add(10001);
	        temp_dictionary["11008_10003"].Add(10000);
	        temp_dictionary["11008_10003"].Add(10003);

	        //-11008_10004
	        temp_dictionary.Add( "11008_10004",new List<uint>());
	        temp_dictionary["11008_10004"].Add(10005);
	        temp_dictionary["11008_10004"].Add(10001);
	        temp_dictionary["11008_10004"].Add(10000);
	        temp_dictionary["11008_10004"].Add(10004);

	        //-11008_10005
	        temp_dictionary.Add( "11008_10005",new List<uint>());
	        // The single step from 11008 up to 10005.
	        temp_dictionary["11008_10005"].Add(10005);

	        //-11008_10006
	        temp_dictionary.Add( "11008_10006",new List<uint>());
	        temp_dictionary["11008_10006"].Add(10005);
	        temp_dictionary["11008_10006"].Add(10001);
	        temp_dictionary["11008_10006"].Add(10006);

	        //-11008_11001
	        temp_dictionary.Add( "11008_11001",new List<uint>());
	        temp_dictionary["11008_11001"].Add(10005);
	        temp_dictionary["11008_11001"].Add(10001);
	        temp_dictionary["11008_11001"].Add(10000);
	        temp_dictionary["11008_11001"].Add(10003);
	        temp_dictionary["11008_11001"].Add(11001);

	        //-11008_11002
	        temp_dictionary.Add( "11008_11002",new List<uint>());
	        temp_dictionary["11008_11002"].Add(10005);
	        temp_dictionary["11008_11002"].Add(10001);
	        temp_dictionary["11008_11002"].Add(10000);
	        temp_dictionary["11008_11002"].Add(10003);
	        temp_dictionary["11008_11002"].Add(11002);

	        //-11008_11003
	        temp_dictionary.Add( "11008_11003",new List<uint>());
	        temp_dictionary["11008_11003"].Add(10005);
	        temp_dictionary["11008_11003"].Add(10001);
	        temp_dictionary["11008_11003"].Add(10000);
	        temp_dictionary["11008_11003"].Add(10003);
	        temp_dictionary["11008_11003"].Add(11003);

	        //-11008_11004
	        temp_dictionary.Add( "11008_11004",new List<uint>());
	        temp_dictionary["11008_11004"].Add(10005);
	        temp_dictionary["11008_11004"].Add(10001);
	        temp_dictionary["11008_11004"].Add(10000);
	        temp_dictionary["11008_11004"].Add(10004);
	        temp_dictionary["11008_11004"].Add(11004);

	        //-11008_11005
	        temp_dictionary.Add( "11008_11005",new List<uint>());
	        temp_dictionary["11008_11005"].Add(10005);
	        temp_dictionary["11008_11005"].Add(10001);
	        temp_dictionary["11008_11005"].Add(10000);
	        temp_dictionary["11008_11005"].Add(10004);
	        temp_dictionary["11008_11005"].Add(11005);

	        //-11008_11006
	        temp_dictionary.Add( "11008_11006",new List<uint>());
	        temp_dictionary["11008_11006"].Add(10005);
	        temp_dictionary["11008_11006"].Add(10001);
	        temp_dictionary["11008_11006"].Add(10000);
	        temp_dictionary["11008_11006"].Add(10004);
	        temp_dictionary["11008_11006"].Add(11006);

	        //-11008_11007
	        temp_dictionary.Add( "11008_11007",new List<uint>());
	        // The reverse of "11007_11008": it turns at 10005 to reach the sibling leaf.
	        temp_dictionary["11008_11007"].Add(10005);
	        temp_dictionary["11008_11007"].Add(11007);

	        //-11008_11009
	        temp_dictionary.Add( "11008_11009",new List<uint>());
	        temp_dictionary["11008_11009"].Add(10005);
	        temp_dictionary["11008_11009"].Add(11009);

	        //-11008_11010
	        temp_dictionary.Add( "11008_11010",new List<uint>());
	        temp_dictionary["11008_11010"].Add(10005);
	        temp_dictionary["11008_11010"].Add(10001);
	        temp_dictionary["11008_11010"].Add(10006);
	        temp_dictionary["11008_11010"].Add(11010);

	        //-11008_11011
	        temp_dictionary.Add( "11008_11011",new List<uint>());
	        temp_dictionary["11008_11011"].Add(10005);
	        temp_dictionary["11008_11011"].Add(10001);
	        temp_dictionary["11008_11011"].Add(10006);
	        temp_dictionary["11008_11011"].Add(11011);

	        //-11008_11012
	        temp_dictionary.Add( "11008_11012",new List<uint>());
	        temp_dictionary["11008_11012"].Add(10005);
	        temp_dictionary["11008_11012"].Add(10001);
	        temp_dictionary["11008_11012"].Add(10006);
	        temp_dictionary["11008_11012"].Add(11012);

	        //-11009_10000
	        temp_dictionary.Add( "11009_10000",new List<uint>());
	        // Area 11009 is the third leaf under 10005, and its block repeats the 11007 pattern.
	        temp_dictionary["11009_10000"].Add(10005);
	        temp_dictionary["11009_10000"].Add(10001);
	        temp_dictionary["11009_10000"].Add(10000);

	        //-11009_10001
	        temp_dictionary.Add( "11009_10001",new List<uint>());
	        temp_dictionary["11009_10001"].Add(10005);
	        temp_dictionary["11009_10001"].Add(10001);

	        //-11009_10003
	        temp_dictionary.Add( "11009_10003",new List<uint>());
	        temp_dictionary["11009_10003"].Add(10005);
	        temp_dictionary["11009_10003"].Add(10001);
	        temp_dictionary["11009_10003"].Add(10000);
	        temp_dictionary["11009_10003"].Add(10003);

	        //-11009_10004
	        temp_dictionary.Add( "11009_10004",new List<uint>());
	        temp_dictionary["11009_10004"].Add(10005);
	        temp_dictionary["11009_10004"].Add(10001);
	        temp_dictionary["11009_10004"].Add(10000);
	        temp_dictionary["11009_10004"].Add(10004);

	        //-11009_10005
	        temp_dictionary.Add( "11009_10005",new List<uint>());
	        // The single step from 11009 up to 10005.
	        temp_dictionary["11009_10005"].Add(10005);

	        //-11009_10006
	        temp_dictionary.Add( "11009_10006",new List<uint>());
	        temp_dictionary["11009_10006"].Add(10005);
	        temp_dictionary["11009_10006"].Add(10001);
	        temp_dictionary["11009_10006"].Add(10006);

	        //-11009_11001
	        temp_dictionary.Add( "11009_11001",new List<uint>());
	        temp_dictionary["11009_11001"].Add(10005);
	        temp_dictionary["11009_11001"].Add(10001);
	        temp_dictionary["11009_11001"].Add(10000);
	        temp_dictionary["11009_11001"].Add(10003);
	        temp_dictionary["11009_11001"].Add(11001);

	        //-11009_11002
	        temp_dictionary.Add( "11009_11002",new List<uint>());
	        temp_dictionary["11009_11002"].Add(10005);
	        temp_dictionary["11009_11002"].Add(10001);
	        temp_dictionary["11009_11002"].Add(10000);
	        temp_dictionary["11009_11002"].Add(10003);
	        temp_dictionary["11009_11002"].Add(11002);

	        //-11009_11003
	        temp_dictionary.Add( "11009_11003",new List<uint>());
	        temp_dictionary["11009_11003"].Add(10005);
	        temp_dictionary["11009_11003"].Add(10001);
	        temp_dictionary["11009_11003"].Add(10000);
	        temp_dictionary["11009_11003"].Add(10003);
	        temp_dictionary["11009_11003"].Add(11003);

	        //-11009_11004
	        temp_dictionary.Add( "11009_11004",new List<uint>());
	        temp_dictionary["11009_11004"].Add(10005);
	        temp_dictionary["11009_11004"].Add(10001);
	        temp_dictionary["11009_11004"].Add(10000);
	        temp_dictionary["11009_11004"].Add(10004);
	        temp_dictionary["11009_11004"].Add(11004);

	        //-11009_11005
	        temp_dictionary.Add( "11009_11005",new List<uint>());
	        temp_dictionary["11009_11005"].Add(10005);
	        temp_dictionary["11009_11005"].Add(10001);
	        temp_dictionary["11009_11005"].Add(10000);
	        temp_dictionary["11009_11005"].Add(10004);
	        temp_dictionary["11009_11005"].Add(11005);

	        //-11009_11006
	        temp_dictionary.Add( "11009_11006",new List<uint>());
	        temp_dictionary["11009_11006"].Add(10005);
	        temp_dictionary["11009_11006"].Add(10001);
	        temp_dictionary["11009_11006"].Add(10000);
	        temp_dictionary["11009_11006"].Add(10004);
	        temp_dictionary["11009_11006"].Add(11006);

	        //-11009_11007
	        temp_dictionary.Add( "11009_11007",new List<uint>());
	        // Sibling routes from 11009 turn at 10005, giving Count 2 each.
	        temp_dictionary["11009_11007"].Add(10005);
	        temp_dictionary["11009_11007"].Add(11007);

	        //-11009_11008
	        temp_dictionary.Add( "11009_11008",new List<uint>());
	        temp_dictionary["11009_11008"].Add(10005);
	        temp_dictionary["11009_11008"].Add(11008);

	        //-11009_11010
	        temp_dictionary.Add( "11009_11010",new List<uint>());
	        temp_dictionary["11009_11010"].Add(10005);
	        temp_dictionary["11009_11010"].Add(10001);
	        temp_dictionary["11009_11010"].Add(10006);
	        temp_dictionary["11009_11010"].Add(11010);

	        //-11009_11011
	        temp_dictionary.Add( "11009_11011",new List<uint>());
	        temp_dictionary["11009_11011"].Add(10005);
	        temp_dictionary["11009_11011"].Add(10001);
	        temp_dictionary["11009_11011"].Add(10006);
	        temp_dictionary["11009_11011"].Add(11011);

	        //-11009_11012
	        temp_dictionary.Add( "11009_11012",new List<uint>());
	        temp_dictionary["11009_11012"].Add(10005);
	        temp_dictionary["11009_11012"].Add(10001);
	        temp_dictionary["11009_11012"].Add(10006);
	        temp_dictionary["11009_11012"].Add(11012);

	        //-11010_10000
	        temp_dictionary.Add( "11010_10000",new List<uint>());
	        // Area 11010 sits under 10006, which sits under 10001. Every route out of it that
	        // leaves its own group starts [10006, 10001].
	        temp_dictionary["11010_10000"].Add(10006);
	        temp_dictionary["11010_10000"].Add(10001);
	        temp_dictionary["11010_10000"].Add(10000);

	        //-11010_10001
	        temp_dictionary.Add( "11010_10001",new List<uint>());
	        temp_dictionary["11010_10001"].Add(10006);
	        temp_dictionary["11010_10001"].Add(10001);

	        //-11010_10003
	        temp_dictionary.Add( "11010_10003",new List<uint>());
	        temp_dictionary["11010_10003"].Add(10006);
	        temp_dictionary["11010_10003"].Add(10001);
	        temp_dictionary["11010_10003"].Add(10000);
	        temp_dictionary["11010_10003"].Add(10003);

	        //-11010_10004
	        temp_dictionary.Add( "11010_10004",new List<uint>());
	        temp_dictionary["11010_10004"].Add(10006);
	        temp_dictionary["11010_10004"].Add(10001);
	        temp_dictionary["11010_10004"].Add(10000);
	        temp_dictionary["11010_10004"].Add(10004);

	        //-11010_10005
	        temp_dictionary.Add( "11010_10005",new List<uint>());
	        // Trace: 11010 to 10006, to 10001, to 10005, giving Count 3. It is the reverse of
	        // "10005_11010" without 11010, which is now the start.
	        temp_dictionary["11010_10005"].Add(10006);
	        temp_dictionary["11010_10005"].Add(10001);
	        temp_dictionary["11010_10005"].Add(10005);

	        //-11010_10006
	        temp_dictionary.Add( "11010_10006",new List<uint>());
	        // The single step from 11010 up to its branch area.
	        temp_dictionary["11010_10006"].Add(10006);

	        //-11010_11001
	        temp_dictionary.Add( "11010_11001",new List<uint>());
	        temp_dictionary["11010_11001"].Add(10006);
	        temp_dictionary["11010_11001"].Add(10001);
	        temp_dictionary["11010_11001"].Add(10000);
	        temp_dictionary["11010_11001"].Add(10003);
	        temp_dictionary["11010_11001"].Add(11001);

	        //-11010_11002
	        temp_dictionary.Add( "11010_11002",new List<uint>());
	        temp_dictionary["11010_11002"].Add(10006);
	        temp_dictionary["11010_11002"].Add(10001);
	        temp_dictionary["11010_11002"].Add(10000);
	        temp_dictionary["11010_11002"].Add(10003);
	        temp_dictionary["11010_11002"].Add(11002);

	        //-11010_11003
	        temp_dictionary.Add( "11010_11003",new List<uint>());
	        temp_dictionary["11010_11003"].Add(10006);
	        temp_dictionary["11010_11003"].Add(10001);
	        temp_dictionary["11010_11003"].Add(10000);
	        temp_dictionary["11010_11003"].Add(10003);
	        temp_dictionary["11010_11003"].Add(11003);

	        //-11010_11004
	        temp_dictionary.Add( "11010_11004",new List<uint>());
	        temp_dictionary["11010_11004"].Add(10006);
	        temp_dictionary["11010_11004"].Add(10001);
	        temp_dictionary["11010_11004"].Add(10000);
	        temp_dictionary["11010_11004"].Add(10004);
	        temp_dictionary["11010_11004"].Add(11004);

	        //-11010_11005
	        temp_dictionary.Add( "11010_11005",new List<uint>());
	        temp_dictionary["11010_11005"].Add(10006);
	        temp_dictionary["11010_11005"].Add(10001);
	        temp_dictionary["11010_11005"].Add(10000);
	        temp_dictionary["11010_11005"].Add(10004);
	        temp_dictionary["11010_11005"].Add(11005);

	        //-11010_11006
	        temp_dictionary.Add( "11010_11006",new List<uint>());
	        temp_dictionary["11010_11006"].Add(10006);
	        temp_dictionary["11010_11006"].Add(10001);
	        temp_dictionary["11010_11006"].Add(10000);
	        temp_dictionary["11010_11006"].Add(10004);
	        temp_dictionary["11010_11006"].Add(11006);

	        //-11010_11007
	        temp_dictionary.Add( "11010_11007",new List<uint>());
	        // Crosses between the two groups under 10001 without touching 10000: [10006, 10001,
	        // 10005, 11007], Count 4. It is the reverse of "11007_11010".
	        temp_dictionary["11010_11007"].Add(10006);
	        temp_dictionary["11010_11007"].Add(10001);
	        temp_dictionary["11010_11007"].Add(10005);
	        temp_dictionary["11010_11007"].Add(11007);

	        //-11010_11008
	        temp_dictionary.Add( "11010_11008",new List<uint>());
	        temp_dictionary["11010_11008"].Add(10006);
	        temp_dictionary["11010_11008"].Add(10001);
	        temp_dictionary["11010_11008"].Add(10005);
	        temp_dictionary["11010_11008"].Add(11008);

	        //-11010_11009
	        temp_dictionary.Add( "11010_11009",new List<uint>());
	        temp_dictionary["11010_11009"].Add(10006);
	        temp_dictionary["11010_11009"].Add(10001);
	        temp_dictionary["11010_11009"].Add(10005);
	        temp_dictionary["11010_11009"].Add(11009);

	        //-11010_11011
	        temp_dictionary.Add( "11010_11011",new List<uint>());
	        // Sibling leaves under 10006 are joined through their shared parent, giving Count 2.
	        temp_dictionary["11010_11011"].Add(10006);
	        temp_dictionary["11010_11011"].Add(11011);

	        //-11010_11012
	        temp_dictionary.Add( "11010_11012",new List<uint>());
	        temp_dictionary["11010_11012"].Add(10006);
	        temp_dictionary["11010_11012"].Add(11012);

	        //-11011_10000
	        temp_dictionary.Add( "11011_10000",new List<uint>());
	        // Area 11011 shares 10006 with 11010. Its routes match 11010's apart from the start
	        // and the sibling entries.
	        temp_dictionary["11011_10000"].Add(10006);
	        temp_dictionary["11011_10000"].Add(10001);
	        temp_dictionary["11011_10000"].Add(10000);

	        //-11011_10001
	        temp_dictionary.Add( "11011_10001",new List<uint>());
	        temp_dictionary["11011_10001"].Add(10006);
	        temp_dictionary["11011_10001"].Add(10001);

	        //-11011_10003
	        temp_dictionary.Add( "11011_10003",new List<uint>());
	        temp_dictionary["11011_10003"].Add(10006);
	        temp_dictionary["11011_10003"].Add(10001);
	        temp_dictionary["11011_10003"].Add(10000);
	        temp_dictionary["11011_10003"].Add(10003);

	        //-11011_10004
	        temp_dictionary.Add( "11011_10004",new List<uint>());
	        temp_dictionary["11011_10004"].Add(10006);
	        temp_dictionary["11011_10004"].Add(10001);
	        temp_dictionary["11011_10004"].Add(10000);
	        temp_dictionary["11011_10004"].Add(10004);

	        //-11011_10005
	        temp_dictionary.Add( "11011_10005",new List<uint>());
	        temp_dictionary["11011_10005"].Add(10006);
	        temp_dictionary["11011_10005"].Add(10001);
	        temp_dictionary["11011_10005"].Add(10005);

	        //-11011_10006
	        temp_dictionary.Add( "11011_10006",new List<uint>());
	        // The single step from 11011 up to 10006.
	        temp_dictionary["11011_10006"].Add(10006);

	        //-11011_11001
	        temp_dictionary.Add( "11011_11001",new List<uint>());
	        temp_dictionary["11011_11001"].Add(10006);
	        temp_dictionary["11011_11001"].Add(10001);
	        temp_dictionary["11011_11001"].Add(10000);
	        temp_dictionary["11011_11001"].Add(10003);
	        temp_dictionary["11011_11001"].Add(11001);

	        //-11011_11002
	        temp_dictionary.Add( "11011_11002",new List<uint>());
	        temp_dictionary["11011_11002"].Add(10006);
	        temp_dictionary["11011_11002"].Add(10001);
	        temp_dictionary["11011_11002"].Add(10000);
	        temp_dictionary["11011_11002"].Add(10003);
	        temp_dictionary["11011_11002"].Add(11002);

	        //-11011_11003
	        temp_dictionary.Add( "11011_11003",new List<uint>());
	        temp_dictionary["11011_11003"].Add(10006);
	        temp_dictionary["11011_11003"].Add(10001);
	        temp_dictionary["11011_11003"].Add(10000);
	        temp_dictionary["11011_11003"].Add(10003);
	        temp_dictionary["11011_11003"].Add(11003);

	        //-11011_11004
	        temp_dictionary.Add( "11011_11004",new List<uint>());
	        temp_dictionary["11011_11004"].Add(10006);
	        temp_dictionary["11011_11004"].Add(10001);
	        temp_dictionary["11011_11004"].Add(10000);
	        temp_dictionary["11011_11004"].Add(10004);
	        temp_dictionary["11011_11004"].Add(11004);

	        //-11011_11005
	        temp_dictionary.Add( "11011_11005",new List<uint>());
	        temp_dictionary["11011_11005"].Add(10006);
	        temp_dictionary["11011_11005"].Add(10001);
	        temp_dictionary["11011_11005"].Add(10000);
	        temp_dictionary["11011_11005"].Add(10004);
	        temp_dictionary["11011_11005"].Add(11005);

	        //-11011_11006
	        temp_dictionary.Add( "11011_11006",new List<uint>());
	        temp_dictionary["11011_11006"].Add(10006);
	        temp_dictionary["11011_11006"].Add(10001);
	        temp_dictionary["11011_11006"].Add(10000);
	        temp_dictionary["11011_11006"].Add(10004);
	        temp_dictionary["11011_11006"].Add(11006);

	        //-11011_11007
	        temp_dictionary.Add( "11011_11007",new List<uint>());
	        temp_dictionary["11011_11007"].Add(10006);
	        temp_dictionary["11011_11007"].Add(10001);
	        temp_dictionary["11011_11007"].Add(10005);
	        temp_dictionary["11011_11007"].Add(11007);

	        //-11011_11008
	        temp_dictionary.Add( "11011_11008",new List<uint>());
	        temp_dictionary["11011_11008"].Add(10006);
	        temp_dictionary["11011_11008"].Add(10001);
	        temp_dictionary["11011_11008"].Add(10005);
	        temp_dictionary["11011_11008"].Add(11008);

	        //-11011_11009
	        temp_dictionary.Add( "11011_11009",new List<uint>());
	        temp_dictionary["11011_11009"].Add(10006);
	        temp_dictionary["11011_11009"].Add(10001);
	        temp_dictionary["11011_11009"].Add(10005);
	        temp_dictionary["11011_11009"].Add(11009);

	        //-11011_11010
	        temp_dictionary.Add( "11011_11010",new List<uint>());
	        // The reverse of "11010_11011": it turns at 10006.
	        temp_dictionary["11011_11010"].Add(10006);
	        temp_dictionary["11011_11010"].Add(11010);

	        //-11011_11012
	        temp_dictionary.Add( "11011_11012",new List<uint>());
	        temp_dictionary["11011_11012"].Add(10006);
	        temp_dictionary["11011_11012"].Add(11012);

	        //-11012_10000
	        temp_dictionary.Add( "11012_10000",new List<uint>());
	        // The block for the last area. Its routes climb through 10006 and 10001 just as those
	        // from 11010 and 11011 do.
	        temp_dictionary["11012_10000"].Add(10006);
	        temp_dictionary["11012_10000"].Add(10001);
	        temp_dictionary["11012_10000"].Add(10000);

	        //-11012_10001
	        temp_dictionary.Add( "11012_10001",new List<uint>());
	        temp_dictionary["11012_10001"].Add(10006);
	        temp_dictionary["11012_10001"].Add(10001);

	        //-11012_10003
	        temp_dictionary.Add( "11012_10003",new List<uint>());
	        temp_dictionary["11012_10003"].Add(10006);
	        temp_dictionary["11012_10003"].Add(10001);
	        temp_dictionary["11012_10003"].Add(10000);
	        temp_dictionary["11012_10003"].Add(10003);

	        //-11012_10004
	        temp_dictionary.Add( "11012_10004",new List<uint>());
	        temp_dictionary["11012_10004"].Add(10006);
	        temp_dictionary["11012_10004"].Add(10001);
	        temp_dictionary["11012_10004"].Add(10000);
	        temp_dictionary["11012_10004"].Add(10004);

	        //-11012_10005
	        temp_dictionary.Add( "11012_10005",new List<uint>());
	        temp_dictionary["11012_10005"].Add(10006);
	        temp_dictionary["11012_10005"].Add(10001);
	        temp_dictionary["11012_10005"].Add(10005);

	        //-11012_10006
	        temp_dictionary.Add( "11012_10006",new List<uint>());
	        // The single step from 11012 up to 10006.
	        temp_dictionary["11012_10006"].Add(10006);

	        //-11012_11001
	        temp_dictionary.Add( "11012_11001",new List<uint>());
	        temp_dictionary["11012_11001"].Add(10006);
	        temp_dictionary["11012_11001"].Add(10001);
	        temp_dictionary["11012_11001"].Add(10000);
	        temp_dictionary["11012_11001"].Add(10003);
	        temp_dictionary["11012_11001"].Add(11001);

	        //-11012_11002
	        temp_dictionary.Add( "11012_11002",new List<uint>());
	        temp_dictionary["11012_11002"].Add(10006);
	        temp_dictionary["11012_11002"].Add(10001);
	        temp_dictionary["11012_11002"].Add(10000);
	        temp_dictionary["11012_11002"].Add(10003);
	        temp_dictionary["11012_11002"].Add(11002);

	        //-11012_11003
	        temp_dictionary.Add( "11012_11003",new List<uint>());
	        temp_dictionary["11012_11003"].Add(10006);
	        temp_dictionary["11012_11003"].Add(10001);
	        temp_dictionary["11012_11003"].Add(10000);
	        temp_dictionary["11012_11003"].Add(10003);
	        temp_dictionary["11012_11003"].Add(11003);

	        //-11012_11004
	        temp_dictionary.Add( "11012_11004",new List<uint>());
	        temp_dictionary["11012_11004"].Add(10006);
	        temp_dictionary["11012_11004"].Add(10001);
	        temp_dictionary["11012_11004"].Add(10000);
	        temp_dictionary["11012_11004"].Add(10004);
	        temp_dictionary["11012_11004"].Add(11004);

	        //-11012_11005
	        temp_dictionary.Add( "11012_11005",new List<uint>());
	        temp_dictionary["11012_11005"].Add(10006);
	        temp_dictionary["11012_11005"].Add(10001);
	        temp_dictionary["11012_11005"].Add(10000);
	        temp_dictionary["11012_11005"].Add(10004);
	        temp_dictionary["11012_11005"].Add(11005);

	        //-11012_11006
	        temp_dictionary.Add( "11012_11006",new List<uint>());
	        temp_dictionary["11012_11006"].Add(10006);
	        temp_dictionary["11012_11006"].Add(10001);
	        temp_dictionary["11012_11006"].Add(10000);
	        temp_dictionary["11012_11006"].Add(10004);
	        temp_dictionary["11012_11006"].Add(11006);

	        //-11012_11007
	        temp_dictionary.Add( "11012_11007",new List<uint>());
	        temp_dictionary["11012_11007"].Add(10006);
	        temp_dictionary["11012_11007"].Add(10001);
	        temp_dictionary["11012_11007"].Add(10005);
	        temp_dictionary["11012_11007"].Add(11007);

	        //-11012_11008
	        temp_dictionary.Add( "11012_11008",new List<uint>());
	        temp_dictionary["11012_11008"].Add(10006);
	        temp_dictionary["11012_11008"].Add(10001);
	        temp_dictionary["11012_11008"].Add(10005);
	        temp_dictionary["11012_11008"].Add(11008);

	        //-11012_11009
	        temp_dictionary.Add( "11012_11009",new List<uint>());
	        temp_dictionary["11012_11009"].Add(10006);
	        temp_dictionary["11012_11009"].Add(10001);
	        temp_dictionary["11012_11009"].Add(10005);
	        temp_dictionary["11012_11009"].Add(11009);

	        //-11012_11010
	        temp_dictionary.Add( "11012_11010",new List<uint>());
	        // Sibling routes from 11012 turn at 10006, giving Count 2 each.
	        temp_dictionary["11012_11010"].Add(10006);
	        temp_dictionary["11012_11010"].Add(11010);

	        //-11012_11011
	        temp_dictionary.Add( "11012_11011",new List<uint>());
	        // The final entry, completing 17 keys for each of the 18 areas. Any new area needs a
	        // block for each direction with every existing area, or lookups for the missing pairs
	        // will throw.
	        temp_dictionary["11012_11011"].Add(10006);
	        temp_dictionary["11012_11011"].Add(11011);
	        // Returns the freshly built dictionary itself; nothing is cached or shared with other
	        // calls. Every key was given at least one element above, so no returned list is empty.
	        return temp_dictionary;
	       }
	   }

}
