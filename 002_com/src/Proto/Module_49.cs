/*
 * Map and team request writers that write map, team and role ids into msdata in parameter order;
 * four methods write nothing. write_49_4, write_49_11 and write_49_12 all write a single uint
 * mapId, so they produce matching bytes for the same map.
 */
namespace Proto{
	public class Module_49{
		public Module_49(){
		}
		
		public static void write_49_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_49_2(System.IO.MemoryStream msdata,byte type,uint mapId){
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,mapId);
		}
		
		public static void write_49_3(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_49_4(System.IO.MemoryStream msdata,uint mapId){
			proto_util.writeUInt(msdata,mapId);
		}
		
		public static void write_49_6(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// The channel byte comes before the ulong rid.
		/// </summary>
		public static void write_49_8(System.IO.MemoryStream msdata,byte channel,ulong rid){
			proto_util.writeUByte(msdata,channel);
			proto_util.writeULong(msdata,rid);
		}
		
		/// <summary>
		/// teamId is written before mapId, and both are uint. If teamId 5 and mapId 9 are passed in
		/// reverse, the bytes give no sign of the swap.
		/// </summary>
		public static void write_49_9(System.IO.MemoryStream msdata,uint teamId,uint mapId){
			proto_util.writeUInt(msdata,teamId);
			proto_util.writeUInt(msdata,mapId);
		}
		
		public static void write_49_10(System.IO.MemoryStream msdata,ulong rid){
			proto_util.writeULong(msdata,rid);
		}
		
		public static void write_49_11(System.IO.MemoryStream msdata,uint mapId){
			proto_util.writeUInt(msdata,mapId);
		}
		
		public static void write_49_12(System.IO.MemoryStream msdata,uint mapId){
			proto_util.writeUInt(msdata,mapId);
		}
		
		public static void write_49_15(System.IO.MemoryStream msdata,ulong roleId){
			proto_util.writeULong(msdata,roleId);
		}
		
		public static void write_49_16(System.IO.MemoryStream msdata){
			
		}
	}
}
