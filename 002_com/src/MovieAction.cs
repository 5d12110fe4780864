/*
 * Plays a story movie effect, named by its key, at the effect camera's position.
 */
using System ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com . game . module . test ;
using com . game . module . effect ;

namespace Com . Game . Module . Story
{
	public  class  MovieAction :BaseAction
	{
		
		private String key ;
		
		public MovieAction ()
		{
			// 
		}
		
		/// <summary>
		/// Run does not call Finish, so whether the step can be interrupted depends on the effect
		/// manager reporting the movie as stopped.
		/// </summary>
		public override bool CanInterrupt
		{
			get{
				return EffectMgr . Instance . IsStoryMovieEffectStopped ( key ) ;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			key = node . GetValue ( "@key" ) ;
		}
		
		public  override void  Run ()
		{
			Vector3 cameraPostion = Singleton<EffectCameraMgr> . Instance . CameraPosition ;
			EffectMgr . Instance . CreateStoryMovieEffect ( key ,cameraPostion ,null ) ;
		}
	}
}
