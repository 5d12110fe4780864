/*
 * Decodes a bool, isUpdate, followed by a PInvestment list read into info through
 * PInvestment.readLoop. getCode returns 7435, which is 29 × 256 + 11.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftInvestmentPlanInfoMsg_29_11
    {
        public bool isUpdate;
        public List<PInvestment> info = new List<PInvestment>();

        public static int getCode()
        {
            return 7435;
        }

        public void read(MemoryStream msdata)
        {
            isUpdate = proto_util.readBool(msdata);
            PInvestment.readLoop(msdata, info);
        }
    }
}
