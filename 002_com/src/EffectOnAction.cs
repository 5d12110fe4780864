/*
 * Plays a visual effect at a character's position during a story scene. ParseNode reads the effect
 * key, the target, the timing and the offsets from the script node. Run then turns the target into
 * a transform and fills in the start and target coordinates used by the base EffectAction before
 * calling base.Run.
 */
using System ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com . u3d . bases . display ;
using com . game ;

namespace Com . Game . Module . Story
{
	public  class  EffectOnAction :EffectAction
	{
		
		private String targetId ;
		
		private float offsetx = 0 ;
		
		private float offsety = 0 ;
		
		private float offsetz = 0 ;
		
		public EffectOnAction ()
		{
			// 
		}
		
		public  override void  ParseNode (XMLNode node )
		{
			effectId = node . GetValue ( "@key" ) ;
			targetId = node . GetValue ( "@targetId" ) ;
			// The script value is divided by 30, so a @time of 60 becomes 2.
			time = Convert . ToSingle ( node . GetValue ( "@time" ) , System.Globalization.CultureInfo.InvariantCulture ) / 30f ;
			delay = Convert . ToSingle ( node . GetValue ( "@delay" ) , System.Globalization.CultureInfo.InvariantCulture ) ;
			offsetx = Convert . ToSingle ( node . GetValue ( "@offsetx" ) , System.Globalization.CultureInfo.InvariantCulture ) ;
			offsety = Convert . ToSingle ( node . GetValue ( "@offsety" ) , System.Globalization.CultureInfo.InvariantCulture ) ;
			offsetz = Convert . ToSingle ( node . GetValue ( "@offsetz" ) , System.Globalization.CultureInfo.InvariantCulture ) ;
		}
		
		public  override void  Run ()
		{
			if ( targetId != null )
			{
				//自己
				Transform targetTr = null ;
				if ( "-1" == targetId )
				{
					targetTr = AppMap . Instance . me . Controller . transform ;
				}
				else if ( "-2" == targetId )
				{
					if ( AppMap . Instance . me . StroyPetDisplay == null )
					{
						// With no story pet there is nothing to attach to, so the step ends
						// without playing the effect.
						Finish ( ) ;
						return ;
					}
					targetTr = AppMap . Instance . me . StroyPetDisplay . Controller . transform ;
				}
				else
				{
					CreateAction action = com . game . module . test. Singleton <StoryMode>.Instance.GetCreateAction ( targetId ) ;
					targetTr = AppMap . Instance . GetMonster ( action . MonsterId ) . Controller . transform ;
				}
				if ( targetTr != null )
				{
					startX = targetX = targetTr .position. x + offsetx ;
					// Height comes from offsety alone and not from the target's own y position.
					startY = targetY = offsety ;
					startZ = targetZ = targetTr .position. z + offsetz ;
				}
				// Clearing targetId makes any later Run skip the lookup and reuse the coordinates
				// already set.
				targetId = null ;
			}
			base . Run ( ) ;
		}
	}
}
