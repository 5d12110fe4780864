/*
 * Decodes hasInviteCount as a ushort of its own, read before a PFbInviteGoods list that is filled
 * through that type's readLoop. The code 7469 is 29 × 256 + 45.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftFbInviteGoodsInfoMsg_29_45
    {
        public ushort hasInviteCount;
        public List<PFbInviteGoods> inviteGoodsList = new List<PFbInviteGoods>();

        public static int getCode()
        {
            return 7469;
        }

        public void read(MemoryStream msdata)
        {
            hasInviteCount = proto_util.readUShort(msdata);
            PFbInviteGoods.readLoop(msdata, inviteGoodsList);
        }
    }
}
