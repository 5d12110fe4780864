/*
 * Finds a monster already on the map by its configured id and loads its portrait bust. It sets the
 * monster id that other steps can find through the story mode's create-action lookup.
 */
using System ;
using Com . Game . Module . Story ;
using com . game . vo ;
using UnityEngine ;
using com.u3d.bases.display.character;
using com . game ;
using Com . Game . Module . NPCBust ;
using com.u3d.bases.debug;

namespace Com . Game . Module . Story
{
	public  class  FindMonsterAction :CreateAction
	{
		
		public FindMonsterAction ()
		{
			// 
		}
		
		public override void ParseNode(XMLNode node)
		{
			resourceType = RESOURCE_MONSTER;
			createId = node.GetValue("@id");
			sysRoleId = uint.Parse(node.GetValue("@monsterId"));
		}
		
		public  override void  Run ()
		{
			try
			{
				// Only the first monster with a matching id is used; if none matches, modelLoaded
				// stays false.
				foreach(MonsterDisplay monster in AppMap . Instance . monsterList)
				{
					if(monster . MonsterVo . id == sysRoleId)
					{
						// The bust is cached under the key resourceType_sysRoleId, and BustLoaded
						// receives the result.
						NPCBustMgr . Instance . GetBust ( bustUrl ,new NPCBustMgr . BustCreatedCallback ( BustLoaded ) ,resourceType + "_" + sysRoleId ) ;
						modelLoaded = true;
						// Stores the monster's own runtime id, not the configured sysRoleId.
						monsterId = MonsterVo.long2int(monster.GetVo().Id);
						break;
					}
				}
			}
			catch ( Exception e )
			{
				// Any exception still sets both loaded flags to true and logs the message with its
				// stack trace.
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
