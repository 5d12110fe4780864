/*
 * Adventure request writers that write fixed fields first and then, where a list is present, hand
 * it to the writeLoop of its element type. In every method here the list comes after all the
 * scalar fields.
 */
using System.Collections.Generic;

namespace Proto{
	public class Module_40{
		public Module_40(){
		}
		
		public static void write_40_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_40_2(System.IO.MemoryStream msdata,uint adventureId,List<PCustomDataType.PTrumpSet> activeList){
			proto_util.writeUInt(msdata,adventureId);
			PCustomDataType.PTrumpSet.writeLoop(msdata,activeList);
		}
		
		/// <summary>
		/// time is a ushort, so it is capped at 65535. result, time and hpRate are all written
		/// before the PAdventurePet list.
		/// </summary>
		public static void write_40_3(System.IO.MemoryStream msdata,byte result,ushort time,uint hpRate,List<PCustomDataType.PAdventurePet> petHpRate){
			proto_util.writeUByte(msdata,result);
			proto_util.writeUShort(msdata,time);
			proto_util.writeUInt(msdata,hpRate);
			PCustomDataType.PAdventurePet.writeLoop(msdata,petHpRate);
		}
		
		public static void write_40_4(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_40_5(System.IO.MemoryStream msdata,uint adventureId){
			proto_util.writeUInt(msdata,adventureId);
		}
	}
}
