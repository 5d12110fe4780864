/*
 * Six writers, two of which write nothing. write_51_3 and write_51_6 end with an isAutoBuy bool,
 * placed after a times byte or a uint id.
 */
namespace Proto{
	public class Module_51{
		public Module_51(){
		}
		
		public static void write_51_1(System.IO.MemoryStream msdata,byte id){
			proto_util.writeUByte(msdata,id);
		}
		
		public static void write_51_2(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// times is a byte, so at most 255 can be requested in one call.
		/// </summary>
		public static void write_51_3(System.IO.MemoryStream msdata,byte times,bool isAutoBuy){
			proto_util.writeUByte(msdata,times);
			proto_util.writeBool(msdata,isAutoBuy);
		}
		
		public static void write_51_4(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_51_5(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_51_6(System.IO.MemoryStream msdata,uint id,bool isAutoBuy){
			proto_util.writeUInt(msdata,id);
			proto_util.writeBool(msdata,isAutoBuy);
		}
	}
}
