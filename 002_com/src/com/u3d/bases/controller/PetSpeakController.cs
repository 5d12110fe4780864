/*
 * Pet controller whose per-frame Update does nothing.
 */
using com.u3d.bases.controller;

namespace com.u3d.bases.controller
{
	public class PetSpeakController : AiControllerBase
	{
		private void Update()
		{
		}
	}
}
