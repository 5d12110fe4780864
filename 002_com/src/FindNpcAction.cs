/*
 * Finds an NPC already on the map by its configured id and loads its portrait bust. It records the
 * NPC's runtime id in monsterId so it can be looked up like a created character.
 */
using System ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com.u3d.bases.display.character;
using com . game ;
using Com . Game . Module . NPCBust ;
using com.u3d.bases.debug;

namespace Com . Game . Module . Story
{
	public  class  FindNpcAction :CreateAction
	{
		
		public FindNpcAction ()
		{
			// 
		}
		
		public override void ParseNode(XMLNode node)
		{
			resourceType = RESOURCE_NPC;
			createId = node . GetValue ( "@id" ) ;
			sysRoleId = uint . Parse ( node . GetValue ( "@npcId" ) ) ;
		}
		
		public  override void  Run ()
		{
			try
			{
				NpcDisplay npc = AppMap . Instance . GetNpcDisplay ( sysRoleId ) ;
				// The bust request is sent before npc is used, so it is made even if the NPC
				// lookup returned null.
				NPCBustMgr . Instance . GetBust ( bustUrl ,new NPCBustMgr . BustCreatedCallback ( BustLoaded ) ,resourceType + "_" + sysRoleId ) ;
				modelLoaded = true ;
				// A null npc throws here, and the catch below handles it.
				monsterId = (uint)npc.GetVo().Id;
			}
			catch ( Exception e )
			{
				// On failure both loaded flags are still set to true, and the error is logged.
				modelLoaded = true ;
				bustLoaded = true ;
				Log . error ( this ,e . Message + e . StackTrace ) ;
			}
		}
		
		public  override void  Clear ()
		{
			if(null != bustGo)
			{
				bustGo.SetActive(false);
			}
		}
	}
}
