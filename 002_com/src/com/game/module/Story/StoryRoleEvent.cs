/*
 * Declares a MonoBehaviour component with a single public, parameterless method, checkDamanage.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class StoryRoleEvent : MonoBehaviour
    {

        public  void  checkDamanage () { 
	
        }
    }

}
