/*
 * Holds the NPC id that NpcDialogView reads when it opens.
 */
using com.game.module.test;

namespace com.game.module.NpcDialog
{
    public class NpcDialogModel : BaseMode<NpcDialogModel>
    {
        public uint CurrentNpcId;
    }
}
